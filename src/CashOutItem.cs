using UnityEngine;

public class CashOutItem : MonoBehaviour {

    int id;
    int goods_ID;
    int maxVideo;
    int maxLevel;
    float cashNum;
    bool isPass;

    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    public void SwitchData()
    {

    }
}
