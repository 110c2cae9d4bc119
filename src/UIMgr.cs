/*
 * Creates each window type at most once, from its prefab under Resources, and parents it to this
 * object. Its BaseUI is cached by type, so a later ShowUI call for that type only passes the
 * parameters to Show on the cached window. IsHideAllUI scans that cache for an active window.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>Loads each window from Prefab/UI/&lt;type&gt; once, under its own transform, and shows it.</summary>
public class UIMgr : MonoBehaviour
{
    public static UIMgr ins;

    private Dictionary<GameUIType, BaseUI> windows = new Dictionary<GameUIType, BaseUI>();

    void Awake()
    {
        // Whichever UIMgr wakes last becomes ins, and callers reach the windows through it.
        ins = this;
    }

    public void ShowUI(GameUIType type, params object[] param)
    {
        if (!windows.ContainsKey(type))
        {
            GameObject go = Instantiate(Resources.Load("Prefab/UI/" + type), Vector3.zero, Quaternion.identity) as GameObject;
            go.transform.SetParent(transform);
            go.transform.localPosition = Vector3.zero;
            windows[type] = go.GetComponent<BaseUI>();
        }
        windows[type].Show(param);
    }

    /// <summary>True while any window shows.</summary>
    public bool IsHideAllUI()
    {
        foreach (BaseUI ui in windows.Values)
        {
            if (ui.gameObject.activeSelf)
                return true;
        }
        return false;
    }
}
