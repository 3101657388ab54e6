using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Gives any rigidbody entering the trigger an extra push along the direction it is already
    /// moving.
    /// </summary>
    public class PusherDirection : MonoBehaviour
    {
        public int force;
        private Vector3 forceVector;

        // Use this for initialization
        void Start()
        {
           
        }

        // Update is called once per frame
        void Update()
        {
            
        }

        void OnTriggerEnter(Collider other)
        {
            // A body at rest has zero velocity, so its normalized vector is zero and it gets no
            // push.
            other.attachedRigidbody.AddForce(other.attachedRigidbody.velocity.normalized * force);
        }
    }
}
