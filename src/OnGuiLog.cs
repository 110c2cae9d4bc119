/*
 * Draws a debug overlay only when SyGameDataMgr.isLocal is true. It lists the current counter
 * values from SyGameGetCostData, plus the per-video HP amount from SyGameBasicData, as 30-point
 * labels separated by dashed lines.
 */
using UnityEngine;

public class OnGuiLog : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnGUI()
    {
        // OnGUI runs on every GUI event, so this check hides the overlay in non-local runs without
        // disabling the component.
        if (SyGameDataMgr.isLocal == false)
        {
            return;
        }
        GUIStyle style = new GUIStyle();
        style.fontSize = 30;
        // All labels stack vertically inside one 600 by 600 area placed 10 right of and 150 below
        // the top-left corner.
        GUILayout.BeginArea(new Rect(10, 150, 600, 600));
        GUILayout.Label(("合成红包次数_奖励:" + SyGameGetCostData.HeChengNum), style);
        GUILayout.Label(("合成红包次数_全屏升级:" + SyGameGetCostData.HeChengNumtoVideo), style);
        GUILayout.Label(("每日合成全屏上限:" + SyGameGetCostData.Max_Hecheng_fullvideo), style);
        GUILayout.Label("---------------------------------------------------------------", style);
        GUILayout.Label(("插屏出现次数:" + SyGameGetCostData.InterNum), style);
        GUILayout.Label(("购买球球后N次免费升级:" + SyGameGetCostData.BuyNum), style);
        GUILayout.Label(("棋盘红包N小1大:" + SyGameGetCostData.qiPan_VideoNum), style);
        GUILayout.Label("---------------------------------------------------------------", style);
        GUILayout.Label(("每日关闭全屏上限:" + SyGameGetCostData.Max_close_red_fullscreen), style);
        GUILayout.Label(("关闭N次获得奖励:" + SyGameGetCostData.CloseNum), style);
        GUILayout.Label("---------------------------------------------------------------", style);
        GUILayout.Label(("增加体力次数:" + SyGameGetCostData.ADDHP_VideoTime), style);
        GUILayout.Label(("每次视频恢复的HP值:" + SyGameBasicData.AddVideoHP), style);

        GUILayout.EndArea();
    }

}
