// Stand-in for the Game Center reporting managers: reports print one line.
using System;

public static class AchievementManager
{
    public static void ReportAllAchievements() { Console.WriteLine("GameCenter report achievements"); }
}

public static class LeaderboardManager
{
    public static void ReportAllLeaderboards() { Console.WriteLine("GameCenter report leaderboards"); }
}
