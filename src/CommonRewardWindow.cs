using UnityEngine.UI;

/// <summary>
/// A level-up reward for one box: param is the commonRewardType, the level and the box. The other
/// balls hide while it shows. A build reward is paid by a video.
/// </summary>
public class CommonRewardWindow : BaseUI
{
    public Text lbLevel;
    private commonRewardType rewardType;
    private int level;
    private int boxID;

    protected override void OnShow(params object[] param)
    {
        rewardType = (commonRewardType)param[0];
        level = int.Parse(param[1].ToString());
        boxID = int.Parse(param[2].ToString());
        lbLevel.text = "" + level;
        GameEventConter.Instance.DispatchEvent(GMEventType.HideAllBall, boxID);
    }

    protected override void OnHide()
    {
        GameEventConter.Instance.DispatchEvent(GMEventType.ShowAllBall);
    }

    public void OnClickGet()
    {
        if (rewardType == commonRewardType.BuildLevelUp)
            AsMgr.ins.showWindowAD("建造等级加一", LevelUp);
        else
            LevelUp();
    }

    void LevelUp()
    {
        GameEventConter.Instance.DispatchEvent(GMEventType.SynthesisAni, boxID, level, 1);
        Hide();
    }
}
