using UnityEngine;
using UnityEngine.UI;

public class CashOutToggleItem : MonoBehaviour {

    public Toggle Item;
    public Text lbCash;

    public float cashOutAmount = 0;
    public GameObject lockTips;

    // Use this for initialization
    void Start () {
        // The label is set once, so later changes to cashOutAmount don't refresh it.
        lbCash.text = cashOutAmount + "元";

    }
	
	// Update is called once per frame
	void Update () {

        // The lock tip follows the toggle's interactable state every frame.
        lockTips.SetActive(!Item.interactable);
	}

    public void Change()
    {
        Debug.Log("changeName_" + name);
    }
}
