using UnityEngine;
using UnityEngine.UI;

/// <summary>The cash-out window's video progress.</summary>
public class wallet_ItemHr : MonoBehaviour
{
    public Text lbVideo;
    public Image progress;

    public void UpdataData_Video(int need)
    {
        int now = SyGameCashDictiorData.nowVideoCount;
        lbVideo.text = now + "/" + need;
        progress.fillAmount = need > 0 ? Mathf.Clamp01(now / (float)need) : 1;
    }
}
