using UnityEngine;

/// <summary>
/// Sits on every head and face item. position is the item's offset from the ball's centre, price its
/// price in coins. In a hole the item is not parented to the ball, so this carries it along.
/// </summary>
public class AccessoryController : MonoBehaviour
{
    public Vector3 position;
    public int price;
    public Transform ballObj;

    // Update is called once per frame
    void Update()
    {
        // A copy made only to read its price wears no ball.
        if (ballObj == null) return;
        transform.position = ballObj.position + position;
    }
}
