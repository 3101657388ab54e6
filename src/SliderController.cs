/*
 * Moves the object back and forth along x between min and max at speed units per second, turning
 * around at each bound.
 */
using UnityEngine;

public class SliderController : MonoBehaviour {

    public float speed;
    public float min;
    public float max;

    bool dirRight = true;
    
	// Use this for initialization
	void Start () {

    }

	// Update is called once per frame
	void Update ()
    {
        Debug.Log(transform.position.z);
        if (dirRight)
        {
            transform.Translate(Vector2.right * speed * Time.deltaTime);
        }
        else
        {
            transform.Translate(-Vector2.right * speed * Time.deltaTime);
        }

        // The bounds are checked after moving, so the object can pass a bound by one frame's step
        // before it turns.
        if (transform.position.x >= max)
        {
            dirRight = false;
        }

        if (transform.position.x <= min)
        {
            dirRight = true;
        }
    }
}
