using UnityEngine;

/// <summary>Daily turntable spins: free ones first, then ones paid by a video.</summary>
public class SyGameTurnTableData
{
    public static int TurnTable_FreeCoin { get { return PlayerPrefs.GetInt("syGame_TurnTable_Free", 1); } set { PlayerPrefs.SetInt("syGame_TurnTable_Free", value); } }
    public static int TurnTable_ADCoin { get { return PlayerPrefs.GetInt("syGame_TurnTable_AD", 5); } set { PlayerPrefs.SetInt("syGame_TurnTable_AD", value); } }

    public static void resetDayData()
    {
        TurnTable_FreeCoin = 1;
        TurnTable_ADCoin = 5;
    }
}
