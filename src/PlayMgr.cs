using UnityEngine;
using UnityEngine.UI;

public class PlayMgr : MonoBehaviour {
	public Text lbAllScore;
	void Awake() {

	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed every frame so the score label tracks NowScore without events.
		lbAllScore.text = "" + SyGameBasicData.NowScore;
	}
}
