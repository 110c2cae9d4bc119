using System;
using UnityEngine;

/// <summary>Reads all saved data at loading and keeps the new-player date.</summary>
public class SyGameDataMgr
{
    /// <summary>Local mode: the device date stands in for the server's; the host's --local sets it.</summary>
    public static bool isLocal = false;

    private static string dayUrl = "syGame_DataMgr_Day";
    private static string newPlayerUrl = "syGame_DataMgr_NewPlayerDate";

    /// <summary>Reads every data class; on a new day the daily values start again.</summary>
    public static void loading_UserData()
    {
        SyGameHttpSettingData.loading_UserData();
        SyGameBasicData.loading_UserData();
        SyGameBallData.loading_UserData();
        SyGameCashDictiorData.loading_UserData();
        SyGameOfflineData.loading_UserData();
        SyGameUseInfo.loading_UserData();

        string today = DateTime.Now.ToShortDateString();
        if (PlayerPrefs.GetString(dayUrl) != today)
        {
            SyGameGetCostData.resetDayData();
            SyGameTurnTableData.resetDayData();
            SyGameMissonData.resetDayData();
            PlayerPrefs.SetString(dayUrl, today);
        }
    }

    public static void WriteSetData(string date)
    {
        PlayerPrefs.SetString(newPlayerUrl, date);
    }

    public static int getNewPlayerGuide()
    {
        return SyGameBasicData.PlayerGuide;
    }

    /// <summary>True on the day the player was new.</summary>
    public static bool isNewplayerUpload(string today)
    {
        return PlayerPrefs.GetString(newPlayerUrl) == today;
    }
}
