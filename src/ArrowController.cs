/*
 * Turns this object one degree per frame about its z axis. While the touch pad is in use and the
 * object's scale is not zero, the pad's horizontal direction sets the turn; otherwise the A and D
 * keys do.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{

    public SimpleTouchPad touchPad;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (touchPad.isUsingTouchPad && transform.localScale != Vector3.zero)
        {

            if (touchPad.GetDirection().x > 0)
            {
                transform.Rotate(0.0f, 0.0f, -1.0f);
            }
            else if (touchPad.GetDirection().x < 0)
            {
                transform.Rotate(0.0f, 0.0f, 1.0f);
            }
        }
        else
        {
            if (Input.GetKey("a"))
            {
                transform.Rotate(0.0f, 0.0f, 1.0f);
            }
            if (Input.GetKey("d"))
            {
                transform.Rotate(0.0f, 0.0f, -1.0f);
            }
        }
    }
}
