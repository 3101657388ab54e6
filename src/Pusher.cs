using UnityEngine;

public class Pusher : MonoBehaviour {
	public int force;
	public string PushAxis;
	private Vector3 forceVector;
    
	// Use this for initialization
	void Start () 
	{
		forceVector = Vector3.zero;

		// The axis is case-insensitive. Any other value leaves the force at zero, so the pad only
		// resets rotation.
		if (PushAxis.ToLower () == "x") 
		{
			forceVector = new Vector3 (force, 0, 0);	
		} else if (PushAxis.ToLower () == "y") 
		{
			forceVector = new Vector3 (0, force, 0);	
		} else if (PushAxis.ToLower () == "z") 
		{
			forceVector = new Vector3 (0, 0, force);	
		}
	}

	// Update is called once per frame
	void Update () 
	{
	
	}



	void OnTriggerEnter(Collider other)
	{
		// Every entering collider must belong to a Rigidbody. Its rotation is zeroed before the
		// push so each entry starts the same way.
		other.transform.eulerAngles = Vector3.zero;
		other.attachedRigidbody.AddForce(forceVector);
	}
}
