using System.Collections.Generic;
using UnityEngine;

/// <summary>Daily missions by name with their targets; progress and claims are kept in PlayerPrefs.</summary>
public class SyGameMissonData
{
    public static Dictionary<string, int> Missons = new Dictionary<string, int>
    {
        { "消除方块", 20 },
        { "合成球", 10 }
    };

    public static int GetNum(string name) { return PlayerPrefs.GetInt("syGame_Misson_" + name, 0); }
    static bool isClaimed(string name) { return PlayerPrefs.GetInt("syGame_Misson_Get_" + name, 0) == 1; }

    public static void AddMissonNum(string name)
    {
        int num = GetNum(name) + 1;
        PlayerPrefs.SetInt("syGame_Misson_" + name, num);
        if (num == Missons[name])
        {
            GameEventConter.Instance.DispatchEvent(GMEventType.UpdateBottomBox);
        }
    }

    /// <summary>Missions reached and not claimed.</summary>
    public static int haveComplete()
    {
        int count = 0;
        foreach (string name in Missons.Keys)
        {
            if (GetNum(name) >= Missons[name] && !isClaimed(name))
                count++;
        }
        return count;
    }

    /// <summary>Claims a reached mission; false when it is not reached or already claimed.</summary>
    public static bool GetMisson(string name)
    {
        if (GetNum(name) < Missons[name] || isClaimed(name))
            return false;
        PlayerPrefs.SetInt("syGame_Misson_Get_" + name, 1);
        return true;
    }

    public static void resetDayData()
    {
        foreach (string name in Missons.Keys)
        {
            PlayerPrefs.SetInt("syGame_Misson_" + name, 0);
            PlayerPrefs.SetInt("syGame_Misson_Get_" + name, 0);
        }
    }
}
