using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>A ball on the board. Dragged out of its box, it is dropped on SynthesisMgr.onItemEndDrag.</summary>
public class ItemBall : BasicItem, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public void Init(int box, int _level)
    {
        SetItem(box, _level);
        imgItem.sprite = Resources.Load("Texture/" + level, typeof(Sprite)) as Sprite;
    }

    public void InitForSynthesis(int box, int _level, bool isAD = false)
    {
        Init(box, _level);
        GetComponent<Animator>().SetTrigger("Show");
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        transform.SetParent(SynthesisMgr.ins.transform);
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        SynthesisMgr.ins.onItemEndDrag(this);
    }

    /// <summary>Back to the centre of its box.</summary>
    public void regressionOldBox()
    {
        transform.localPosition = Vector3.zero;
    }
}
