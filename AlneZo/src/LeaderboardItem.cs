/*
 * Plain data for one leaderboard: an index, a name, and its Android and iOS ids.
 */
using UnityEngine;

public class LeaderboardItem
{
    public int Index { get; set; }
    public string Name { get; set; }
    public string Android_Id { get; set; }
    public string iOS_Id { get; set; }
}
