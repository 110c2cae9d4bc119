/*
 * Holds the player's saved numbers as static properties that read and write PlayerPrefs on each
 * access, so they persist with no separate save step, plus the board's box list cached in memory.
 * loading_UserData fills that cache from its comma-joined string and must run before SynthesisBox
 * is read. Reward helpers scale coins by highest level and map gold zones to HP.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's basic values, each kept in PlayerPrefs under its own key. NowScore 10000 is 1 yuan.
/// SynthesisBox holds one entry a board box.
/// </summary>
public class SyGameBasicData
{
    public const int MaxLevel = 30;
    public const int MaxEneny = 8;
    public const int MaxQiPanCashBox = 3;
    public const int MaxAddHPTime = 60;
    public const int AddVideoHP = 10;

    private static string boxUrl = "syGame_SynthesisBox";
    private static List<int> synthesisBox = new List<int>();

    public static int NowScore { get { return PlayerPrefs.GetInt("syGame_NowScore", 0); } set { PlayerPrefs.SetInt("syGame_NowScore", value); } }
    /// <summary>
    /// Divides by a float, so 12345 gives 1.2345 rather than integer division's 1.
    /// </summary>
    public static float RateCash { get { return NowScore / 10000f; } }
    public static int PlayerGold { get { return PlayerPrefs.GetInt("syGame_PlayerGold", 0); } set { PlayerPrefs.SetInt("syGame_PlayerGold", value); } }
    public static int PlayerHP { get { return PlayerPrefs.GetInt("syGame_PlayerHP", 10); } set { PlayerPrefs.SetInt("syGame_PlayerHP", value); } }
    public static int PlayerGuide { get { return PlayerPrefs.GetInt("syGame_PlayerGuide", 0); } set { PlayerPrefs.SetInt("syGame_PlayerGuide", value); } }
    public static int HighestLevel { get { return PlayerPrefs.GetInt("syGame_HighestLevel", 1); } set { PlayerPrefs.SetInt("syGame_HighestLevel", value); } }

    public static List<int> SynthesisBox
    {
        get { return synthesisBox; }
        set
        {
            synthesisBox = value;
            // Only assigning a list saves it; changing the returned list in place stays in memory
            // until the next assignment.
            PlayerPrefs.SetString(boxUrl, string.Join(",", value));
        }
    }

    public static void loading_UserData()
    {
        synthesisBox = new List<int>();
        foreach (string level in PlayerPrefs.GetString(boxUrl).Split(','))
        {
            // Empty pieces are skipped, so an unset key gives an empty list.
            if (level != "")
                synthesisBox.Add(int.Parse(level));
        }
    }

    /// <summary>Seconds between cash-piece spawns.</summary>
    public static float qiBaoTime()
    {
        return 30;
    }

    public static int GetAddCoin(adType type)
    {
        // For example, at highest level 4 an interstitial pays 400 and a video 2000.
        return (type == adType.Interstitial ? 100 : 500) * HighestLevel;
    }

    public static int GetAddHP(CostType type)
    {
        switch (type)
        {
            case CostType.miniGoldZone: return 1;
            case CostType.middleGoldZone: return 3;
            case CostType.bigGoldZone: return 5;
        }
        // Any other CostType gives no HP.
        return 0;
    }

    public static void AddBallReward(int level, int coin)
    {
        PlayerGold += coin;
    }
}
