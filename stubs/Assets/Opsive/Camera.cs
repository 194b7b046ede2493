// Stand-in for the Opsive TPC camera controller (follows its character's anchor, gives the look position) and camera handler.
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    // Keeps the camera behind and above the anchor, looking at it.
    public class CameraController : MonoBehaviour
    {
        public GameObject Character;
        public Transform Anchor;
        public Transform DeathAnchor;
        public Transform FadeTransform;
        [SerializeField] protected Vector3 m_Offset = new Vector3(0, 2f, -4f);

        public void ImmediatePosition()
        {
            if (Anchor == null)
            {
                return;
            }
            transform.position = Anchor.position + Anchor.rotation * m_Offset;
            transform.LookAt(Anchor.position + Vector3.up * 1.5f);
        }

        // The point straight ahead of the camera that the character looks and aims at.
        public Vector3 TargetLookPosition()
        {
            return transform.position + transform.forward * 50f;
        }

        // Nothing of the camera's own state is switched on in the stand-in, so there is nothing to switch off.
        public void Deactivate()
        {
        }

        private void LateUpdate()
        {
            ImmediatePosition();
        }
    }

    public class CameraHandler : MonoBehaviour
    {
    }
}
