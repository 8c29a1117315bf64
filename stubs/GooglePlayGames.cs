// Stand-in for Google Play Games (GooglePlayGames): the social platform signs the local player in,
// keeps the last score and progress reported for each id, and its screens print what it keeps.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboards:");
            foreach (var s in scores) Console.WriteLine($"  {s.Key}: {s.Value}");
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements:");
            foreach (var a in achievements) Console.WriteLine($"  {a.Key}: {a.Value}%");
        }
    }
}

// Namespaces the garage names and does not use.
namespace GooglePlayGames.BasicApi { public class PlayGamesClientConfiguration { } }
namespace GooglePlayGames.BasicApi.SavedGame { public interface ISavedGameClient { } }
