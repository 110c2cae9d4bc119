using UnityEngine;

public class EnemyBox : MonoBehaviour
{
    private float idleTime = 10f;

    /// <summary>
    /// 是否正在展示敌对方块
    /// </summary>
    public bool isShow;
    /// <summary>
    /// 点位ID
    /// </summary>
    public int ID;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void init(int id)
    {
        ID = id;
    }

    public void CreateEnemy()
    {
        // A null result means no enemy was created, and isShow stays unchanged.
        Transform o = MapMgr.ins.CreateEnemy();

        if (o != null)
        {
            o.position = transform.position;
            o.SetParent(transform);
            o.localScale = Vector3.one;
            isShow = true;
        }
    }

    public void StartIdle()
    {
        isShow = false;
        // Frees this slot ID so MapMgr can rebuild an enemy there.
        MapMgr.ins.reBuildEnemy(ID);
    }
}
