// Stand-in for the vehicle kit's RigidbodyPause (namespace EVP): no physics runs here, so it holds
// the pause flag and the velocities to give back, and GetTransform keeps where the car stands.
using UnityEngine;

namespace EVP
{
    public class RigidbodyPause : MonoBehaviour
    {
        public bool pause;
        public Vector3 m_velocity;
        public Vector3 m_angularVelocity;
        internal Vector3 m_position;
        internal Vector3 m_eulerAngles;

        public void GetTransform()
        {
            m_position = transform.position;
            m_eulerAngles = transform.eulerAngles;
        }
    }
}
