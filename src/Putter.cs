using UnityEngine;

/// <summary>
/// Club that stays still until the fire button switches on its constant force, then removes itself
/// on first contact.
/// </summary>
public class Putter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    GetComponent<ConstantForce>().enabled = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
	    if(Input.GetButtonDown("Fire1"))
        {
            GetComponent<ConstantForce>().enabled = true;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // The club is removed on its first collision, so each instance strikes once.
        Destroy(gameObject);
    }
}
