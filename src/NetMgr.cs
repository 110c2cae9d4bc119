/*
 * Sends JSON bodies to the game's server by POST and hands the answer to callbacks. post runs a
 * coroutine on AsMgr.ins, so the loading scene's AsMgr must exist before any request, and
 * callbacks run on a later frame once the response arrives. uploadInfo sends openid, score, gold
 * and highest level and ignores the answer. GetMD5 gives the lowercase hex MD5 of a string's UTF-8
 * bytes.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using SimpleJson;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>Requests to the game's server at ServerUrl (the host's --server sets it).</summary>
public class NetMgr
{
    public static string ServerUrl = "http://localhost:8080/";

    /// <summary>Posts json to ServerUrl + api; onText gets the answer, onFail a network or HTTP error.</summary>
    public static void post(string api, string json, Action<string> onText, Action onFail)
    {
        AsMgr.ins.StartCoroutine(postRoutine(api, json, onText, onFail));
    }

    static IEnumerator postRoutine(string api, string json, Action<string> onText, Action onFail)
    {
        UnityWebRequest www = UnityWebRequest.Post(ServerUrl + api, json);
        yield return www.SendWebRequest();
        // Either callback may be null; a failure with no onFail is dropped.
        if (www.isNetworkError || www.isHttpError)
        {
            if (onFail != null)
                onFail();
        }
        else if (onText != null)
        {
            onText(www.downloadHandler.text);
        }
    }

    public static void uploadInfo()
    {
        JsonObject jsonObj = new JsonObject();
        jsonObj.Add("openid", SyGameUseInfo.myData.openid);
        jsonObj.Add("score", SyGameBasicData.NowScore);
        jsonObj.Add("gold", SyGameBasicData.PlayerGold);
        jsonObj.Add("level", SyGameBasicData.HighestLevel);
        post("uploadInfo", jsonObj.ToString(), null, null);
    }

    public static string GetMD5(string text)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
        StringBuilder sb = new StringBuilder();
        foreach (byte b in hash)
            sb.Append(b.ToString("x2"));
        return sb.ToString();
    }
}
