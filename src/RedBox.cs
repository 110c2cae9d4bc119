/*
 * Plays the reward feedback for a red-packet or gold zone. ShowEffect restarts the optional
 * DragonBones animations. Then, depending on the GameObject's tag, it gets an HP amount from
 * SyGameBasicData.GetAddHP, flies that many icons toward the BtnBuy object and shows a floating
 * "+amount" label. A "RewardScore" object instead swaps its icon depending on whether
 * SyGameGetCostData.RedBoxNum is positive, both at Start and on each ShowEffect.
 */
using DragonBones;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RedBox : MonoBehaviour
{
    public UnityArmatureComponent dragonBones;
    public UnityArmatureComponent GoldDragonBones;
    public Image icon;
    // Start is called before the first frame update
    void Start()
    {
        // Both animations start hidden, so only ShowEffect makes them visible.
        if (dragonBones != null)
        {
            dragonBones.gameObject.SetActive(false);
        }
        if (GoldDragonBones != null)
        {
            GoldDragonBones.gameObject.SetActive(false);
        }
        if(this.gameObject.tag== "RewardScore")
        {
            if(icon!=null)
            {
                if (SyGameGetCostData.RedBoxNum > 0)
                {
                    icon.sprite = Resources.Load("Other/Item/daoju5", typeof(Sprite)) as Sprite;
                }
                else
                {
                    icon.sprite = Resources.Load("Other/Item/daoju7", typeof(Sprite)) as Sprite;
                }
            }
        }
    }
    IEnumerator ShowRedPack(int num,Vector3 StartPos, Vector3 endPos)
    {
        for (int i = 0; i < num; i++)
        {
            // One icon is spawned under CanvasNewsMgr.ins.HPReward per unit of the amount, 0.01
            // seconds apart, so an amount of 50 takes about half a second to emit.
            GameObject effItem = Instantiate(Resources.Load("Prefab/ItemPrefab/HPIcon_effItem")) as GameObject;

            effItem.transform.SetParent(CanvasNewsMgr.ins.HPReward.transform);
            effItem.transform.localPosition = StartPos;
            effItem.transform.localScale = Vector3.one;
            effItem.GetComponent<RedPackeffItem>().Mover(StartPos,endPos);
            yield return new WaitForSeconds(.01f);
        }
    }
    private void OnEnable()
    {
    }

    public void ShowEffect() 
    {
        if(dragonBones!=null)
        {
            // Deactivating and then reactivating restarts the animation object even if an earlier
            // play is still running; Play with 1 plays the clip once.
            dragonBones.gameObject.SetActive(false);
            dragonBones.gameObject.SetActive(true);
            dragonBones.animation.Play("newAnimation", 1);
        }
        if (GoldDragonBones != null)
        {
            // The coin sound plays only when a gold animation is assigned.
            SoundMgr.ins.PlaySound("coin");
            GoldDragonBones.gameObject.SetActive(false);
            GoldDragonBones.gameObject.SetActive(true);
            GoldDragonBones.animation.Play("newAnimation", 1);
        }
        if (this.gameObject.tag == "MiniGold")
        {
            int num = SyGameBasicData.GetAddHP(CostType.miniGoldZone);
            string news = "+" + Utils.SwithToString(num);
            // GameObject.Find runs on each call and needs an active object named BtnBuy in the
            // scene.
            StartCoroutine(ShowRedPack(num, this.transform.position, GameObject.Find("BtnBuy").transform.position));
            showNews(news);
        }
        else if (this.gameObject.tag == "MiddleGold")
        {
            int num = SyGameBasicData.GetAddHP(CostType.middleGoldZone);
            string news = "+" + Utils.SwithToString(num);
            StartCoroutine(ShowRedPack(num, this.transform.position, GameObject.Find("BtnBuy").transform.position));
            showNews(news);
        }
        else if (this.gameObject.tag == "BigGold")
        {
            int num = SyGameBasicData.GetAddHP(CostType.bigGoldZone);
            string news = "+" + Utils.SwithToString(num);
            StartCoroutine(ShowRedPack(num, this.transform.position, GameObject.Find("BtnBuy").transform.position));
            showNews(news);
        }
        else if (this.gameObject.tag == "RewardScore")
        {
            if (icon != null)
            {
                if (SyGameGetCostData.RedBoxNum > 0)
                {
                    icon.sprite = Resources.Load("Other/Item/daoju5", typeof(Sprite)) as Sprite;
                }
                else
                {
                    icon.sprite = Resources.Load("Other/Item/daoju7", typeof(Sprite)) as Sprite;
                }
            }
        }
    }

    void showNews(string news)
    {
        // Reuses the first inactive child as the label. A new RedBoxNews prefab is created and
        // parented here only when every child is active, so the pool grows to the most labels
        // shown at once.
        int cnt = this.transform.childCount;
        bool isCreates = false;
        for (int i = 0; i < cnt; i++)
        {
            if (this.transform.GetChild(i).gameObject.activeSelf == false)
            {
                this.transform.GetChild(i).gameObject.SetActive(true);
                this.transform.GetChild(i).GetComponent<RedBoxNews>().showNews(news);
                isCreates = true;
                break;
            }

        }
        if (isCreates)
        {
            return;
        }
        GameObject news_go = Instantiate(Resources.Load("Prefab/ItemPrefab/RedBoxNews"), Vector3.zero, Quaternion.identity) as GameObject;
        news_go.transform.SetParent(this.transform);
        news_go.transform.localPosition = Vector3.zero;
        news_go.transform.localScale = Vector3.one;
        news_go.GetComponent<RedBoxNews>().showNews(news);
    }

}
