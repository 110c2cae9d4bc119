using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The buy button: 1 HP buys a ball. With no HP a video adds HP while ADDHP_VideoTime lasts.
/// </summary>
public class BtnBuy : MonoBehaviour
{
    public Text lbHP;

    void Update()
    {
        lbHP.text = "" + SyGameBasicData.PlayerHP;
    }

    public void OnClickBuy()
    {
        if (SyGameBasicData.PlayerHP >= 1)
        {
            if (!SynthesisMgr.ins.addNewBall(Mathf.Max(1, SyGameBasicData.HighestLevel - 9)))
            {
                CanvasNewsMgr.ins.showNews("没有空位了");
                return;
            }
            SyGameBasicData.PlayerHP -= 1;
            // Guide steps 1 and 2 are the two buys before the guided merge at step 3.
            if (SyGameBasicData.PlayerGuide == 1 || SyGameBasicData.PlayerGuide == 2)
                SyGameBasicData.PlayerGuide++;
        }
        else if (SyGameGetCostData.ADDHP_VideoTime > 0)
        {
            AsMgr.ins.showWindowAD("增加体力", () =>
            {
                SyGameBasicData.PlayerHP += SyGameBasicData.AddVideoHP;
                SyGameGetCostData.ADDHP_VideoTime -= 1;
                UIMgr.ins.ShowUI(GameUIType.AddLife, SyGameBasicData.AddVideoHP);
            });
        }
        else
        {
            CanvasNewsMgr.ins.showNews("体力不足");
        }
    }
}
