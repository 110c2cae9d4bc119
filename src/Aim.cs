using UnityEngine;

/// <summary>
/// Holds only a BallState, which starts as Ready.
/// </summary>
public class Aim : MonoBehaviour
{
    public BallState state = BallState.Ready;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        


    }
}
