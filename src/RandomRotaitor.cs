/*
 * Spins the object every frame about one local axis chosen by a text setting, at a rate scaled by
 * tumble.
 */
using UnityEngine;

public class RandomRotaitor : MonoBehaviour
{

    public float tumble;
    public string RotationAxis;
    private Vector3 rotation;
    // Use this for initialization
    void Start()
    {
        rotation = Vector3.zero;
        // Case is ignored, so "X" and "x" both match; any other text leaves rotation at zero and
        // the object does not turn.
        if (RotationAxis.ToLower() == "x")
        {
            rotation = new Vector3(15, 0, 0);
        }
        else if (RotationAxis.ToLower() == "y")
        {
            rotation = new Vector3(0, 15, 0);
        }
        else if (RotationAxis.ToLower() == "z")
        {
            rotation = new Vector3(0, 0, 15);
        }
    }

    // Update is called once per frame
    void Update()
    {
       
        transform.Rotate(rotation * tumble);
    }
}
