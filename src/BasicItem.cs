using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>An item in a board box: a ball (level above 0) or a cash piece (level below 0).</summary>
public class BasicItem : MonoBehaviour
{
    public int level;
    public int boxID;
    public string UUID;
    public Image imgItem;

    protected void SetItem(int box, int _level)
    {
        boxID = box;
        level = _level;
        UUID = Guid.NewGuid().ToString();
    }

    /// <summary>Hides the image unless this item is in box startBoxID (a new ball may not know its box yet).</summary>
    public void Hide(int startBoxID)
    {
        if (SynthesisMgr.ins.AllBoxList.IndexOf(transform.parent) != startBoxID)
            imgItem.gameObject.SetActive(false);
    }

    public void Show()
    {
        imgItem.gameObject.SetActive(true);
    }
}
