using UnityEngine;

/// <summary>A cash piece on the board: type 1 small, 2 big, saved as level -type.</summary>
public class ChessPieceCashItem : BasicItem
{
    public void Init(int box, int type)
    {
        SetItem(box, -type);
        imgItem.sprite = Resources.Load("Other/Item/daoju" + (type == 1 ? 5 : 7), typeof(Sprite)) as Sprite;
    }

    /// <summary>Gives its reward and frees its box.</summary>
    public void OnClick()
    {
        adType type = level == -1 ? adType.Interstitial : adType.Video;
        UIMgr.ins.ShowUI(GameUIType.GetCost, SyGameBasicData.GetAddCoin(type), CostType.qiPan);
        SynthesisMgr.ins.DelItem(boxID);
    }
}
