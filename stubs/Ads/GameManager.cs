// Stand-in for the ad plugin, which is not in the project: it shows no ad, it prints which one it
// would show, and a rewarded ad counts as watched. It builds into the game, as the plugin's scripts do.
using System;

public abstract class GameInterface
{
    public abstract void AddCoins(int coins);
}

public static class GameManager
{
    // The game hands its GameInterface in when it starts.
    public static GameInterface gameInterface;

    public static void OpenADS()
    {
        Console.WriteLine("interstitial ad " + AdsIds.admobFullId);
    }

    // The ad watched, the reward goes to the game.
    public static void ShowRewardedAd()
    {
        Console.WriteLine("rewarded ad " + AdsIds.admobRewardId);
        gameInterface.AddCoins(1);
    }
}
