/*
 * Popup that shows a life gain: OnShow parses its first parameter as an integer and shows it after
 * a plus sign.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddLifeWindow : BaseUI {

    public Text lbTips;

    protected override void OnShow(params object[] param)
    {
        int value = int.Parse(param[0].ToString());
        lbTips.text = "+"+value;
    }
    protected override void OnHide()
    {

    }

    protected override void OnInit()
    {

    }
    protected override void OnAwake()
    {

    }
    protected override void OnDestroy()
    {
    }
}
