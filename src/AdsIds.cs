/*
 * Holds string identifiers for the AdMob, Unity and Chartboost ad setups, a set of game package
 * names and a privacy policy address, all shared through static access.
 */
using UnityEngine;

public class AdsIds
{
	public const string appId = "YOUR_ADMOB_APP_ID";

	public const string developer = "Sample Studio";
	/// <summary>
	/// These are const, so their values are compiled into each caller.
	/// </summary>
	public const string game1 = "com.example.sniper.army";
	public const string game2 = "com.example.sniper.traffic";
	public const string game3 = "com.example.sniper.army";
	public const string game4 = "com.example.sniper.traffic";
	public const string game5 = "com.example.sniper.mountain";

	/// <summary>
	/// The static fields below are not readonly and can be reassigned at runtime.
	/// </summary>
	public static string admobBannerId = "YOUR_ADMOB_BANNER_ID";
	public static string admobFullId = "YOUR_ADMOB_INTERSTITIAL_ID";
	public static string admobRewardId = "YOUR_ADMOB_REWARDED_ID";

	public static string unityId = "YOUR_UNITY_GAME_ID";

	public static string chartboostAppId = "YOUR_CHARTBOOST_APP_ID";
	public static string chartboostAppSign = "YOUR_CHARTBOOST_APP_SIGNATURE";

	public static string privacyPolicyUrl = "https://privacy.example/";
}
