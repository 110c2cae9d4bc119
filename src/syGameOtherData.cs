using UnityEngine;

/// <summary>Cash-out red point and hand guide state, kept in PlayerPrefs.</summary>
public class syGameOtherData
{
    public static bool IsShowTixianPoint { get { return PlayerPrefs.GetInt("syGame_Other_TixianPoint", 1) == 1; } set { PlayerPrefs.SetInt("syGame_Other_TixianPoint", value ? 1 : 0); } }
    public static int IsShowTixianGuide { get { return PlayerPrefs.GetInt("syGame_Other_TixianGuide", 0); } set { PlayerPrefs.SetInt("syGame_Other_TixianGuide", value); } }
}
