/*
 * Moves the object along one axis named by direction and jumps it back to min when it reaches max,
 * so it loops one way like a conveyor.
 */
using System;
using UnityEngine;

public class SliderCareusel : MonoBehaviour
{

    public float speed;
    public float min;
    public float max;
    public string direction;
    public float delayTimeMS;
    private DateTime startDate;
    // Use this for initialization
    void Start()
    {
        startDate = DateTime.Now;
        // Starting push for the x mode, which moves only through physics.
        GetComponent<Rigidbody>().AddForce(new Vector3(300, 0, 0));
    }

    // Update is called once per frame
    void Update()
    {

        if (direction.ToLower() == "z")
        {
            // Moves along the local down axis at speed units per second, while the check below
            // watches world z.
            transform.Translate(Vector2.down * speed * Time.deltaTime);

            if (transform.position.z >= max)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, min);
            }
        }

        if (direction.ToLower() == "x")
        {
            // On x the motion comes only from the rigidbody force.
            if (transform.position.x >= max)
            {
                transform.position = new Vector3(min, transform.position.y, transform.position.z);
                // Both velocities are cleared before the same push is applied again, so every pass
                // starts from rest at the same speed.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                GetComponent<Rigidbody>().AddForce(new Vector3(300, 0, 0));
            }

        }

        if (direction.ToLower() == "y")
        {
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
            if (transform.position.y >= max)
            {
                transform.position = new Vector3(transform.position.x, min, transform.position.z);
            }
        }
    }
}
