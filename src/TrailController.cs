/*
 * Holds a price, display name and scale set in the editor; it has no behaviour.
 */
using UnityEngine;

public class TrailController : MonoBehaviour {

    public int price;
    public string Name;
    public Vector3 Scale;
}
