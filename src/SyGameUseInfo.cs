/*
 * Keeps the signed-in user's openid, nickname and head image URL both in myData and in
 * PlayerPrefs. SetUserInfo writes the three keys and then reloads them through loading_UserData.
 * The user counts as signed in once the loaded openid is not empty.
 */
using UnityEngine;

/// <summary>The signed-in user, kept in PlayerPrefs.</summary>
public class SyGameUseInfo
{
    public class UseData
    {
        public string openid = "";
        public string nickname = "";
        public string headImgUrl = "";
    }

    public static UseData myData = new UseData();

    public static void loading_UserData()
    {
        // A key that was never written reads as an empty string, so on a fresh install this loads
        // a user with an empty openid, and checkHaveLogin returns false.
        myData = new UseData
        {
            openid = PlayerPrefs.GetString("syGame_User_openid"),
            nickname = PlayerPrefs.GetString("syGame_User_nickname"),
            headImgUrl = PlayerPrefs.GetString("syGame_User_headImgUrl")
        };
    }

    public static void SetUserInfo(string openid, string nickname, string headImgUrl)
    {
        PlayerPrefs.SetString("syGame_User_openid", openid);
        PlayerPrefs.SetString("syGame_User_nickname", nickname);
        PlayerPrefs.SetString("syGame_User_headImgUrl", headImgUrl);
        loading_UserData();
    }

    public static bool checkHaveLogin()
    {
        return myData.openid != "";
    }
}
