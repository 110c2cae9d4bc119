using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Daily reward counters, kept in PlayerPrefs. Each SetMax* and the daily reset put a counter back to
/// its maximum from the server's game_setting, else the default below.
/// </summary>
public class SyGameGetCostData
{
    private static Dictionary<string, int> defaults = new Dictionary<string, int>
    {
        { "RedBoxNum", 3 }, { "HeChengNum", 5 }, { "HeChengNumtoVideo", 8 }, { "Max_Hecheng_fullvideo", 5 },
        { "BuyNum", 6 }, { "HongbaoNum", 10 }, { "qiPan_VideoNum", 3 }, { "InterNum", 0 },
        { "Max_close_red_fullscreen", 5 }, { "CloseNum", 3 }, { "ADDHP_VideoTime", 5 }
    };

    static int Max(string name) { return SyGameHttpSettingData.GetInt(name, defaults[name]); }
    static int Get(string name) { return PlayerPrefs.GetInt("syGame_Cost_" + name, Max(name)); }
    static void Set(string name, int value) { PlayerPrefs.SetInt("syGame_Cost_" + name, value); }

    public static int RedBoxNum { get { return Get("RedBoxNum"); } set { Set("RedBoxNum", value); } }
    public static int HeChengNum { get { return Get("HeChengNum"); } set { Set("HeChengNum", value); } }
    public static int HeChengNumtoVideo { get { return Get("HeChengNumtoVideo"); } set { Set("HeChengNumtoVideo", value); } }
    public static int Max_Hecheng_fullvideo { get { return Get("Max_Hecheng_fullvideo"); } set { Set("Max_Hecheng_fullvideo", value); } }
    public static int BuyNum { get { return Get("BuyNum"); } set { Set("BuyNum", value); } }
    public static int HongbaoNum { get { return Get("HongbaoNum"); } set { Set("HongbaoNum", value); } }
    public static int qiPan_VideoNum { get { return Get("qiPan_VideoNum"); } set { Set("qiPan_VideoNum", value); } }
    /// <summary>Interstitials shown today.</summary>
    public static int InterNum { get { return Get("InterNum"); } set { Set("InterNum", value); } }
    public static int Max_close_red_fullscreen { get { return Get("Max_close_red_fullscreen"); } set { Set("Max_close_red_fullscreen", value); } }
    public static int CloseNum { get { return Get("CloseNum"); } set { Set("CloseNum", value); } }
    public static int ADDHP_VideoTime { get { return Get("ADDHP_VideoTime"); } set { Set("ADDHP_VideoTime", value); } }

    public static void SetMaxRedBoxNum() { RedBoxNum = Max("RedBoxNum"); }
    public static void SetMaxHeCheng() { HeChengNum = Max("HeChengNum"); }
    public static void SetMaxHeChengtoVideo() { HeChengNumtoVideo = Max("HeChengNumtoVideo"); }
    public static void SetMaxBuyNum() { BuyNum = Max("BuyNum"); }

    public static void resetDayData()
    {
        foreach (string name in defaults.Keys)
        {
            Set(name, Max(name));
        }
    }

    /// <summary>
    /// 1 is a small cash piece and 2 a big one. Every call counts qiPan_VideoNum down; running below 0
    /// gives a big piece and refills it.
    /// </summary>
    public static int OpenQiPanType(bool isRare)
    {
        qiPan_VideoNum--;
        if (qiPan_VideoNum < 0)
        {
            qiPan_VideoNum = Max("qiPan_VideoNum");
            return 2;
        }
        return isRare ? 2 : 1;
    }
}
