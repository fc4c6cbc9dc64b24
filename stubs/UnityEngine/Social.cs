// Stands in for UnityEngine.Social and the UnityEngine.SocialPlatforms types the game uses: a local player signs in, best scores are kept per board.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform sActive;

        public static ISocialPlatform Active
        {
            get { if (sActive == null) sActive = new Local(); return sActive; }
            set { sActive = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    // The platform on this machine: one local player, the best score of each board kept in memory.
    public class Local : ISocialPlatform
    {
        private class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("Social: signed in as the local player");
                PlayerLoop.Later(() => { if (callback != null) callback(true); });
            }
        }

        private readonly ILocalUser pUser = new LocalUser();
        private readonly Dictionary<string, long> pBest = new Dictionary<string, long>();

        public ILocalUser localUser { get { return pUser; } }

        // Best score per board, for reading back.
        public IReadOnlyDictionary<string, long> scores { get { return pBest; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!pBest.TryGetValue(board, out best) || score > best)
                pBest[board] = score;
            Debug.Log("Social: score " + score + " reported to " + board);
            PlayerLoop.Later(() => { if (callback != null) callback(true); });
        }
    }
}
