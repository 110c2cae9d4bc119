using UnityEngine;
using UnityEngine.UI;

/// <summary>A tip popup: shows its text, then hides itself after 1 s, ready for reuse.</summary>
public class commonTips : MonoBehaviour
{
    public Text lbNews;

    public void showNews(string news)
    {
        lbNews.text = news;
        CancelInvoke("hideNews");
        Invoke("hideNews", 1f);
    }

    void hideNews()
    {
        gameObject.SetActive(false);
    }
}
