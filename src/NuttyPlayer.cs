using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The player: balances and trophies are kept in PlayerPrefs (every change is saved at once), the
/// style points of the outfit being prepared are kept for the session only.
/// </summary>
[Serializable]
public class NuttyPlayer
{
	public const string COINS = "PLAYER_COINS";
	public const string JEWELS = "PLAYER_JEWELS";
	public const string TICKETS = "PLAYER_TICKETS";
	public const string FIRST_TIME_TICKETS = "PLAYER_FIRST_TIME_TICKETS";
	public const string ADITIONAL_TROPHIES = "PLAYER_ADITIONAL_TROPHIES";

	// A fresh install starts with these balances
	public const int START_COINS = 100;
	public const int START_JEWELS = 5;

	// Trophies needed for ranks 0, 1, 2 ... (one badge per rank)
	private static readonly int[] RANK_THRESHOLDS = { 0, 3, 6, 10, 15, 20, 26, 33, 41, 50 };

	public float stylePoints;
	public float currentStagePoints;       // Outfit points / stage target, 0 to 1
	public int currentStageTargetPoints;

	public int coins {
		get { return PlayerPrefs.GetInt(COINS, START_COINS); }
		set { PlayerPrefs.SetInt(COINS, value); PlayerPrefs.Save(); }
	}

	public int jewels {
		get { return PlayerPrefs.GetInt(JEWELS, START_JEWELS); }
		set { PlayerPrefs.SetInt(JEWELS, value); PlayerPrefs.Save(); }
	}

	public int tickets {
		get { return PlayerPrefs.GetInt(TICKETS, 0); }
		set { PlayerPrefs.SetInt(TICKETS, value); PlayerPrefs.Save(); }
	}

	public int firstTimeTickets {
		get { return PlayerPrefs.GetInt(FIRST_TIME_TICKETS, 0); }
		set { PlayerPrefs.SetInt(FIRST_TIME_TICKETS, value); PlayerPrefs.Save(); }
	}

	// Trophies won on the premium stage
	public int aditionalTrophies {
		get { return PlayerPrefs.GetInt(ADITIONAL_TROPHIES, 0); }
		set { PlayerPrefs.SetInt(ADITIONAL_TROPHIES, value); PlayerPrefs.Save(); }
	}

	// The player's rank
	public int xp {
		get { return GetFriendsCurrentRank(GetTotalTrophies()).Key; }
	}

	/// <summary>
	/// The stars saved for the normal stages plus the premium trophies.
	/// </summary>
	public int GetTotalTrophies()
	{
		int total = 0;
		for (int i = 1; i <= Configuration.NUM_OF_STAGES; i++)
		{
			total += PlayerPrefs.GetInt("STARS_Stage" + i.ToString("00"), 0);
		}
		return total + aditionalTrophies;
	}

	/// <summary>
	/// Key: the rank reached with that many trophies. Value: the trophies that rank starts at.
	/// </summary>
	public KeyValuePair<int, int> GetFriendsCurrentRank(int score)
	{
		int rank = 0;
		for (int i = 1; i < RANK_THRESHOLDS.Length; i++)
		{
			if (score >= RANK_THRESHOLDS[i])
			{
				rank = i;
			}
		}
		return new KeyValuePair<int, int>(rank, RANK_THRESHOLDS[rank]);
	}
}
