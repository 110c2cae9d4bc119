using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cash-out tiers (money in cents), the videos watched toward them and the tiers already cashed out,
/// kept in PlayerPrefs. The server's tiers replace the local ones.
/// </summary>
public class SyGameCashDictiorData
{
    private static string doneUrl = "syGame_CashOut_Done";

    public static List<VideoCashOutData> tiers = LocalTiers();

    static List<VideoCashOutData> LocalTiers()
    {
        List<VideoCashOutData> list = new List<VideoCashOutData>();
        int[,] local = { { 30, 0 }, { 100, 3 }, { 500, 10 }, { 1000, 20 } };
        for (int i = 0; i < local.GetLength(0); i++)
        {
            list.Add(new VideoCashOutData { money = local[i, 0], video = local[i, 1], goods_id = i + 1 });
        }
        return list;
    }

    /// <summary>The local tiers stand until the server's replace them.</summary>
    public static void loading_UserData()
    {
        tiers = LocalTiers();
    }

    public static int nowVideoCount { get { return PlayerPrefs.GetInt("syGame_CashOut_Video", 0); } set { PlayerPrefs.SetInt("syGame_CashOut_Video", value); } }

    public static void initForNet(List<VideoCashOutData> list)
    {
        tiers = list;
    }

    public static int getMiniMoney(int index)
    {
        return tiers[index].money;
    }

    public static bool isTixian(int goods_id)
    {
        return ("," + PlayerPrefs.GetString(doneUrl) + ",").Contains("," + goods_id + ",");
    }

    /// <summary>Marks the tier done and spends its videos; show opens the success window.</summary>
    public static void SuccessTixian(int money, int goods_id, bool show)
    {
        PlayerPrefs.SetString(doneUrl, PlayerPrefs.GetString(doneUrl) + "," + goods_id);
        nowVideoCount -= tiers.Find(t => t.goods_id == goods_id && t.money == money).video;
        if (show)
        {
            UIMgr.ins.ShowUI(GameUIType.CashOutSuccess);
        }
    }
}
