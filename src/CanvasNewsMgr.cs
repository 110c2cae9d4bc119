using UnityEngine;

/// <summary>Tip popups for the Game scene, reused as loading.ShowCommonNews does, and the parent of flying HP icons.</summary>
public class CanvasNewsMgr : MonoBehaviour
{
    public static CanvasNewsMgr ins;
    public GameObject HPReward;

    void Awake()
    {
        ins = this;
    }

    public void showNews(string news)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (!transform.GetChild(i).gameObject.activeSelf)
            {
                transform.GetChild(i).gameObject.SetActive(true);
                transform.GetChild(i).GetComponent<commonTips>().showNews(news);
                return;
            }
        }

        GameObject o = Instantiate(Resources.Load("Prefab/ItemPrefab/NewsTipsItem"), Vector3.zero, Quaternion.identity) as GameObject;
        o.transform.SetParent(transform);
        o.transform.localPosition = Vector3.zero;
        o.transform.localScale = Vector3.one;
        o.GetComponent<commonTips>().showNews(news);
    }

    /// <summary>A plinko ball's total reward, shown when it leaves the field.</summary>
    public void showBallReward(int level, int reward)
    {
        showNews(level + "级球 +" + Utils.SwithToString(reward));
    }
}
