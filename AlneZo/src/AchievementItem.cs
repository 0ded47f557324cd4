/// <summary>
/// One achievement, unlocked when a score equals Score.
/// </summary>
public class AchievementItem
{
    public int Score { get; set; }
    public int Index { get; set; }
    public string Name { get; set; }
    public string Android_Id { get; set; }
    public string iOS_Id { get; set; }
}
