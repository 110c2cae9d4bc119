using UnityEngine;

/// <summary>The merge animation: after 0.5 s it completes the merge and unlocks the next one.</summary>
public class SynthesisAni : MonoBehaviour
{
    private int boxID;
    private int level;

    public void PlayAni(int box, int _level)
    {
        boxID = box;
        level = _level;
        CancelInvoke("aniEnd");
        Invoke("aniEnd", 0.5f);
    }

    void aniEnd()
    {
        GameEventConter.Instance.DispatchEvent(GMEventType.SynthesisAni, boxID, level + 1, 0);
        GameEventConter.Instance.DispatchEvent(GMEventType.UnLock_Hecheng);
        gameObject.SetActive(false);
    }
}
