// Stand-in for the Google Play Games plugin: sign-in answers through its callback on the next frame,
// as on a device, scores are kept per leaderboard id in memory, and the leaderboard "UI" prints the
// board.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    /// <summary>The scores reported to each leaderboard id.</summary>
    public class LeaderboardStore
    {
        public readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();
    }
}

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated;
        public void Authenticate(Action<bool> callback)
        {
            Engine.NextFrame(() => { authenticated = true; callback(true); });
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();
        public readonly BasicApi.LeaderboardStore store = new BasicApi.LeaderboardStore();
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        public ILocalUser localUser { get { return user; } }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated) { callback(false); return; }
            if (!store.boards.ContainsKey(board)) store.boards[board] = new List<long>();
            store.boards[board].Add(score);
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            var scores = store.boards.TryGetValue(board, out var list) ? list.OrderByDescending(s => s) : Enumerable.Empty<long>();
            Debug.Log("Leaderboard " + board + ": " + string.Join(", ", scores));
        }

        public static void Reset() { Instance = new PlayGamesPlatform(); Social.Active = null; }
    }
}
