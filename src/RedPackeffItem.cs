using UnityEngine;

/// <summary>A flying reward icon: moves from start to end by iTween, then is destroyed.</summary>
public class RedPackeffItem : MonoBehaviour
{
    private float flyTime = 0.5f;

    public void Mover(Vector3 startPos, Vector3 endPos)
    {
        transform.position = startPos;
        iTween.MoveTo(gameObject, iTween.Hash("position", endPos, "time", flyTime, "easetype", iTween.EaseType.easeOutCubic));
        Destroy(gameObject, flyTime);
    }
}
