/*
 * Keeps the list of ball levels currently shown and persists it in PlayerPrefs as JSON of the form
 * {"Ballist":[{"num":level},...]}. loading_UserData must run first: it reads the stored list, or
 * saves an empty one when the key is missing or empty. AddBall and DelBall change the list and
 * then rewrite the whole entry.
 */
using SimpleJson;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class SyGameBallData : MonoBehaviour
{
    private static string dataUrl = "syGame_SynthesisBall_Ball_Data";

    /// <summary>
    /// Returns the live list rather than a copy, so changes made through it are not saved until the
    /// next writeData.
    /// </summary>
    public static List<int> BallList
    {
        get
        {
            return NowShowBallList;
        }
    }
    /// <summary>
    /// 正在显示的Ball的ID
    /// </summary>
    private static List<int> NowShowBallList = new List<int>();

    public static void loading_UserData()
    {
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            readData();
        }
        else
        {
            NowShowBallList = new List<int>();
            writeData();
        }
    }

    static void readData()
    {
        JsonObject persionData = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));
        List<int> ballList = new List<int>();
        if (persionData.ContainsKey("Ballist"))
        {
            // A stored object without the "Ballist" key loads as an empty list.
            List<object> ballArray = persionData.GetJsonArray("Ballist");
            foreach (var item in ballArray)
            {
                JsonObject numitem = item as JsonObject;
                int num = numitem.GetInt("num");
                ballList.Add(num);
            }


        }
        NowShowBallList = ballList;
    }

    static void writeData()
    {
        JsonObject persionData = new JsonObject();
        JsonArray ballArray = new JsonArray();
        foreach (var item in NowShowBallList)
        {
            JsonObject ballItem = new JsonObject();
            ballItem.Add("num", item);
            ballArray.Add(ballItem);
        }
        persionData.Add("Ballist", ballArray);
        PlayerPrefs.SetString(dataUrl, persionData.ToString());
    }

    public static void AddBall(int Level)
    {
        NowShowBallList.Add(Level);
        writeData();
    }

    public static void DelBall(int Level)
    {
        // Removes only the first matching level and saves only when something was removed;
        // duplicates are allowed, so [3, 3] becomes [3].
        if(NowShowBallList.IndexOf(Level) > -1)
        {
            NowShowBallList.RemoveAt(NowShowBallList.IndexOf(Level));
            writeData();
        }

    }
}
