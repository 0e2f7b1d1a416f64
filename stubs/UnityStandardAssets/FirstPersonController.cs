// Stand-in for the first-person package's player controller and mouse look (not the package):
// it moves the player by its sticks and turns the player and its camera.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public float horizontal;
        public float vertical;
        public MouseLook m_MouseLook;
        public bool m_IsWalking = true;
        Transform m_Camera;

        void Start()
        {
            m_Camera = Camera.main.transform;
        }

        // Walks at 5 and runs at 10 units a second on the ground plane the player faces.
        void Update()
        {
            float speed = m_IsWalking ? 5f : 10f;
            transform.Translate(new Vector3(horizontal, 0, vertical) * speed * Time.deltaTime);
            transform.localRotation = transform.localRotation * Quaternion.Euler(0, m_MouseLook.yRot, 0);
            m_Camera.localRotation = m_Camera.localRotation * Quaternion.Euler(-m_MouseLook.xRot, 0, 0);
        }
    }

    public class MouseLook : MonoBehaviour
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;
        public float xRot;
        public float yRot;
    }
}
