// Stand-in for the Google Play Games plug-in, a sign-in and leaderboard service: Activate makes it the
// platform behind Social; it signs in a local player, keeps the best score reported to each leaderboard
// and prints a board for ShowLeaderboardUI.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated;

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        static PlayGamesPlatform instance;
        readonly LocalUser user = new LocalUser();
        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                callback(false);
                return;
            }
            long old;
            if (!best.TryGetValue(board, out old) || score > old)
            {
                best[board] = score;
            }
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            long score;
            Console.WriteLine("Leaderboard " + board);
            Console.WriteLine(best.TryGetValue(board, out score) ? "1. Local player: " + score : "(no scores)");
        }
    }
}
