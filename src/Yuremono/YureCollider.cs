/*
 * Marks a sphere around this object's position that YureBone tips are pushed out of; the radius is
 * used as given, with no transform scale.
 */
using UnityEngine;

namespace Yuremono {
  /// <summary>
  /// Collider for Sprint Bone
  /// </summary>
  public class YureCollider : MonoBehaviour
  {

      [Tooltip("コライダーの半径")]
      public float radius = 0.5f;
	  
      void OnDrawGizmosSelected()
      {
          Gizmos.color = Color.green;
          Gizmos.DrawWireSphere(transform.position, radius);
      }
  }
}
