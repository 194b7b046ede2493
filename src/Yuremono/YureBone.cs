/*
 * Simulates one swaying bone as a tip point that moves by Verlet integration and keeps a fixed
 * distance from the bone. Awake stores the rest local rotation and finds the nearest YureManager
 * at or above this object. Start measures the bone length to child and places both tip positions
 * there. Each UpdateSpring call, made by the manager, resets the rest rotation and moves the tip
 * by stiffness, drag and a small downward force. It then restores the length, pushes the tip out
 * of overlapping colliders, and turns the bone to face the tip.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Yuremono {
    /// <summary>
    /// Sprint Bone with PBD
    /// </summary>
    public partial class YureBone : MonoBehaviour
    {
		[Tooltip("次のボーン")]
		public Transform child;
        [Tooltip("衝突判定用の半径")]
        public float radius = 0.05f;
        [Tooltip("ボーンが元の方向に伸びようとする力")]
        public float stiffnessForce = 0.01f;
        [Tooltip("揺れの減衰力")]
        public float dragForce = 0.4f;
		private float springLength;

        private Quaternion localRotation;

        private YureManager manager;

        /// <summary>
        /// springForce is a constant small downward push added on every step, acting as gravity.
        /// </summary>
        public YureBone()
        {
            springForce = new Vector3(0, -0.0001f, 0);
        }

        void Awake()
        {
            localRotation = transform.localRotation;
            Transform currTransform = this.transform;

            // The search checks this object first and then each parent, and the first YureManager
            // found is used; if the root is reached without one, an error is logged.
            while (true)
            {
                YureManager manager = currTransform.GetComponent<YureManager>();
                if (manager == null)
                {
                    currTransform = currTransform.parent;

                    if (currTransform == null)
                    {
                        Debug.LogError(this.gameObject.name + " : YureManagerが見つかりません。");
                        break;
                    }
                    continue;
                }

                this.manager = manager;

                break;
            }
        }

        void OnDrawGizmos()
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(this.currTipPos, this.radius);
        }

		void Start ()
		{
			// boneAxis is the child's direction in this bone's local space, and springLength is
			// the world distance that ResizeBone keeps.
			boneAxis = child.transform.localPosition.normalized;
			springLength = Vector3.Distance (transform.position, child.position);
            this.currTipPos = child.position;
			this.prevTipPos = child.position;
		}

        public void UpdateSpring()
        {
            // The old previous tip is kept in a local before the shift, because the Verlet step
            // below needs both older positions.
            Vector3 prevTipPos = this.prevTipPos;
            this.prevTipPos = this.currTipPos;

            // Returning to the rest rotation makes the stiffness term point along the rest
            // direction as seen from the parent's current pose.
            transform.localRotation = localRotation;

            Vector3 stiffness = this.transform.rotation * this.boneAxis * this.stiffnessForce;
            Vector3 drag = (prevTipPos - this.currTipPos) * this.dragForce;
			Vector3 external = springForce;
            // Drag is minus velocity times dragForce, so with 0.4 a tip moving (0, 0.1, 0) per
            // step carries on with (0, 0.06, 0) plus the other forces.
            currTipPos = 2.0f * currTipPos - prevTipPos + (stiffness + drag + external);

            ResizeBone();

            List<YureCollider> colliders = this.manager.GetColliders();

            for (int i = 0 ; i < colliders.Count ; i++)
            {
                float dist = Vector3.Distance(currTipPos, colliders[i].transform.position);
                float sumRadius = this.radius + colliders[i].radius;
                if (dist <= sumRadius)
                {
                    // Hit!

                    Vector3 normal = currTipPos - colliders[i].transform.position;
                    // The push is sumRadius minus dist along the normalized normal: with sumRadius
                    // 0.55 and dist 0.5, the tip moves out by 0.05 and ends on the sphere.
                    currTipPos += normal.normalized * (sumRadius - dist);
                    
                    // The push changes the tip's distance from the bone, so the length is restored
                    // again.
                    ResizeBone();
                }
            }
            
            Vector3 aimVector = transform.TransformDirection(boneAxis);
            // The rotation takes the current world bone axis to the tip direction and is applied
            // in world space by multiplying on the left.
            Quaternion aimRotation = Quaternion.FromToRotation(aimVector, currTipPos - transform.position);
            transform.rotation = aimRotation * transform.rotation;
        }

        private void ResizeBone()
        {
            Vector3 dir = this.currTipPos - transform.position;
            // The tip is scaled along its direction from the bone origin until it lies exactly
            // springLength away.
            this.currTipPos = dir * (springLength / dir.magnitude) + transform.position;
        }
    }
}
