/*
 * Assigns lie-down transforms to characters of different height types and tracks which beds of a
 * sleepable object are taken. For multi-bed objects, Awake records the local position of each
 * height transform in a fixed type order. GetSitPosition finds the transform for the requested
 * type, marks a bed and hands the transform to PosAdjust, which puts it back at that recorded
 * position before returning it. The bed index comes from how many set height transforms precede
 * the match. CanSleep reports whether any bed is still free.
 */
using System.Collections.Generic;
using UnityEngine;
using Opsive.ThirdPersonController.Abilities;
using CharacterHeightTypeID = Opsive.ThirdPersonController.Abilities.Sit.CharacterHeightTypeID;

namespace Opsive.ThirdPersonController
{
    public partial class SleepObject : MonoBehaviour
    {

        public Transform SleepPosition;// 座る時の座標
        public bool MoveInstant = false;// 瞬時に移動させるかどうか
        public bool IsKinematicON = false; // 移動はないが強制的（物理演算に関係なく）にIsKineMaticをオンにするかどうか
        public bool Freeze = false; // Rigidbodyのconstraintsを強制的にオンにする
        public bool ParentSet = false;//VRのカメラをキャラクターオブジェクトの子にするかどうか
        public bool ColliderON = true;// 当たり判定を有効にするかどうか 
        // 巨大姉
        public Transform PositionBig1;
        // 巨大妹
        public Transform PositionBig2;
        // 中男
        public Transform PositionMiddle1;
        // 中女
        public Transform PositionMiddle2;
        // 中声娘
        public Transform PositionMiddle3;
        // 小雪菜
        public Transform PositionSmall1;
        // 小見月
        public Transform PositionSmall2;
        // 小森生
        public Transform PositionCatButler;
        // トロフィーのボタンを押していたら取得
        public bool TrophySitCheck;
        // アクションの種類
        public GenericAction.Type ActionType;


        /// <summary>
        /// Set only in the inspector; nothing derives it from the height transforms, yet it sizes
        /// both flag arrays and caps the bed index in GetSitPosition.
        /// </summary>
        public int HowManyBed = 1;  // 座れるポイント数(ここで定義)
        /// <summary>
        /// One occupied flag per bed, set by GetSitPosition.
        /// </summary>
        bool[] Sleeping;  // 寝ているかどうか
        [SerializeField] bool[] SleepingON;  // AIで寝る時に他にカブらないように、一つ一つON・OFFする
        public bool SleepNearDefender = false;  // AIで座る時に近くのカウンタ行動系があったらAION
        List<Quaternion> Rotate;
        string[] AnimeName;


        /// <summary>
        /// Allocates Pos for Awake to append to and fills AnimeName with nine animation name
        /// strings.
        /// </summary>
        public SleepObject()
        {
            ColliderON = true;
            HowManyBed = 1;
            Pos = new List<Vector3>();
            Rotate = new List<Quaternion>();
            AnimeName = new string[] { "bed_01", "bed_02", "bed_03", "bed_04", "bed_05", "f02_liedown_01", "f02_liedown_02", "f02_liedown_03", "liedown_06" };
        }

        // Use this for initialization
        void Awake()
        {
            // With a single bed Pos stays empty; the single-bed path of GetSitPosition returns
            // before PosAdjust is reached.
            if (HowManyBed > 1)
            {
                {
                    // Entries follow the order Big1, Big2, Middle1, Middle2, Middle3, Small1,
                    // Small2, CatButler, which PosAdjust reads as indices 0 to 7. They are the
                    // transforms' own local positions captured at start-up, not offsets from
                    // SleepPosition.
                    if (PositionBig1 != null)
                    {
                        Pos.Add(PositionBig1.localPosition);
                    }
                    else
                    {
                        // An unset transform still adds an entry, here this object's world
                        // position, so later types keep their indices; PosAdjust reads an entry
                        // only for a type whose transform is set.
                        Pos.Add(this.transform.position);
                    }
                    if (PositionBig2 != null)
                    {
                        Pos.Add(PositionBig2.localPosition);
                    }
                    else
                    {
                        Pos.Add(this.transform.position);
                    }
                    if (PositionMiddle1 != null)
                    {
                        Pos.Add(PositionMiddle1.localPosition);
                    }
                    else
                    {
                        Pos.Add(this.transform.position);
                    }
                    if (PositionMiddle2 != null)
                    {
                        Pos.Add(PositionMiddle2.localPosition);
                    }
                    else
                    {
                        Pos.Add(this.transform.position);
                    }
                    if (PositionMiddle3 != null)
                    {
                        Pos.Add(PositionMiddle3.localPosition);
                    }
                    else
                    {
                        Pos.Add(this.transform.position);
                    }
                    if (PositionSmall1 != null)
                    {
                        Pos.Add(PositionSmall1.localPosition);
                    }
                    else
                    {
                        Pos.Add(this.transform.position);
                    }
                    if (PositionSmall2 != null)
                    {
                        Pos.Add(PositionSmall2.localPosition);
                    }
                    else
                    {
                        Pos.Add(this.transform.position);
                    }


                    if (PositionCatButler != null)
                    {
                        Pos.Add(PositionCatButler.localPosition);
                    }
                    else
                    {
                        Pos.Add(this.transform.position);
                    }
                }
            }

            // Fresh arrays here mean all beds start free.
            Sleeping = new bool[HowManyBed];
            SleepingON = new bool[HowManyBed];//AISitting用
        }


        // どの位置に寝ればいいか
        public Transform GetSitPosition(Vector3 position, CharacterHeightTypeID chID)
        {
            // Without SleepPosition the object's own transform is returned and no bed is marked.
            if (SleepPosition == null)
            {
                return this.transform;
            }

            // Single bed: bed 0 is marked and the type's transform is returned where it stands.
            // Small2 without its own transform borrows PositionSmall1, and anything unmatched gets
            // SleepPosition.
            if (HowManyBed == 1)
            {
                // Marked before the transform is chosen, so even the SleepPosition fallback
                // occupies bed 0.
                Sleeping[0] = true;
                if (chID == CharacterHeightTypeID.Big1 && PositionBig1 != null)
                {
                    return PositionBig1;
                }
                else if (chID == CharacterHeightTypeID.Big2 && PositionBig2 != null)
                {
                    return PositionBig2;
                }
                else if (chID == CharacterHeightTypeID.Middle1 && PositionMiddle1 != null)
                {
                    return PositionMiddle1;
                }
                else if (chID == CharacterHeightTypeID.Middle2 && PositionMiddle2 != null)
                {
                    return PositionMiddle2;
                }
                else if (chID == CharacterHeightTypeID.Middle3 && PositionMiddle3 != null)
                {
                    return PositionMiddle3;
                }
                else if (chID == CharacterHeightTypeID.Small2 && PositionSmall2 != null)
                {
                    return PositionSmall2;
                }
                else if (chID == CharacterHeightTypeID.Small1 || chID == CharacterHeightTypeID.Small2)
                {
                    if (PositionSmall1 != null)
                    {
                        return PositionSmall1;
                    }
                }
                else if ( chID == CharacterHeightTypeID.CatButler && PositionCatButler != null)
                {
                    return PositionCatButler;
                }
                return SleepPosition;
            }

            // ii counts the set height transforms checked before the match and becomes the bed
            // index, clamped to HowManyBed - 1. Example: Big1 and Middle1 set, Big2 unset,
            // HowManyBed 2 and chID Middle1. Big1 is set but differs, so ii becomes 1; Big2 is
            // skipped; Middle1 matches and bed min(1, 1) = 1 is marked.
            int ii = 0; // 座る場所の手配位置
            // 巨大姉の座標
            if (PositionBig1 != null)
            {
                if (chID == CharacterHeightTypeID.Big1)
                {
                    // The clamp keeps the index in range when more height transforms are set than
                    // there are beds, so several types can share the last bed.
                    Sleeping[System.Math.Min(ii, HowManyBed - 1)] = true;
                    return PosAdjust(chID, PositionBig1);
                }
                else
                {
                    ii++;
                }
            }
            // 巨大妹の座標
            if (PositionBig2 != null)
            {
                
                if (chID == CharacterHeightTypeID.Big2)
                {
                    Sleeping[System.Math.Min(ii, HowManyBed - 1)] = true;
                    return PosAdjust(chID, PositionBig2);
                }
                else
                {
                    ii++;
                }
            }
            // 中男の座標
            if (PositionMiddle1 != null)
            {
                if (chID == CharacterHeightTypeID.Middle1)
                {
                    Sleeping[System.Math.Min(ii, HowManyBed - 1)] = true;
                    return PosAdjust(chID, PositionMiddle1);
                }
                else
                {
                    ii++;
                }
            }
            // 中女の座標
            if (PositionMiddle2 != null)
            {

                if (chID == CharacterHeightTypeID.Middle2)
                {
                    Sleeping[System.Math.Min(ii, HowManyBed - 1)] = true;
                    return PosAdjust(chID, PositionMiddle2);
                }
                else
                {
                    ii++;
                }
            }
            // 中声娘の座標
            if (PositionMiddle3 != null)
            {

                if (chID == CharacterHeightTypeID.Middle3)
                {
                    Sleeping[System.Math.Min(ii, HowManyBed - 1)] = true;
                    return PosAdjust(chID, PositionMiddle3);
                }
                else
                {
                    ii++;
                }
            }
            // 小雪菜の座標
            if (PositionSmall1 != null)
            {
                if (chID == CharacterHeightTypeID.Small1)
                {
                    Sleeping[System.Math.Min(ii, HowManyBed - 1)] = true;
                    return PosAdjust(chID, PositionSmall1);
                }
                else
                {
                    ii++;
                }
            }
            // 小見月の座標
            if (PositionSmall2 != null)
            {

                if (chID == CharacterHeightTypeID.Small2)
                {
                    Sleeping[System.Math.Min(ii, HowManyBed - 1)] = true;
                    return PosAdjust(chID, PositionSmall2);
                }
                else
                {
                    ii++;
                }
            }
            // 小森の座標
            if (PositionCatButler != null)
            {
                // CatButler is checked last, so no count follows. A type whose transform is unset,
                // or that matches none, falls through to the object's own transform with no bed
                // marked.
                if (chID == CharacterHeightTypeID.CatButler)
                {
                    Sleeping[System.Math.Min(ii, HowManyBed - 1)] = true;
                    return PosAdjust(chID, PositionCatButler);
                }
            }
            //それ以外
            return this.transform;
        }

        // 座る位置を調整
        private Transform PosAdjust(CharacterHeightTypeID tID, Transform trm)
        {
            // Moves the chosen transform back to the local position Awake recorded for its type
            // and returns that same transform, undoing any movement since start-up. A type outside
            // the eight leaves it untouched.
            if (tID == CharacterHeightTypeID.Big1)
            {
                trm.localPosition = Pos[0];
            }
            if (tID == CharacterHeightTypeID.Big2)
            {
                trm.localPosition = Pos[1];
            }
            if (tID == CharacterHeightTypeID.Middle1)
            {
                trm.localPosition = Pos[2];
            }
            if (tID == CharacterHeightTypeID.Middle2)
            {
                trm.localPosition = Pos[3];
            }
            if (tID == CharacterHeightTypeID.Middle3)
            {
                trm.localPosition = Pos[4];
            }
            if (tID == CharacterHeightTypeID.Small1)
            {
                trm.localPosition = Pos[5];
            }
            if (tID == CharacterHeightTypeID.Small2)
            {
                trm.localPosition = Pos[6];
            }
            if (tID == CharacterHeightTypeID.CatButler)
            {
                trm.localPosition = Pos[7];
            }
            return trm;
        }

        // 寝れるかどうか
        public bool CanSleep()
        {
            // Returns true, with a log line, at the first unmarked bed among the first HowManyBed;
            // needs Awake to have allocated Sleeping.
            for (int ii = 0; ii < HowManyBed; ii++)
            {
                if (Sleeping[ii] == false)
                {
                    Debug.Log("CanSleep Sleeping[" + ii + "]=" + Sleeping[ii]);
                    return true;
                }
            }
            return false;
        }
    }
}
