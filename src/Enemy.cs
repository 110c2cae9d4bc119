/*
 * Runs one breakable block: Init gives it a random Score scaled by the player's highest level.
 * Each ball hit lowers Score and adds score and coin rewards. Update redraws the number every
 * frame, and once Score falls below 1 it plays the break animation, tells its EnemyBox so a new
 * block can be built, and destroys itself after 1 s.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    private float WaitTime = 0.5f;
    private float MaxWaitTime = 0.2f; 
    private bool isMouseDown;
    public int Score;
    public Text lbNumber;
    public Image BG;
    public Animator myAni;
    public UnityArmatureComponent dragonBones;
    public UnityArmatureComponent GoldDragonBones;
    public UnityArmatureComponent startDragonBones;
    private bool IsPlayDragonBonesAni;
    public UnityEngine.Transform newsParent;

    private bool isAlive = true;
    private int boxID = -111;
    // Start is called before the first frame update
    void Start()
    {
        if (dragonBones != null)
        {
            dragonBones.gameObject.SetActive(false);
        }

        if (GoldDragonBones != null)
        {
            GoldDragonBones.gameObject.SetActive(false);
        }

        if (startDragonBones != null)
        {
            startDragonBones.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        IsPlayDragonBonesAni = false;
    }

    public void Init()
    {
        // The multiplier is an integer from 5 to 10, e.g. HighestLevel 3 gives a Score from 15 to
        // 30.
        Score = SyGameBasicData.HighestLevel * Random.Range(5, 11);
        BG.transform.localScale = Vector3.zero;
        iTween.ScaleTo(BG.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.1f, "easetype", iTween.EaseType.easeOutCubic));
        isAlive = true;
    }

    public void delNum(int level , int num, int reward)
    {
        myAni.SetTrigger("hit");
        GetComponent<Animator>().SetTrigger("hit");
        // Score is clamped at 0 and the reward is granted either way. Example: Score 7, num 3
        // leaves 4; Score 2, num 3 leaves 0.
        if (Score > num)
        {
            Score -= num;
            addReward(level, reward);
        }
        else
        {
            Score = 0;
            addReward(level, reward);
        }

        if (GoldDragonBones != null)
        {
            SoundMgr.ins.PlaySound("hit");
            GoldDragonBones.gameObject.SetActive(false);
            // Turning the object off and on restarts the hit animation before it is played once.
            GoldDragonBones.gameObject.SetActive(true);
            GoldDragonBones.animation.Play("newAnimation", 1);
        }
    }

    private void addReward(int level ,int reward)
    {
        // Coins are rolled again here, 1 to 5, apart from the reward that goes to NowScore.
        int coin = Random.Range(1, 6);
        SyGameBasicData.NowScore += reward;
        SyGameBasicData.AddBallReward(level, coin);
    }

    // Update is called once per frame
    void Update()
    {
        lbNumber.text = Score + "";
        // The start animation plays once per enable, because OnEnable clears IsPlayDragonBonesAni.
        if(startDragonBones!=null && !IsPlayDragonBonesAni)
        {
            IsPlayDragonBonesAni = true;
            startDragonBones.gameObject.SetActive(true);
            startDragonBones.animation.Play("newAnimation", 1);
        }

        if (Score < 1)
        {
            // isAlive makes the break sequence run only once per Init.
            if (!isAlive)
                return;

            isAlive = false;
            if (dragonBones != null)
            {
                dragonBones.gameObject.SetActive(true);
                dragonBones.animation.Play("newAnimation", 1);
                if (GoldDragonBones != null)
                    GoldDragonBones.gameObject.SetActive(false);
                // The parent EnemyBox is told to restart only when a break animation is assigned.
                transform.parent.GetComponent<EnemyBox>().StartIdle();
            }

            lbNumber.gameObject.SetActive(false);
            BG.gameObject.SetActive(false);
            // A trigger collider lets balls fall through the broken block during its final second.
            transform.GetComponent<Collider2D>().isTrigger = true;
            Invoke("destroyMySelf", 1);
        }
    }

    private void destroyMySelf()
    {
        // Adds to the mission counter keyed by this string before the block is removed.
        SyGameMissonData.AddMissonNum("消除方块");
        Destroy(gameObject);
    }
}
