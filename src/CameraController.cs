using UnityEngine;

public class CameraController : MonoBehaviour {
	public Transform ballObj;
	public SimpleTouchPad touchPad;
	private Rigidbody ballRigidBody;
	private Camera camera;

	// Use this for initialization
	void Start () {
		
		ballRigidBody = ballObj.GetComponent<Rigidbody> ();
		camera = GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		// The camera moves by its own Rigidbody matching the ball's velocity each frame, so it
		// needs a Rigidbody and trails the ball at a fixed offset.
		GetComponent<Rigidbody> ().velocity = ballRigidBody.velocity;
		if (Input.GetAxis ("Mouse ScrollWheel") > 0) {
			camera.fieldOfView--;
		}
		if (Input.GetAxis ("Mouse ScrollWheel") < 0) {
			camera.fieldOfView++;
		}

		if (touchPad.isUsingTouchPad) {
			// Subtracting Vector3.down adds one unit of height, so the camera aims one unit above the
			// ball.
			Vector3 targetDir = ballObj.position - transform.position - Vector3.down;
			transform.rotation = Quaternion.LookRotation (targetDir);

			// The camera slides opposite to the swipe in its local space.
			if (touchPad.GetDirection ().x > 0) {//Right
				transform.Translate (Vector3.left * 0.0755F);
			} else if (touchPad.GetDirection ().x < 0) {//Left
				transform.Translate (Vector3.right * 0.0755F);
			}
			
		} else {
			if (Input.GetKey ("a")) {
				transform.Translate (Vector3.right * 0.1F);
			}
			
			if (Input.GetKey ("d")) {
				transform.Translate (Vector3.left * 0.1F);
			}
		}
	}
}
