using System;
using UnityEngine;

/// <summary>The wallet wait and the time the player left, kept in PlayerPrefs.</summary>
public class SyGameOfflineData
{
    public static float waitHongbaoTime;
    private static long quitTime;

    public static void loading_UserData()
    {
        waitHongbaoTime = PlayerPrefs.GetFloat("syGame_Offline_Wait", 0);
        quitTime = long.Parse(PlayerPrefs.GetString("syGame_Offline_QuitTime", "0"));
    }

    public static void writeData()
    {
        PlayerPrefs.SetFloat("syGame_Offline_Wait", waitHongbaoTime);
        PlayerPrefs.SetString("syGame_Offline_QuitTime", DateTime.Now.Ticks.ToString());
    }

    /// <summary>True when the player was away 5 minutes or more.</summary>
    public static bool isShowWindow()
    {
        return quitTime > 0 && DateTime.Now.Ticks - quitTime >= TimeSpan.TicksPerMinute * 5;
    }
}
