using UnityEngine;

public class XuanZhuangItem : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Rotates 5 degrees clockwise per frame, so the spin speed depends on the frame rate.
        this.transform.Rotate(0, 0, -5);
    }
}
