using UnityEngine;

/// <summary>
/// Turns the club around its vertical axis while A or D is held.
/// </summary>
public class RotateClub : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // One degree per frame, so turning speed depends on frame rate; holding both keys cancels
        // out.
        if (Input.GetKey("a"))
        {
            transform.Rotate(0, 1, 0);
        }
        if (Input.GetKey("d"))
        {
            transform.Rotate(0, -1, 0);
        }
    }
}
