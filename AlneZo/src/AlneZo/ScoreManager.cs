/*
 * Keeps the running score in a static field and raises the stored best whenever the score passes
 * it. Listeners are notified after every change.
 */
using System;

namespace AlneZo
{
    /// <summary>
    /// The round's score, and the best score kept in storage; a score that passes the best raises it.
    /// </summary>
    public class ScoreManager : Singleton<ScoreManager>
    {
        private const string HighScoreKey = "HighScore";

        private static int score;

        public static event Action<int> ScoreUpdated = delegate { };

        public static int CurrentScore()
        {
            return score;
        }

        public static int CurrentHighScore()
        {
            return DefaultValues.Int(DatabaseScript.GetDataWithoutKey(HighScoreKey, string.Empty), 0);
        }

        public void Reset()
        {
            score = 0;
            ScoreUpdated(score);
        }

        public void AddScore(int amount)
        {
            score += amount;
            // The best is read from storage on every call. For example, with a best of 120 and a
            // score of 115, AddScore(10) gives 125 and stores 125. A score equal to the best
            // leaves it unchanged.
            if (score > CurrentHighScore())
            {
                UpdateHighScore(score);
            }
            ScoreUpdated(score);
        }

        public void UpdateHighScore(int newHighScore)
        {
            DatabaseScript.SetDataWithoutKey(HighScoreKey, newHighScore.ToString(), true);
        }
    }
}
