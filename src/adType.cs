/// <summary>
/// The two ad kinds; TurnTableWindow's spin reward passes Interstitial to GetAddCoin.
/// </summary>
public enum adType
{
    Interstitial,
    Video
}
