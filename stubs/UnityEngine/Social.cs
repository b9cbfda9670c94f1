// Stand-in for the engine's Social API, the games service (sign-in, leaderboard, achievements).
// There is no games account here: sign-in is refused and every report calls back false.
using System;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// The player on the games service; never signed in here.
        /// </summary>
        public sealed class LocalUser
        {
            public bool authenticated { get { return false; } }

            public void Authenticate(Action<bool> callback)
            {
                if (callback != null) callback(false);
            }
        }

        private static readonly LocalUser theLocalUser = new LocalUser();

        public static LocalUser localUser { get { return theLocalUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (callback != null) callback(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (callback != null) callback(false);
        }

        /// <summary>
        /// Nothing to show without a games account.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
        }
    }
}
