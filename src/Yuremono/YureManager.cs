/*
 * Gathers every YureBone and YureCollider on this object and all its descendants once in Awake,
 * and on each physics tick steps every bone in that order. Every bone shares the same collider
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Yuremono {
  /// <summary>
  ///  SpringBoneの挙動を紐づけた子Objectたちを管理するクラス
  /// </summary>
  public class YureManager : MonoBehaviour
  {
      List<YureBone> springBones = new List<YureBone>();

      List<YureCollider> colliders = new List<YureCollider>();
      

      public List<YureCollider> GetColliders() {
          return this.colliders;
      }

      void Awake()
      {
          SettingSpringSub(this.gameObject.transform);
      }

      void FixedUpdate()
      {
          // Bones are stored parent first, and each bone resets its local rotation against its
          // parent's world rotation, so parents settle before their children.
          for(int i = 0 ; i < springBones.Count ; i++)
          {
              springBones[i].UpdateSpring();
          }
      }
      /// <summary>
      /// The walk is depth-first and runs only from Awake, so bones or colliders added later are
      /// never included.
      /// </summary>
      private void SettingSpringSub(Transform trm)
      {
          YureBone[] yureBoneArray = trm.GetComponents<YureBone>();
          for (int i = 0; i < yureBoneArray.Length; i++)
          {
              this.springBones.Add(yureBoneArray[i]);
          }

          YureCollider[] yureColliderArray = trm.GetComponents<YureCollider>();
          for (int i = 0; i < yureColliderArray.Length; i++)
          {
              this.colliders.Add(yureColliderArray[i]);
          }

          for (int i = 0; i < trm.childCount; i++)
          {
              SettingSpringSub(trm.GetChild(i));
          }
      }
  }
}
