// Stands in for GooglePlayGames.PlayGamesPlatform (Google Play Games sign-in and leaderboards): the local platform, with its leaderboard UI logged.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        public static bool DebugLogEnabled;

        public static PlayGamesPlatform Activate()
        {
            PlayGamesPlatform platform = Social.Active as PlayGamesPlatform;
            if (platform == null)
            {
                platform = new PlayGamesPlatform();
                Social.Active = platform;
            }
            return platform;
        }

        public void ShowLeaderboardUI(string board)
        {
            long best;
            string line = scores.TryGetValue(board, out best) ? "local player " + best : "no scores";
            Debug.Log("Play Games leaderboard " + board + ": " + line);
        }
    }
}
