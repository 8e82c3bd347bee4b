/*
 * Holds global settings as mutable static fields: switches for item categories, per-character
 * locks, the stage count, game features, online services, monetization and target platforms. It
 * also exposes two integer counters that are stored in Unity PlayerPrefs, so their values persist
 * between sessions. Each counter's getter reads its key and falls back to a default when the key
 * has never been written. Each setter writes the key and then saves immediately.
 */
using UnityEngine;

public class Configuration
{
	#region Public Fields

	public static bool CATEGORY_GOWNS_ENABLED = true;
	public static bool CATEGORY_HAIRS_ENABLED = true;
	public static bool CATEGORY_SHIRTS_ENABLED = true;
	public static bool CATEGORY_BOTTOMS_ENABLED = true;
	public static bool CATEGORY_MAKEUP_ENABLED = true;
	public static bool CATEGORY_HATS_ENABLED = true;
	public static bool CATEGORY_BAGS_ENABLED = true;
	public static bool CATEGORY_ACCESSORIES_ENABLED = true;
	public static bool CATEGORY_SHOES_ENABLED = true;
	public static bool CATEGORY_SWIMSUITS_ENABLED = true;
	public static bool ALL_ITEMS_LOCKED = true;

	/// <summary>
	/// Only the first of the four character flags is false. The other three start true.
	/// </summary>
	public static bool CHARACTER1_LOCK = false;
	public static bool CHARACTER2_LOCK = true;
	public static bool CHARACTER3_LOCK = true;
	public static bool CHARACTER4_LOCK = true;

	/// <summary>
	/// Stage count as a plain int, fixed at 8 here. Being a static field, it can still be changed
	/// at run time.
	/// </summary>
	public static int NUM_OF_STAGES = 8;

	public static bool STORE_ENABLED = true;
	public static bool DAILY_BONUS_ENABLED = true;
	public static bool MINI_GAME_ENABLED = true;
	public static bool XP_ENABLED = true;

	public static bool IS_MONETIZATION_ENABLED = true;
	public static bool IS_SOCIALHUB_ENABLED = true;

	public static bool IS_GOOGLE_SERVICES = true;
	public static bool IS_GOOGLE_LEADERBOARD = true;
	public static bool IS_GOOGLE_ACHIEVEMENTS = true;
	public static bool IS_TWITTER = true;

	public static bool IS_GOOGLE_ANALYTICS = true;

	public static bool IS_DAILY_BONUS = true;
	public static bool IS_VIRTUAL_CURRENCY = true;
	public static bool IS_REWARDS = true;

	public static bool IS_AD = true;

	public static string GOOGLEPLAY_PUBLIC_KEY = ""; // YOUR PLAYSTORE PUBLIC KEY 

	public static bool IS_INAPP = true;

	public static bool IS_ANDROID = true;
	public static bool IS_IOS = true;
	public static bool IS_WINDOWS = true;
	public static bool IS_AMAZON = true;

	#endregion

	/// <summary>
	/// Reads the "AdCounter" key and returns 1 when the key is absent, so the first read on a new
	/// install gives 1 rather than 0. The setter calls PlayerPrefs.Save right after SetInt, so each
	/// assignment is written to storage at once instead of waiting for a later save.
	/// </summary>
	public static int AdCounter {
		get { return PlayerPrefs.GetInt("AdCounter", 1); }
		set {
			PlayerPrefs.SetInt("AdCounter", value);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Same pattern as AdCounter, but under its own key "DummyClaimCounter" and with a default of 0
	/// when the key is absent.
	/// </summary>
	public static int DummyClaimCounter {
		get { return PlayerPrefs.GetInt("DummyClaimCounter", 0); }
		set {
			PlayerPrefs.SetInt("DummyClaimCounter", value);
			PlayerPrefs.Save ();
		}
	}

}
