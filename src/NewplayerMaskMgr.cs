using System.Collections.Generic;
using UnityEngine;

/// <summary>The new-player guide mask: a circle over one of its targets, with an optional hand.</summary>
public class NewplayerMaskMgr : MonoBehaviour
{
    public static NewplayerMaskMgr _Ins;

    public GameObject mask;
    public GameObject hand;
    public List<Transform> targets;

    private int target;
    private bool showHand;
    private bool closeOnClick;

    void Awake()
    {
        _Ins = this;
        mask.SetActive(false);
    }

    public void showCircleMask(int target, bool showHand, bool closeOnClick, float delay)
    {
        this.target = target;
        this.showHand = showHand;
        this.closeOnClick = closeOnClick;
        CancelInvoke("showMask");
        Invoke("showMask", delay);
    }

    void showMask()
    {
        mask.SetActive(true);
        mask.transform.position = targets[target].position;
        hand.SetActive(showHand);
    }

    /// <summary>The mask's own button.</summary>
    public void OnClickMask()
    {
        if (closeOnClick)
            closeMask();
    }

    public void closeMask()
    {
        CancelInvoke("showMask");
        mask.SetActive(false);
    }
}
