using UnityEngine;

/// <summary>
/// Holds the values the characters' missions are measured against.
/// </summary>
public class MissionValueManager : MonoBehaviour
{
    public static MissionValueManager instance;

    /// <summary>The score of the round that ended last.</summary>
    public int ScoreInOneGame;

    private void Awake()
    {
        instance = this;
    }
}
