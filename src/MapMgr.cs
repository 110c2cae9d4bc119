/*
 * Builds a grid of 7 ranks by 4 lines of 128-unit boxes under this object, then keeps spawning
 * enemies into randomly chosen empty boxes until SyGameBasicData.MaxEneny is reached. Box IDs are
 * rank * maxLineNum + line. MapBoxIDs is kept as a permutation of those IDs: its first Count -
 * EnemyNum entries are the empty boxes and its tail holds the occupied ones. buildNewEnemy and
 * reBuildEnemy swap entries across that boundary, and both end by calling findEnemyBox, which
 * retries random picks by recursion.
 */
using System.Collections.Generic;
using UnityEngine;
public class MapMgr : MonoBehaviour {
	public static MapMgr ins;

	/// <summary>
	/// 怪物预制体
	/// </summary>
	private Transform[] enemys;

	private List<GameObject> EnemyList = new List<GameObject> ();

	/// <summary>
	/// The outer key is the rank (column along x) and the inner key is the line (row along y);
	/// deconstruction_BoxID reads it back with Id / maxLineNum and Id % maxLineNum.
	/// </summary>
	Dictionary<int,Dictionary<int,EnemyBox>> EnemyMap = new Dictionary<int, Dictionary<int, EnemyBox>>();
	public List<int> MapBoxIDs = new List<int>();

	//整个地图中单个猪怪盒子的宽，高度都是一样的。
	private float mapBoxSize = 128;

	private int maxLineNum = 4; //地图一行中的盒子的数量
	private int maxRankNum = 7; //地图一列的盒子的数量

	void Awake() {
		ins = this;
		enemys = LoadPrefab("Prefab/EnemyPrefab");

	}

	// Use this for initialization
	void Start () {
		buildMap();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

 
	public EnemyBox[] EnemyBoxList;


	void buildMap() {
		Dictionary<int,Dictionary<int,EnemyBox>> _tempEnemyMap = new Dictionary<int, Dictionary<int, EnemyBox>> ();
		for (int i = 0; i < maxRankNum; i++) {
			Dictionary<int,EnemyBox> _tempEnemyLine = new Dictionary<int, EnemyBox> ();
			for (int j = 0; j < maxLineNum; j++) {
				GameObject _tempBox = new GameObject ();
				_tempBox.AddComponent<RectTransform> ();
				_tempBox.GetComponent<RectTransform> ().sizeDelta = new Vector2 (mapBoxSize, mapBoxSize);
				_tempBox.AddComponent<EnemyBox> ();
				_tempBox.name = "MapBox" + (i + 1) + "_" + (j + 1);
				_tempBox.transform.SetParent (transform);
				// Rank steps right and line steps down by one box size: box 2_3 (i = 1, j = 2)
				// sits at (-325, -46).
				_tempBox.transform.localPosition = new Vector3 (-453 + mapBoxSize * i, 210 - mapBoxSize * j, 0);
				_tempBox.transform.localScale = Vector3.one;

			

				_tempEnemyLine.Add (j, _tempBox.GetComponent<EnemyBox>());
				// Each box's ID equals its index in MapBoxIDs at creation, so IDs run from 0 to 27
				// in rank-major order.
				_tempBox.GetComponent <EnemyBox> ().init(MapBoxIDs.Count);
				MapBoxIDs.Add(MapBoxIDs.Count);
			}
			_tempEnemyMap.Add (i, _tempEnemyLine);

		}
		EnemyMap = _tempEnemyMap;
		InitEnemy ();
	}

	public Transform[] LoadPrefab(string path) {
		Object[] objs = Resources.LoadAll(path);
		Transform[] list = new Transform[objs.Length];

		for (int i = 0; i < list.Length; i++)
			list[i] = (objs[i] as GameObject).transform;
		return list;
	}

	public Transform CreateEnemy()
	{
		int index = Random.Range(0, enemys.Length);
		Transform enemy = GameObject.Instantiate(enemys[index]);
		Enemy Eny = enemy.GetComponent<Enemy>();
		Eny.lbNumber.transform.rotation = Quaternion.identity;
		Eny.Init();
		return enemy;
	}

	void InitEnemy () {
		if (EnemyMap.Count == 0) {
			Debug.LogError ("地图未初始化！！！");
			return;
		} else if (EnemyMap [0].Count == 0) {
			Debug.LogError ("地图未初始化！！！");
			return;
		}

		FindBoxTime = 0;
		findEnemyBox ();
 	}
 

	public void reBuildEnemy(int id) {
		FindBoxTime = 0;
		// Swaps the freed ID with the first occupied slot (index Count - EnemyNum), so lowering
		// EnemyNum by one moves it back into the empty range.
		int _numIndex = MapBoxIDs.IndexOf(id);
		int indexA = MapBoxIDs.Count - EnemyNum;
		int indexB = MapBoxIDs [indexA];
		MapBoxIDs [indexA] = MapBoxIDs [_numIndex];
		MapBoxIDs [_numIndex] = indexB;
		EnemyNum--;
		findEnemyBox ();
	}

	//产生位置的数量
	public int EnemyNum = 0;
	//防止死循环的次数
	int FindBoxTime = 0;
	//找一个空白盒子尝试，
	void findEnemyBox()
	 {
		if (EnemyNum >= SyGameBasicData.MaxEneny)
			return;
		int emptyNum = MapBoxIDs.Count - EnemyNum;
		FindBoxTime++;
		// Caps the recursive retries at 256 picks (mapBoxSize * 2); the counter is reset whenever
		// an enemy is built or freed.
		if (FindBoxTime > mapBoxSize*2)
			return;
		int ran_index = Random.Range (0, emptyNum);
		int BoxId = MapBoxIDs [ran_index];
		// If the picked empty-range ID still shows an enemy, the search stops outright instead of
		// retrying.
		if (deconstruction_BoxID(BoxId)) {
			return;
		}
		// Only a box with no occupied neighbour is used, and the last ID (27) is never used.
		if (CheckBox(BoxId) == 0 && BoxId != (MapBoxIDs.Count - 1)) {
			//可以建怪
			buildNewEnemy( ran_index);
		} else {
			findEnemyBox ();
		}
	}


	/// <summary>
	/// 检查boxid的上下左右四个盒子，有几个存在并且已建怪
	/// </summary>
	/// <returns>已建怪的相邻盒子数量</returns>
	/// <param name="id">Identifier.</param>
	int CheckBox(int id)
	{
		int num = 0;
		if ( id + maxLineNum < MapBoxIDs.Count && deconstruction_BoxID(id + maxLineNum)) {
			num++;
		}
		if ( id - maxLineNum >= 0 && deconstruction_BoxID(id - maxLineNum)) {
			num++;
		}
		int Line = id % maxLineNum;
		if (Line - 1 >= 0 &&  deconstruction_BoxID(id - 1)) {
			num++;
		}

		if (Line + 1 < maxLineNum && deconstruction_BoxID(id + 1)) {
			num++;
		}
		return num;
	}


	/// <summary>
	/// 解构BoxID，判断此位置有没有建造怪物
	/// </summary>
	/// <returns><c>true</c>, 如果此位置已建怪</returns>
	/// <param name="Id">Identifier.</param>
	bool deconstruction_BoxID(int Id)
	{
		int BoxRank = Id / maxLineNum;
		int BoxLine = Id % maxLineNum;

		return EnemyMap [BoxRank] [BoxLine].isShow;
	}

	void buildNewEnemy(int AimBoxID )
	{
		int BoxId = MapBoxIDs [AimBoxID];
		int BoxRank = BoxId / maxLineNum;
		int BoxLine = BoxId % maxLineNum;
		EnemyMap [BoxRank] [BoxLine].CreateEnemy ();

		// Swaps the chosen entry with the last empty slot: with 28 IDs and EnemyNum 3, index 24 is
		// swapped, and EnemyNum 4 then leaves indices 24 to 27 occupied.
		int indexA = MapBoxIDs.Count - EnemyNum - 1;
		int indexB = MapBoxIDs [indexA];
		MapBoxIDs [indexA] = MapBoxIDs [AimBoxID];
		MapBoxIDs [AimBoxID] = indexB;
		EnemyNum++;
		FindBoxTime = 0;

		findEnemyBox ();
	}
}
