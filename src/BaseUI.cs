using UnityEngine;

/// <summary>
/// Base of every window. Show runs OnInit once, then activates the window and runs OnShow; Hide (the
/// close button) deactivates it and runs OnHide. A window with nothing of its own is a plain BaseUI.
/// </summary>
public class BaseUI : MonoBehaviour
{
    private bool isInit;

    void Awake()
    {
        OnAwake();
    }

    public void Show(params object[] param)
    {
        if (!isInit)
        {
            isInit = true;
            OnInit();
        }
        gameObject.SetActive(true);
        OnShow(param);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        OnHide();
    }

    protected virtual void OnAwake() { }
    protected virtual void OnInit() { }
    protected virtual void OnShow(params object[] param) { }
    protected virtual void OnHide() { }
    protected virtual void OnDestroy() { }
}
