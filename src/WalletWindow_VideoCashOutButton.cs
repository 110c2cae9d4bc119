using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A cash-out tier toggle. Its data is {id, goods_id, money, video}: id is index + 1, or 0 once cashed
/// out; goods_id is -1 once cashed out and 0 while an earlier tier is not.
/// </summary>
public class WalletWindow_VideoCashOutButton : MonoBehaviour
{
    private int index;
    private Action<int, VideoCashOutData> callBack;

    public bool IsOn
    {
        get { return GetComponent<Toggle>().isOn; }
        set { GetComponent<Toggle>().isOn = value; }
    }

    public void Init(int _index, Action<int, VideoCashOutData> cb)
    {
        index = _index;
        callBack = cb;
        VideoCashOutData tier = SyGameCashDictiorData.tiers[index];
        GetComponent<CashOutToggleItem>().cashOutAmount = tier.money / 100f;
        GetComponent<Toggle>().interactable = !SyGameCashDictiorData.isTixian(tier.goods_id);
    }

    public object[] UpdateLocalData()
    {
        VideoCashOutData tier = SyGameCashDictiorData.tiers[index];
        bool isDone = SyGameCashDictiorData.isTixian(tier.goods_id);
        int goods_id = tier.goods_id;
        if (isDone)
            goods_id = -1;
        else if (index > 0 && !SyGameCashDictiorData.isTixian(SyGameCashDictiorData.tiers[index - 1].goods_id))
            goods_id = 0;
        return new object[] { isDone ? 0 : index + 1, goods_id, tier.money, tier.video };
    }

    public void OnChangeValue()
    {
        if (!IsOn)
            return;
        object[] datas = UpdateLocalData();
        VideoCashOutData data = new VideoCashOutData();
        data.goods_id = (int)datas[1];
        data.money = (int)datas[2];
        data.video = (int)datas[3];
        callBack(index + 1, data);
    }
}
