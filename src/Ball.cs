/*
 * Runs one ball from spawn to removal: it may fly along a random Bezier arc to the start point,
 * then falls under physics and scores on whatever it hits. Init puts the ball in flight mode, with
 * a trigger collider, no gravity and the trail on. hideTrailRenderer switches it to solid physics
 * and sets isInit; it is called either after the flight tween or straight away by BallMgr. Each
 * enemy hit lowers that enemy's Score through Enemy.delNum and adds a random reward to AllReward.
 * Entering a tagged zone grants coins or HP and ends the ball through DestroyMySelf, which reports
 * the reward total and asks BallMgr to recheck the empty-ball tip.
 */
using DragonBones;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ball : MonoBehaviour
{   
    /// <summary>
    /// level picks the sprite under Texture/ and is passed on with each hit; num is the amount
    /// taken off an enemy's Score per hit. Init sets both to the same value.
    /// </summary>
    public int level = 1;
    public int num = 1;
    public Image imgItem;
    public float idleTime = 3f;
    private float idleMaxTime = 1f;
    /// <summary>
    /// Seconds of unbroken contact with an enemy before OnCollisionStay2D starts adding random
    /// pushes; timer holds that contact time.
    /// </summary>
    private float WaitTime = 0.5f;
    private float timer;

    public BallState state = BallState.Ready;
    private string uuid;
    public string UUID
    {
        get
        {
            return uuid;
        }
    }

    /// <summary>
    /// False while the ball is still in its launch flight; set by hideTrailRenderer, and needed
    /// before a Finish collision may stop the ball.
    /// </summary>
    private bool isInit;
    private int AllReward;

    // Start is called before the first frame update
    void Awake()
    {
        BuildUI();
    }

    void Start()
    {
        
    }

    private void BuildUI()
    {
        // Awake runs before BallMgr calls Init on a new instance, so imgItem is ready when Init
        // sets its sprite and trail.
        imgItem = transform.Find("ImgItem").GetComponent<Image>();
    }


    public void Init(int _level,string uid)
    {
        level = _level;
        num = _level;
        uuid = uid;
        isInit = false;

        // The path is the level number, e.g. level 3 loads Texture/3 as a Sprite.
        imgItem.sprite = Resources.Load("Texture/" + level, typeof(Sprite)) as Sprite;
        state = BallState.Battle;
        imgItem.transform.GetComponent<TrailRenderer>().enabled = true;
        // A trigger collider with zero gravity lets the ball pass through everything while iTween
        // moves it; hideTrailRenderer reverses both.
        GetComponent<Collider2D>().isTrigger = true;
        GetComponent<Rigidbody2D>().gravityScale = 0f;
    }

    public void flyToStartPoint(Vector3 spos,Vector3 epos)
    {
        transform.position = spos;
        
        // Quadratic curve whose control point is the start-end midpoint, moved by a random x in
        // [-3, 3] and 3 units down, so each launch bends differently.
        List<Vector3> anchorpoints = new List<Vector3>()
        {
            spos,
            new Vector3((spos.x+epos.x)/2 , (spos.y+epos.y)/2 , 0) + new Vector3(Random.Range(-3f, 3f) , -3 , 0),
            epos
        };
        //这里的anchorpoints的个数等于阶数；60是用来绘制曲线的点个数，这个值越大曲线越平滑
        List<Vector3> bezierPath = BezierPath.CreateBezierPoints(anchorpoints, 60);

        transform.localScale = Vector3.one * 2.1f;
        float duration = 0.8f;
        iTween.MoveTo(gameObject,iTween.Hash("path" ,bezierPath.ToArray(),"time", duration, "easetype", iTween.EaseType.easeOutCubic));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", duration, "easetype", iTween.EaseType.easeOutCubic));
        // Fires 0.01 s after both 0.8 s tweens end, so physics comes on only once the ball has
        // arrived.
        Invoke("hideTrailRenderer", duration + 0.01f);
    }

    public void hideTrailRenderer()
    {
        isInit = true;
        GetComponent<Collider2D>().isTrigger = false;
        GetComponent<Rigidbody2D>().gravityScale = 1f;
        imgItem.transform.GetComponent<TrailRenderer>().enabled = false;

        // Guide step 4 shows the mask once, because PlayerGuide is raised past 4 here.
        if(SyGameBasicData.PlayerGuide == 4)
        {
            SyGameBasicData.PlayerGuide++;
            StartCoroutine(ShowNewPlayMask());
        }
    }

    IEnumerator ShowNewPlayMask()
    {
        yield return new WaitForSeconds(0.3f);
        Debug.Log("@@@___ShowNewPlayMask_");
        NewplayerMaskMgr._Ins.showCircleMask(3, false, false, 0.3f);
        yield return new WaitForSeconds(2.5f);
        NewplayerMaskMgr._Ins.closeMask();
    }






    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "RewardScore")
        {
            if (!UIMgr.ins.IsHideAllUI())
            {
                object[] parmas = new object[2];
                // While red boxes remain, the smaller interstitial-based reward is shown;
                // otherwise the bigger video one. Example: RedBoxNum 1 takes the small branch and
                // drops to 0; the next hit takes the big branch, drops to -1, and SetMaxRedBoxNum
                // resets the count.
                if(SyGameGetCostData.RedBoxNum>0)
                {
                    parmas[0] = SyGameBasicData.GetAddCoin(adType.Interstitial);
                    parmas[1] = CostType.rewardZone_Min;
                }
                else
                {
                    parmas[0] = SyGameBasicData.GetAddCoin(adType.Video);
                    parmas[1] = CostType.rewardZone_Big;
                }
                UIMgr.ins.ShowUI(GameUIType.GetCost, parmas);
                SyGameGetCostData.RedBoxNum--;

                if(SyGameGetCostData.RedBoxNum<0)
                {
                    SyGameGetCostData.SetMaxRedBoxNum();
                }

                collision.GetComponent<RedBox>().ShowEffect();
            }

            // The ball is stopped and destroyed in a RewardScore zone even when the UI is hidden
            // and no reward is shown.
            GetComponent<Rigidbody2D>().velocity *= 0;
            DestroyMySelf();
        }
        else if(collision.gameObject.tag == "MiniGold")
        {
            SyGameBasicData.PlayerHP += SyGameBasicData.GetAddHP(CostType.miniGoldZone);


            collision.GetComponent<RedBox>().ShowEffect();
            GetComponent<Rigidbody2D>().velocity *= 0;
            DestroyMySelf();
        }
        else if (collision.gameObject.tag == "MiddleGold")
        {
            SyGameBasicData.PlayerHP += SyGameBasicData.GetAddHP(CostType.middleGoldZone);


            collision.GetComponent<RedBox>().ShowEffect();
            GetComponent<Rigidbody2D>().velocity *= 0;
            DestroyMySelf();
        }
        else if (collision.gameObject.tag == "BigGold")
        {
            SyGameBasicData.PlayerHP += SyGameBasicData.GetAddHP(CostType.bigGoldZone);


            collision.GetComponent<RedBox>().ShowEffect();
            GetComponent<Rigidbody2D>().velocity *= 0;
            DestroyMySelf();
        }
        else if (collision.gameObject.tag == "Null")
        {
            DestroyMySelf();
        }
        
        // This is a separate if, not an else-if. A Zone contact only moves the ball under
        // BallMgr's ball parent and turns its trail back on.
        if (collision.gameObject.tag == "Zone")
        {
            transform.SetParent(BallMgr.ins.BallMgr_Parent);
            imgItem.transform.GetComponent<TrailRenderer>().enabled = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Zone")
        {
            transform.SetParent(BallMgr.ins.BallMgr_Parent);
            imgItem.transform.GetComponent<TrailRenderer>().enabled = true;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(state == BallState.Battle)
        {
            GetComponent<Rigidbody2D>().gravityScale = 1f;
            if (collision.gameObject.tag == "Enemy")
            {
                // Integer Random.Range excludes the upper bound, so each hit adds 1 to 5 to
                // AllReward and passes the same value to the enemy.
                int reward = Random.Range(1, 6);
                AllReward += reward;
                collision.transform.GetComponent<Enemy>().delNum(level ,num, reward);
            }

            if (collision.gameObject.tag == "Finish" && isInit)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                imgItem.transform.GetComponent<TrailRenderer>().enabled = false;
            }
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Enemy")
        {
            // In physics callbacks Time.deltaTime gives the fixed step, so timer measures contact
            // time. Once it passes WaitTime, every further step pushes the ball with force 0.5 in
            // one of four random directions (0 to 3), which can shake it off an enemy it rests on.
            timer += Time.deltaTime;
            float force = 0.5f;
            if (timer > WaitTime)
            {
                switch (Random.Range(0,4))
                {
                    case 0:
                        GetComponent<Rigidbody2D>().AddForce(transform.up * force);
                        break;
                    case 1:
                        GetComponent<Rigidbody2D>().AddForce(-transform.up * force);
                        break;
                    case 2:
                        GetComponent<Rigidbody2D>().AddForce(transform.right * force);
                        break;
                    case 3:
                        GetComponent<Rigidbody2D>().AddForce(-transform.right * force);
                        break;
                }
            }
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        // Any collision ending clears the contact timer, not only one with an enemy.
        timer = 0f;
    }

    private void DestroyMySelf()
    {
        // Saved ball data is updated and the reward total shown first. Destroy only takes effect
        // at the end of the frame, so the empty-ball check is put off 2 s to count children after
        // this ball is gone.
        SyGameBallData.DelBall(level);
        if(AllReward!=0)
        {
            CanvasNewsMgr.ins.showBallReward(level, AllReward);
            AllReward = 0;
        }
        BallMgr.ins.Invoke_switchNullBallTips();
        Destroy(gameObject);
    }
}
