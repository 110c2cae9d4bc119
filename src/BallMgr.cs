/*
 * Owns every ball on screen. At start it rebuilds the saved balls through AddBall, and later calls
 * add new ones that fly in from a given position. It keeps waitBall, a queue of live balls that is
 * cleaned and sorted by idleTime after each change. It shows a looping sound tip whenever the ball
 * parent has no children, but only once the player guide is past step 4.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallMgr : MonoBehaviour
{
    public static BallMgr ins;

    public Transform startPoint;
    public Transform AllBallParent;

    public GameObject NullBallTips;
    public Transform BallMgr_Parent
    {
        get { return AllBallParent; }
    }

    public List<Ball> waitBall = new List<Ball>();

    private void Awake()
    {
        ins = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        init();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void init()
    {
        List<int> ballList = SyGameBallData.BallList;
        for (int i = 0; i < ballList.Count; i++)
        {
            // Vector3.zero as the start position means "no flight": restored balls appear straight
            // at the start point.
            AddBall(ballList[i],"",Vector3.zero);
        }

        NullBallTips.SetActive(false);
        Invoke_switchNullBallTips();
    }

    public void AddBall(int level, string uid , Vector3 spos)
    {
        GameObject o = Instantiate(Resources.Load("Prefab/BallPrefab/Ball") , Vector3.zero, Quaternion.identity) as GameObject;
        o.transform.SetParent(AllBallParent);
        o.GetComponent<Ball>().Init(level, uid);


        Vector3 epos = startPoint.position;
        // Each ball lands within ±0.5 x of the start point so stacked balls don't overlap exactly.
        epos.x += Random.Range(-0.5f, 0.5f);

        if (spos == Vector3.zero)
        {
            o.transform.position = epos;
            // With no flight, hideTrailRenderer is called at once to enable physics and set
            // isInit, and the 2.1 launch scale is never applied.
            o.GetComponent<Ball>().hideTrailRenderer();
            o.transform.localScale = Vector3.one;
        }
        else
        {
            o.GetComponent<Ball>().flyToStartPoint(spos, epos);
        }

        waitBall.Add(o.GetComponent<Ball>());
        // The sort is delayed 0.05 s, and the tip is refreshed at once so it hides as soon as a
        // ball exists.
        Invoke("SwitchBallList", 0.05f);
        switchNullBallTips();
    }

    public void Invoke_switchNullBallTips()
    {
        // Cancelling first debounces the check: several destroys within 2 s lead to a single
        // check.
        CancelInvoke("switchNullBallTips");
        Invoke("switchNullBallTips", 2f);
    }
    private void switchNullBallTips()
    {
        if(SyGameBasicData.PlayerGuide > 4)
        {
            // The tip is shown only when AllBallParent has no children; the sound then repeats
            // every 5 s through its own Invoke until a later check finds balls and cancels it.
            bool isShow = AllBallParent.childCount <= 0;
            NullBallTips.SetActive(isShow);
            if(isShow)
            {
                playNullBallTipsSound();
            }
            else
            {
                CancelInvoke("playNullBallTipsSound");
            }
        }
        else
        {
            NullBallTips.SetActive(false);
        }
    }

    private void playNullBallTipsSound()
    {
        SoundMgr.ins.PlaySound("noBallTips");
        Invoke("playNullBallTipsSound", 5);
    }


    public void RecoveryBall(Ball oldBall)
    {
        waitBall.Add(oldBall);
        Invoke("SwitchBallList", 0.05f);
    }

    private void SwitchBallList()
    {
        // For a list of Ball, == null uses Unity's overload and is true for destroyed balls, so
        // they are dropped before sorting by idleTime, ascending.
        waitBall.RemoveAll(n => n == null);
        waitBall.Sort((x, y) => x.idleTime.CompareTo(y.idleTime));
    }

    public void ShootBall(string uid)
    {
        // Only the first ball with a matching UUID is removed; the list is then cleaned and sorted
        // at once, not after a delay.
        for (int i = 0; i < waitBall.Count; i++)
        {
            if (waitBall[i].UUID == uid)
            {
                waitBall.RemoveAt(i);
                break;
            }
        }
        SwitchBallList();
    }


    private void checkedUUID()
    {
        List<Transform> balls = new List<Transform>();
        // Children are copied to a list first, then any ball whose UUID SynthesisMgr.CheckUUID
        // rejects is destroyed.
        foreach (var item in AllBallParent)
        {
            balls.Add(item as Transform);
        }
        for (int i = 0; i < balls.Count; i++)
        {
            if (!SynthesisMgr.ins.CheckUUID(balls[i].GetComponent<Ball>().UUID))
            {
                Destroy(balls[i].gameObject);
            }
        }
    }
}
