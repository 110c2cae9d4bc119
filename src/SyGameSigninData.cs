using System;
using UnityEngine;

public class SyGameSigninData
{
    /// <summary>0 when not signed in today, 1 when signed.</summary>
    public static int GetSigninType()
    {
        return PlayerPrefs.GetString("syGame_Signin_Day") == DateTime.Now.ToShortDateString() ? 1 : 0;
    }

    public static void Signin()
    {
        PlayerPrefs.SetString("syGame_Signin_Day", DateTime.Now.ToShortDateString());
    }
}
