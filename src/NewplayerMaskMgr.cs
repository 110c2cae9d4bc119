/*
 * Shows the guide mask over targets[target] after a delay, via Invoke. A new showCircleMask
 * cancels any pending show, so only the last request appears, and closeMask cancels a pending show
 * as well as hiding the mask.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The new-player guide mask: a circle over one of its targets.</summary>
public class NewplayerMaskMgr : MonoBehaviour
{
    public static NewplayerMaskMgr _Ins;

    public GameObject mask;
    public List<Transform> targets;

    private int target;

    void Awake()
    {
        _Ins = this;
        mask.SetActive(false);
    }

    public void showCircleMask(int target, bool showHand, bool closeOnClick, float delay)
    {
        this.target = target;
        CancelInvoke("showMask");
        Invoke("showMask", delay);
    }

    void showMask()
    {
        mask.SetActive(true);
        mask.transform.position = targets[target].position;
    }

    public void closeMask()
    {
        CancelInvoke("showMask");
        mask.SetActive(false);
    }
}
