/*
 * Same back-and-forth motion along x between min and max, but it starts moving left; dirLeft is
 * true while heading toward min.
 */
using UnityEngine;

public class SliderController2 : MonoBehaviour
{

    public float speed;
    public float min;
    public float max;

    bool dirLeft = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (dirLeft)
        {
            transform.Translate(-Vector2.right * speed * Time.deltaTime);
        }
        else
        {
            transform.Translate(Vector2.right * speed * Time.deltaTime);
        }

        // At max it turns left and at min it turns right; the step can pass a bound by one frame
        // before it turns.
        if (transform.position.x >= max)
        {
            dirLeft = true;
        }

        if (transform.position.x <= min)
        {
            dirLeft = false;
        }
    }
}
