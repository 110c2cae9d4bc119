/*
 * Runs the merge board, a list of box transforms where each box's first child is its item, and two
 * balls of the same level merge into one ball. Awake collects the boxes and subscribes to events,
 * Start rebuilds items from the saved level list, and Update drives a periodic cash-item spawn,
 * timed auto-merging and an idle hint hand. A merge starts from a drag or from AutoSynthesis; both
 * set the merge lock and hand off to mySynthesisAni. The SynthesisAni event handler then
 * re-initialises the surviving ball, and the UnLock_Hecheng event clears the lock. After board
 * changes a delayed save writes each box's level back to SyGameBasicData.SynthesisBox.
 */
using System.Collections.Generic;
using UnityEngine;

public class SynthesisMgr : MonoBehaviour {

    /// <summary>
    /// Set in Awake; CanvasBottomBox reaches the board through this to start auto-merging.
    /// </summary>
    public static SynthesisMgr ins;
    /// <summary>
    /// Seconds until the next addNewItem attempt; Start and each expiry reset it from qiBaoTime.
    /// </summary>
    public float waitTime = SyGameBasicData.MaxAddHPTime;
    public List<Transform> AllLeftBoxList;
    public List<Transform> AllRightBoxList;
    public List<Transform> AllBoxList;
    public SynthesisAni mySynthesisAni;
    public DragonBones.UnityArmatureComponent SynthesisLight_DragonBones;
    public DragonBones.UnityArmatureComponent BuildLight_DragonBones;

    public Animator SynthesisLight;
    public Animator BuildLight;

    public GameObject MoveHand;

    /// <summary>
    /// Idle seconds before the hint hand appears; UpdateHand_MaxTime restarts the countdown from
    /// this value.
    /// </summary>
    float MaxTipsTime = 5;

    private float tips_WaitTime = 30;

    /// <summary>
    /// 100000 seconds, over 27 hours of auto-merging for each OpenAutoSynthesis call.
    /// </summary>
    private float AutoSynthesisMaxTime = 100000;
    /// <summary>
    /// Seconds between auto-merge attempts.
    /// </summary>
    private float AutoBuildMaxTime = 2f;

    private bool isAutoSynthesis;
    private float AutoSynthesisTime;
    private float AutoBuildTime;

    /// <summary>
    /// True from the start of a merge animation until the UnLock_Hecheng event. While it is set,
    /// drops cannot merge and AutoSynthesis does nothing.
    /// </summary>
    bool isLock_Hecheng = false;

    void Awake()
    {
        ins = this;

        // Only the left list's children are appended here; AllRightBoxList keeps whatever was
        // assigned in the inspector. The combined order, left then right, defines the box indices
        // used everywhere else, including in the saved layout.
        Transform LeftList = transform.Find("LeftBoxList");
        Transform RightList = transform.Find("RightBoxList");
        for (int i = 0; i < LeftList.childCount; i++)
        {
            Transform box = LeftList.GetChild(i);
            AllLeftBoxList.Add(box);
        }

        AllBoxList.AddRange(AllLeftBoxList);
        AllBoxList.AddRange(AllRightBoxList);

        GameEventConter.Instance.AddEvent(GMEventType.HideAllBall, HideAllBall);
        GameEventConter.Instance.AddEvent(GMEventType.ShowAllBall, ShowAllBall);

        // Effects start hidden and are later toggled off and on to restart their animations.
        SynthesisLight.gameObject.SetActive(false);
        BuildLight.gameObject.SetActive(false);
        mySynthesisAni.gameObject.SetActive(false);

        MoveHand.SetActive(false);

        GameEventConter.Instance.AddEvent(GMEventType.SynthesisAni, SynthesisAniEvenet);
    }

    void Start()
    {
        // Items are rebuilt in Start, after Awake has filled AllBoxList, because initMgr places
        // each item by its saved index.
        initMgr();
        waitTime = SyGameBasicData.qiBaoTime();
        // The first hint appears after MaxTipsTime (5 s), not after the 30 s initial value.
        tips_WaitTime = MaxTipsTime;
        GameEventConter.Instance.AddEvent(GMEventType.UnLock_Hecheng, UnLock_HechengEvent);
    }



	void Update () 
    {
        // The spawn timer runs every frame regardless of auto-merge. On expiry it resets before
        // calling addNewItem, so a spawn that adds nothing simply waits another period.
        waitTime -= Time.deltaTime;
        if (waitTime <= 0)
        {
            waitTime = SyGameBasicData.qiBaoTime();
            addNewItem();
        }

        // Example: after OpenAutoSynthesis the first merge attempt comes 2 s later, then one every
        // 2 s. When AutoSynthesisTime runs out the flag clears and attempts stop.
        if (isAutoSynthesis)
        {
            AutoSynthesisTime -= Time.deltaTime;
            AutoBuildTime -= Time.deltaTime;
            if (AutoSynthesisTime <= 0)
            {
                isAutoSynthesis = false;
            }

            if (AutoBuildTime <= 0)
            {
                AutoBuildTime = AutoBuildMaxTime;
                AutoSynthesis();
            }
        }

        // The hint countdown runs only after the guide step passes 4. It stops at zero, so
        // ShowHand runs once until UpdateHand_MaxTime resets the timer.
        if (SyGameBasicData.PlayerGuide > 4 && tips_WaitTime > 0)
        {
            tips_WaitTime -= Time.deltaTime;
            if (tips_WaitTime <= 0)
            {
                ShowHand();
            }
        }
	}

    /// <summary>
    /// Finds the first pair of equal positive levels in box order and loops the hand from the first
    /// box to the second. With no pair, the hand is parked on the object named BtnBuy. Unlike
    /// AutoSynthesis, pairs at MaxLevel are not skipped.
    /// </summary>
    void ShowHand()
    {
        MoveHand.SetActive(true);
        bool isFind = false;
        for (int i = 0; i < AllBoxList.Count - 1; i++)
        {
            if (AllBoxList[i].childCount > 0)
            {
                int _level = AllBoxList[i].GetChild(0).GetComponent<BasicItem>().level;
                if (_level > 0)
                {
                    for (int j = i + 1; j < AllBoxList.Count; j++)
                    {
                        if (AllBoxList[j].childCount > 0)
                        {
                            int _level2 = AllBoxList[j].GetChild(0).GetComponent<BasicItem>().level;
                            if (_level == _level2)
                            {
                                isFind = true;
                                MoveHand.transform.position = AllBoxList[i].position;
                                iTween.MoveTo(MoveHand, iTween.Hash("position", AllBoxList[j].position, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
                                break;
                            }
                        }
                    }
                    if (isFind)
                        break;
                }
            }
        }

        if (!isFind)
        {
            Vector3 pos = GameObject.Find("BtnBuy").transform.position;
            MoveHand.transform.position = pos;
        }
    }

    /// <summary>
    /// Called by drops, auto-merges and new balls. It restarts the idle countdown and, if the hand
    /// is showing, stops its tween and hides it.
    /// </summary>
    public void UpdateHand_MaxTime()
    {
        tips_WaitTime = MaxTipsTime;
        if (MoveHand.activeSelf)
        {
            iTween.Stop(MoveHand);
            MoveHand.SetActive(false);
        }
    }

    /// <summary>
    /// A repeat call restarts both timers rather than adding to them.
    /// </summary>
    public void OpenAutoSynthesis()
    {
        isAutoSynthesis = true;
        AutoSynthesisTime = AutoSynthesisMaxTime;
        AutoBuildTime = AutoBuildMaxTime;
    }

    /// <summary>
    /// Merges the first equal-level pair below MaxLevel in box order, keeping the lower-index box
    /// as the target. Only one merge happens per call, and it is skipped while all UI is hidden or
    /// a merge animates.
    /// </summary>
    void AutoSynthesis()
    {
        if (UIMgr.ins.IsHideAllUI() || isLock_Hecheng)
        {
            return;
        }

        UpdateHand_MaxTime();
        for (int i = 0; i < AllBoxList.Count - 1; i++)
        {
			if (AllBoxList[i].childCount > 0)
            {
                int _level = AllBoxList[i].GetChild(0).GetComponent<BasicItem>().level;
                if (_level > 0 && _level < SyGameBasicData.MaxLevel)
                {
                    for (int j = i + 1; j < AllBoxList.Count; j++)
                    {
                        if (AllBoxList[j].childCount > 0)
                        {
                            int _level2 = AllBoxList[j].GetChild(0).GetComponent<BasicItem>().level;
                            if (_level == _level2)
                            {
                                // The ball in the later box is destroyed; the earlier box's ball
                                // stays and is re-initialised by the animation event.
                                Destroy(AllBoxList[j].GetChild(0).gameObject);
                                int startBoxID = i;
                                int levelUpID = _level2 + 1;

                                // A new highest level raises the floor. miniLv is HighestLevel
                                // minus 9, so reaching level 12 lifts every ball below level 3 up
                                // to 3. Below level 11 the floor stays at 1 and nothing changes.
                                if (levelUpID > SyGameBasicData.HighestLevel)
                                {
                                    SyGameBasicData.HighestLevel = levelUpID;
                                    int miniLv = SyGameBasicData.HighestLevel - 9;
                                    miniLv = miniLv > 0 ? miniLv : 1;
                                    if(miniLv > 1)
                                    {
                                        UpdateSynthesisMap_miniLevel_Item(miniLv);
                                    }
                                }

                                isLock_Hecheng = true;
                                SoundMgr.ins.PlaySound("fit");
                                // The kept ball plays its Hide trigger. mySynthesisAni is moved
                                // there and switched off and on so that it starts fresh even if it
                                // was still showing.
                                AllBoxList[startBoxID].GetChild(0).GetComponent<Animator>().SetTrigger("Hide");
                                mySynthesisAni.transform.position = AllBoxList[startBoxID].position;
                                mySynthesisAni.gameObject.SetActive(false);
                                mySynthesisAni.gameObject.SetActive(true);
                                mySynthesisAni.PlayAni(startBoxID, _level2);
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    void UnLock_HechengEvent(params object[] args)
    {
        isLock_Hecheng = false;
    }

    /// <summary>
    /// Snaps the dropped ball to the nearest box, measuring distance in x and y only. An empty or
    /// non-matching target sends the ball back to its old box. An equal-level match below MaxLevel,
    /// with no merge running, destroys the dragged ball and animates the target. Ties go to the
    /// later box because the test is &lt;=.
    /// </summary>
    public void onItemEndDrag(ItemBall dragItem)
    {
        // The starting value is far above any distance, so endBoxID is set whenever the list is
        // not empty.
        float minDis = 10000000000;
        Vector3 dragPos = dragItem.transform.position;
        dragPos.z = 0;
        int endBoxID = -1;

        UpdateHand_MaxTime();
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            Vector3 pos = AllBoxList[i].position;
            pos.z = 0;
            float dis = Vector3.Distance(pos, dragPos);
            if (dis <= minDis)
            {
                minDis = dis;
                endBoxID = i;
            }
        }

        if (endBoxID >= 0)
        {
            if (AllBoxList[endBoxID].childCount == 0)
            {
                dragItem.transform.SetParent(AllBoxList[dragItem.boxID]);
                dragItem.regressionOldBox();
            }
            else
            {
                int end_level = AllBoxList[endBoxID].GetChild(0).GetComponent<BasicItem>().level;
				if (isLock_Hecheng == false && end_level > 0 && end_level == dragItem.level
				    && dragItem.level < SyGameBasicData.MaxLevel
                    && end_level < SyGameBasicData.MaxLevel)
                {
                    isLock_Hecheng = true;

                    // At guide step 3 a merge moves the guide to 4, closes the new-player mask and
                    // logs the event.
                    if (SyGameBasicData.PlayerGuide == 3)
                    {
                        SyGameBasicData.PlayerGuide++;

                        NewplayerMaskMgr._Ins.closeMask();
                        AsMgr.ins.statisticalYMEvents("xinshou_hecheng_1st", "1");
                    }

                    Destroy(dragItem.gameObject);
                    int levelUpID = end_level + 1;

                    // A new record is logged and, above level 6, opens the level-up window. Only
                    // merges that set no record count down the two merge counters.
                    if (levelUpID > SyGameBasicData.HighestLevel)
                    {
                        SyGameBasicData.HighestLevel = levelUpID;
                        AsMgr.ins.statisticalYMEvents("herolevel", levelUpID.ToString());

                        if(SyGameBasicData.HighestLevel > 6)
                        {
                            UIMgr.ins.ShowUI(GameUIType.levelUp);
                        }
                        int miniLv = SyGameBasicData.HighestLevel - 9;
                        miniLv = miniLv > 0 ? miniLv : 1;
                        if (miniLv > 1)
                        {
                            UpdateSynthesisMap_miniLevel_Item(miniLv);
                        }
                    }
                    else
                    {
                        // Both counters drop on each such merge. Example: with HeChengNum at 0,
                        // the next one makes it -1, which shows the red-packet window and refills
                        // the counter through SetMaxHeCheng. Otherwise, once HeChengNumtoVideo is
                        // below zero, an ad is offered only while Max_Hecheng_fullvideo is above
                        // zero, and that counter is refilled either way.
                        SyGameGetCostData.HeChengNum--;
                        SyGameGetCostData.HeChengNumtoVideo--;
                        if (SyGameGetCostData.HeChengNum < 0)
                        {
                            //弹出红包窗口
                            UIMgr.ins.ShowUI(GameUIType.GetCost, SyGameBasicData.GetAddCoin(adType.Video), CostType.heCheng);
                            AsMgr.ins.statisticalYMEvents("suijihongbao_chuxian", "1");
                            SyGameGetCostData.SetMaxHeCheng();
                        }
                        else if (SyGameGetCostData.HeChengNumtoVideo < 0)
                        {
                            if (SyGameGetCostData.Max_Hecheng_fullvideo > 0)
                            {
                                SyGameGetCostData.SetMaxHeChengtoVideo();
                                // After the ad, the reward window gets levelUpID + 1, two above
                                // the merged level, together with the box index.
                                // Max_Hecheng_fullvideo drops only inside this callback.
                                AsMgr.ins.showWindowAD("合成等级加一", () =>
                                {
                                    UIMgr.ins.ShowUI(GameUIType.commonReward, commonRewardType.SyntherisLevelUp,
                                       levelUpID + 1, endBoxID);
                                    SyGameGetCostData.Max_Hecheng_fullvideo--;
                                });
                            }
                            else
                            {
                                SyGameGetCostData.SetMaxHeChengtoVideo();
                            }
                        }
                    }

                    SoundMgr.ins.PlaySound("fit");
                    AllBoxList[endBoxID].GetChild(0).GetComponent<Animator>().SetTrigger("Hide");
                    mySynthesisAni.transform.position = AllBoxList[endBoxID].position;
                    mySynthesisAni.gameObject.SetActive(false);
                    mySynthesisAni.gameObject.SetActive(true);

                    mySynthesisAni.PlayAni(endBoxID, end_level);
                }
                else
                {
                    dragItem.transform.SetParent(AllBoxList[dragItem.boxID]);
                    dragItem.regressionOldBox();
                }
            }
        }
        // Saved one second later on every drop, whether or not it merged.
        Invoke("SaveSynthesisBoxID", 1);
    }

    /// <summary>
    /// Lifts every ball with a positive level below minLevel to minLevel in place; empty boxes and
    /// non-positive levels are left alone.
    /// </summary>
    void UpdateSynthesisMap_miniLevel_Item(int minLevel)
    {
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            if(AllBoxList[i].childCount > 0)
            {
                int _level = AllBoxList[i].GetChild(0).GetComponent<BasicItem>().level;
                if (_level > 0 && minLevel > _level)
                {
                   AllBoxList[i].GetChild(0).GetComponent<ItemBall>().InitForSynthesis(i, minLevel);
                }
            }
        }
    }

    /// <summary>
    /// args are the box index, the level, and an ad flag where 1 means true. Each call counts one
    /// merge mission and one ball of that level, and saves the board.
    /// </summary>
    void SynthesisAniEvenet(params object[] args)
    {
        // Each arg is parsed through ToString, so ints and numeric strings both work.
        int startBoxID = int.Parse(args[0].ToString());
        int levelUpID = int.Parse(args[1].ToString());
        int isAD = int.Parse(args[2].ToString());

        //播放合成动画
        PlaySynthesisLight(startBoxID);

        SyGameMissonData.AddMissonNum("合成球");
        SyGameBallData.AddBall(levelUpID);
        // The ball left in the start box is re-initialised at the level from args[1], then
        // registered with BallMgr under its UUID at the box position.
        AllBoxList[startBoxID].GetChild(0).GetComponent<ItemBall>().InitForSynthesis(startBoxID, levelUpID, isAD == 1);
        BallMgr.ins.AddBall(levelUpID, AllBoxList[startBoxID].GetChild(0).GetComponent<ItemBall>().UUID, AllBoxList[startBoxID].position);
        Invoke("SaveSynthesisBoxID", 0.05f);
    }

    /// <summary>
    /// Rebuilds items from SynthesisBox, where index i maps to AllBoxList[i]. Positive entries
    /// become balls, negative ones become cash items with the sign removed, and zero leaves the box
    /// empty. The saved list must not be longer than AllBoxList.
    /// </summary>
    void initMgr()
    {
        for (int i = 0; i < SyGameBasicData.SynthesisBox.Count; i++)
        {
            int level = SyGameBasicData.SynthesisBox[i];
            if(level > 0)
            {
                GameObject go = Object.Instantiate(Resources.Load("Prefab/ItemPrefab/Item"), Vector3.zero, Quaternion.identity) as GameObject;
                go.transform.SetParent(AllBoxList[i]);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.GetComponent<ItemBall>().Init(i, level);
            }
            else if(level < 0)
            {
                GameObject go = Object.Instantiate(Resources.Load("Prefab/ItemPrefab/ChessPieceCashItem"), Vector3.zero, Quaternion.identity) as GameObject;
                go.transform.SetParent(AllBoxList[i]);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                level = -level;
                go.GetComponent<ChessPieceCashItem>().Init(i, level);
            }
        }
    }

    /// <summary>
    /// Linear scan of each box's first child that stops at the first UUID match; uid must not be
    /// null.
    /// </summary>
    public bool CheckUUID(string uid)
    {
        bool isFind = false;
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            if(AllBoxList[i].childCount != 0)
            {
                string _uid = AllBoxList[i].GetChild(0).GetComponent<BasicItem>().UUID;
                if(uid.Equals(_uid))
                {
                    isFind = true;
                    break;
                }
            }
        }
        return isFind;
    }

    /// <summary>
    /// Places a ball of the given level in the first empty box in index order, and returns false
    /// when the board is full. Each placement counts BuyNum down; below zero, a reward window is
    /// offered with level + 1 for that box and the counter is refilled. The save is scheduled
    /// whether or not a box was found.
    /// </summary>
    public bool addNewBall(int level)
    {
        bool result = false;

        UpdateHand_MaxTime();
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            if(AllBoxList[i].childCount == 0)
            {
                GameObject go = Object.Instantiate(Resources.Load("Prefab/ItemPrefab/Item"), Vector3.zero, Quaternion.identity) as GameObject;
                go.transform.SetParent(AllBoxList[i]);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                SyGameGetCostData.BuyNum--;
                if (SyGameGetCostData.BuyNum < 0)
                {
                    UIMgr.ins.ShowUI(GameUIType.commonReward, commonRewardType.BuildLevelUp,
                        level + 1, i);
                    SyGameGetCostData.SetMaxBuyNum();
                }

                PlayBuildLight(i);
                go.GetComponent<ItemBall>().InitForSynthesis(i, level);
                result = true;
                break;
            }
        }
        Invoke("SaveSynthesisBoxID", 0.05f);
        return result;
    }

    /// <summary>
    /// Writes one entry per box: 0 when empty, otherwise the first child's BasicItem level. Callers
    /// run it through a delayed Invoke because Destroy removes objects only at the end of the
    /// frame, and an earlier save would still count destroyed items.
    /// </summary>
    void SaveSynthesisBoxID()
    {
        List<int> temp = new List<int>();
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            if (AllBoxList[i].childCount == 0)
            {
                temp.Add(0);
            }
            else
            {
                int _level = AllBoxList[i].GetChild(0).GetComponent<BasicItem>().level;
                temp.Add(_level);
            }
        }
        SyGameBasicData.SynthesisBox = temp;
    }

    /// <summary>
    /// Spawns a cash item only once HighestLevel reaches 3, and only while the saved layout holds
    /// fewer than MaxQiPanCashBox negative entries. With two or more -1 entries, true is passed to
    /// OpenQiPanType. A result of 0 spawns nothing; any other value initialises the new item in the
    /// first empty box. The early returns skip the save.
    /// </summary>
    public bool addNewItem()
    {
        bool result = false;

        int boxCount = 0;
        int belowFiveCount = 0;
        if (SyGameBasicData.HighestLevel < 3)
        {
            return false;
        }
        else
        {
            for (int i = 0; i < SyGameBasicData.SynthesisBox.Count; i++)
            {
                int level = SyGameBasicData.SynthesisBox[i];
                if (level < 0)
                {
                    boxCount++;
                    if(level == -1)
                    {
                        belowFiveCount++;
                    }
                }
            }
            if (boxCount >= SyGameBasicData.MaxQiPanCashBox)
            {
                return result;
            }

            int levelRare;
            if (belowFiveCount < 2)
            {
                levelRare = 0;
            }
            else
            {
                levelRare = 1;
            }

            int ran = SyGameGetCostData.OpenQiPanType(levelRare != 0);
            if (ran == 0)
            {
                return result;
            }
            for (int i = 0; i < AllBoxList.Count; i++)
            {
                if (AllBoxList[i].childCount == 0)
                {
                    GameObject go = Object.Instantiate(Resources.Load("Prefab/ItemPrefab/ChessPieceCashItem"), Vector3.zero, Quaternion.identity) as GameObject;
                    go.transform.SetParent(AllBoxList[i]);
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.GetComponent<ChessPieceCashItem>().Init(i, ran);
                    result = true;
                    break;
                }
            }
        }

        Invoke("SaveSynthesisBoxID", 0.05f);
        return result;
    }

    /// <summary>
    /// Removes the box's item if there is one; the save is scheduled either way.
    /// </summary>
    public void DelItem(int boxID)
    {
        if (AllBoxList[boxID].childCount > 0)
        {
            Destroy(AllBoxList[boxID].GetChild(0).gameObject);
        }

        Invoke("SaveSynthesisBoxID", 0.05f);
    }

    /// <summary>
    /// args[0] is the box index passed to every item's Hide.
    /// </summary>
    public void HideAllBall(params object[] args)
    {
 		int startBoxID = int.Parse(args[0].ToString());
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            if(AllBoxList[i].childCount > 0)
            {
                AllBoxList[i].GetChild(0).GetComponent<BasicItem>().Hide(startBoxID);
            }
        }
    }

    public void ShowAllBall(params object[] args)
    {
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            if (AllBoxList[i].childCount > 0)
            {
                AllBoxList[i].GetChild(0).GetComponent<BasicItem>().Show();
            }
        }
    }

    /// <summary>
    /// The build sound plays even without the DragonBones component; when the component exists, its
    /// animation is moved to the box and played once.
    /// </summary>
    public void PlayBuildLight(int boxID)
    {
        SoundMgr.ins.PlaySound("build");
        if (BuildLight_DragonBones != null)
        {
            BuildLight_DragonBones.transform.position = AllBoxList[boxID].position;
            if(!BuildLight_DragonBones.gameObject.activeSelf)
                BuildLight_DragonBones.gameObject.SetActive(true);
            BuildLight_DragonBones.animation.Play("newAnimation", 1);
        }
    }

    /// <summary>
    /// Moves the light to the box, evaluates the Animator with a zero time step, then switches the
    /// object off and on to replay it there.
    /// </summary>
    public void PlaySynthesisLight(int boxID)
    {
        if (SynthesisLight != null)
        {
            SynthesisLight.transform.position = AllBoxList[boxID].position;
            SynthesisLight.Update(0);
            SynthesisLight.gameObject.SetActive(false);
            SynthesisLight.gameObject.SetActive(true);
        }
    }
}
