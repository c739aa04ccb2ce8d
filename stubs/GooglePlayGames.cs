// Stand-in for Google Play Games (GooglePlayGames), the sign-in and leaderboard service: sign-in
// always succeeds, each reported score is kept under its leaderboard id, and the leaderboard UI
// prints them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public sealed class PlayGamesClientConfiguration
    {
        public sealed class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    public sealed class PlayGamesPlatform : ISocialPlatform
    {
        private readonly LocalUser user = new LocalUser();
        private readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance { get; private set; }

        internal static void Forget()
        {
            Instance = null;
        }

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform();
        }

        /// <summary>
        /// Before InitializeInstance, Instance is null here, so this sets Social.Active to null and
        /// returns null. In Google Play Games, the Instance getter builds a default platform on
        /// first use instead.
        /// </summary>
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
            if (user.authenticated)
            {
                if (!boards.ContainsKey(board))
                {
                    boards[board] = new List<long>();
                }
                boards[board].Add(score);
            }
            callback(user.authenticated);
        }

        public void ShowLeaderboardUI()
        {
            foreach (var board in boards)
            {
                Debug.Log("Leaderboard " + board.Key + ": " + string.Join(", ", board.Value.OrderByDescending(s => s)));
            }
        }

        private sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                if (DebugLogEnabled)
                {
                    Debug.Log("Play Games: signed in");
                }
                callback(true);
            }
        }
    }
}
