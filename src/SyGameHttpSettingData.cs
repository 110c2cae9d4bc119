using SimpleJson;
using UnityEngine;

/// <summary>
/// The server's game_setting, kept in PlayerPrefs. Its numbers are the daily counter maxima.
/// </summary>
public class SyGameHttpSettingData
{
    private static string dataUrl = "syGame_HttpSetting_Data";
    private static JsonObject setting = new JsonObject();

    public static void Build_HttpData(JsonObject jsonObj)
    {
        setting = jsonObj;
        PlayerPrefs.SetString(dataUrl, jsonObj.ToString());
    }

    public static void loading_UserData()
    {
        string saved = PlayerPrefs.GetString(dataUrl);
        setting = saved == "" ? new JsonObject() : SimpleJson.SimpleJson.DeserializeObject<JsonObject>(saved);
    }

    /// <summary>The server's value for key, else defaultValue.</summary>
    public static int GetInt(string key, int defaultValue)
    {
        return setting.ContainsKey(key) ? setting.GetInt(key) : defaultValue;
    }
}
