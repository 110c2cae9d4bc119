/*
 * Shows the videos watched so far against a tier's need, as in 3/5 for three of five.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The cash-out window's video progress.</summary>
public class wallet_ItemHr : MonoBehaviour
{
    public Text lbVideo;

    public void UpdataData_Video(int need)
    {
        lbVideo.text = SyGameCashDictiorData.nowVideoCount + "/" + need;
    }
}
