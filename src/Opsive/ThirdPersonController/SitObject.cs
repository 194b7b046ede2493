/*
 * Assigns seat transforms to characters of different height types and tracks which seats of a
 * sittable object are taken. Awake sizes the seat flags. For multi-seat objects it also saves each
 * seat point's local position and builds Pos, eight per-height offsets from SitPosition in a fixed
 * type order. GetSitPosition then marks a seat and returns one of two things: a height-specific
 * transform, or, via PosAdjust, a seat point reset to its saved position plus the offset for that
 * height. CanSit, isSitting, GetSittingNum and ResetSittingNum read and clear the Sitting and
 * SittingON flags, so Awake must run before any of them.
 */
using Opsive.ThirdPersonController.Abilities;
using Action_Sit = Opsive.ThirdPersonController.Abilities.Sit;
using System.Collections.Generic;
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public partial class SitObject : MonoBehaviour
    {

        public Transform SitPosition;// 座る時の座標
        public bool MoveInstant = false;// 瞬時に移動させるかどうか
        public bool IsKinematicON = false; // 移動はないが強制的（物理演算に関係なく）にIsKineMaticをオンにするかどうか
        public bool Freeze = false; // Rigidbodyのconstraintsを強制的にオンにする
        public bool ParentSet = false;//VRのカメラをキャラクターオブジェクトの子にするかどうか
        public bool ParentSet_SitPosition = false;//VRのカメラをキャラクターオブジェクトの子にするかどうか(SitPosition)
        public bool CameraBehind = false;// カメラを一時的に後ろに回すかどうか
        public bool ColliderON = true;// 当たり判定を有効にするかどうか 
        public bool FallON = true; // 同一Rgidbodyを使用している親から落ちるかどうか
        public bool FreeFallPose = false;//フリーフォールのポーズを行うかどうか
        public bool SeizaPose = false;// 正座して行うポーズかどうか
        public bool SankakuMokubaPose = false;// 三角木馬用のポーズかどうか
        public bool DenkiIsuPose = false;// 電気イスポーズかどうか
        public bool KousokuPose = false;// 拘束系かどうか
        public bool HaritukePose = false;// 貼り付け系かどうか
        public bool DrivePassengerSeatPose = false;//助手席での運転ポーズ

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
        /// Awake replaces this inspector value with the SitPoints length when more than one seat
        /// point is set; the count sizes both flag arrays.
        /// </summary>
        public int HowManyChair = 1;  // 座れるポイント数(ここで定義)
        /// <summary>
        /// One occupied flag per seat, set only by GetSitPosition and cleared only by
        /// ResetSittingNum.
        /// </summary>
        [SerializeField] bool[] Sitting;  // 座っているかどうか
        public Transform[] SitPoints;// 座るポイントが複数ある場合
        /// <summary>
        /// Claim flag per seat, set by GetSittingNum so each occupied seat index is handed out once
        /// until ResetSittingNum clears it.
        /// </summary>
        [SerializeField] bool[] SittingON;  // AIで座る時に他にカブらないように、一つ一つON・OFFする
        public bool SitNearDefender = false;  // AIで座る時に近くのカウンタ行動系があったらAION
        List<Quaternion> Rotate;


        /// <summary>
        /// Allocates Pos here so Awake can append to it; the other assignments repeat the field
        /// initializers.
        /// </summary>
        public SitObject()
        {
            ColliderON = true;
            FallON = true;
            HowManyChair = 1;
            Pos = new List<Vector3>();
            Rotate = new List<Quaternion>();
        }

        // Use this for initialization
        void Awake()
        {
            // 複数で座れる場合は座れる数を取得
            if (SitPoints.GetLength(0) > 1)
            {
                // A single SitPoints entry does not raise the count, so an object with one listed
                // point takes the single-seat path unless HowManyChair was set higher in the
                // inspector.
                HowManyChair = SitPoints.GetLength(0);
            }

            // Pos and the saved positions exist only for multi-seat objects; the single-seat path
            // of GetSitPosition never reads them.
            if (HowManyChair > 1)
            {
                // 複数の位置を記憶
                SitPointsBU = new Vector3[SitPoints.GetLength(0)];
                for (int ii = 0; ii < SitPointsBU.GetLength(0); ii++)
                {
                    // These saved copies let PosAdjust restore each seat point before adding a
                    // height offset, so offsets never stack across calls.
                    SitPointsBU[ii] = SitPoints[ii].localPosition;
                }

                {
                    // Entries are added in the order Big1, Big2, Middle1, Middle2, Middle3,
                    // Small1, Small2, CatButler, matching heightIndex 0 to 7 in PosAdjust;
                    // reordering either side shifts every offset. Each is the height transform's
                    // local position minus SitPosition's, e.g. (0,1.2,0) minus (0,1,0) gives
                    // (0,0.2,0).
                    if (PositionBig1 != null)
                    {
                        Pos.Add(PositionBig1.localPosition - SitPosition.localPosition);
                    }
                    else
                    {
                        // An unset height transform still adds an entry, a zero offset, so that
                        // type sits exactly on the seat point and later types keep their indices.
                        Pos.Add(Vector3.zero);
                    }
                    if (PositionBig2 != null)
                    {
                        Pos.Add(PositionBig2.localPosition - SitPosition.localPosition);
                    }
                    else
                    {
                        Pos.Add(Vector3.zero);
                    }
                    if (PositionMiddle1 != null)
                    {
                        Pos.Add(PositionMiddle1.localPosition - SitPosition.localPosition);
                    }
                    else
                    {
                        Pos.Add(Vector3.zero);
                    }
                    if (PositionMiddle2 != null)
                    {
                        Pos.Add(PositionMiddle2.localPosition - SitPosition.localPosition);
                    }
                    else
                    {
                        Pos.Add(Vector3.zero);
                    }
                    if (PositionMiddle3 != null)
                    {
                        Pos.Add(PositionMiddle3.localPosition - SitPosition.localPosition);
                    }
                    else
                    {
                        Pos.Add(Vector3.zero);
                    }
                    if (PositionSmall1 != null)
                    {
                        Pos.Add(PositionSmall1.localPosition - SitPosition.localPosition);
                    }
                    else
                    {
                        Pos.Add(Vector3.zero);
                    }
                    if (PositionSmall2 != null)
                    {
                        Pos.Add(PositionSmall2.localPosition - SitPosition.localPosition);
                    }
                    else
                    {
                        Pos.Add(Vector3.zero);
                    }
                    if (PositionCatButler != null)
                    {
                        Pos.Add(PositionCatButler.localPosition - SitPosition.localPosition);
                    }
                    else
                    {
                        Pos.Add(Vector3.zero);
                    }
                }
            }

            // Fresh arrays here mean all seats start free.
            Sitting = new bool[HowManyChair];
            SittingON = new bool[HowManyChair];//AISitting用
        }


        // どの位置に座ればいいか
        public Transform GetSitPosition(Action_Sit.CharacterHeightTypeID chID, bool begin = false, int spoint = 0)
        {
            // Without SitPosition the object's own transform is returned and no seat is marked.
            if (SitPosition == null)
            {
                return this.transform;
            }
            // Single seat: seat 0 is marked taken and the transform defined for the height type is
            // returned as placed in the scene, with no offset arithmetic; an unset one falls back
            // to SitPosition.
            if (HowManyChair == 1)
            {
                Sitting[0] = true;
                if (chID == Action_Sit.CharacterHeightTypeID.Big1 && PositionBig1 != null)
                {
                    return PositionBig1;
                }
                else if (chID == Action_Sit.CharacterHeightTypeID.Big2 && PositionBig2 != null)
                {
                    return PositionBig2;
                }
                else if (chID == Action_Sit.CharacterHeightTypeID.Middle1 && PositionMiddle1 != null)
                {
                    return PositionMiddle1;
                }
                else if (chID == Action_Sit.CharacterHeightTypeID.Middle2 && PositionMiddle2 != null)
                {
                    return PositionMiddle2;
                }
                else if (chID == Action_Sit.CharacterHeightTypeID.Middle3 && PositionMiddle3 != null)
                {
                    return PositionMiddle3;
                }
                else if (chID == Action_Sit.CharacterHeightTypeID.Small2 && PositionSmall2 != null)
                {
                    return PositionSmall2;
                }
                else if (chID == Action_Sit.CharacterHeightTypeID.Small1 || chID == Action_Sit.CharacterHeightTypeID.Small2)
                {
                    // Small2 reaches this branch only when PositionSmall2 is unset, so it borrows
                    // PositionSmall1; if that is unset too, control drops to SitPosition.
                    if (PositionSmall1 != null)
                    {
                        return PositionSmall1;
                    }
                }
                else if (chID == Action_Sit.CharacterHeightTypeID.CatButler && PositionCatButler != null)
                {
                    return PositionCatButler;
                }
                return SitPosition;
            }


            // sitsp is the seat index used for the flag and for PosAdjust; without begin the
            // caller's spoint is taken as is.
            int sitsp = spoint;
            // Beginであれば最初からチェックし直し
            if ( begin == true)
            {
                Debug.Log("begin");
                // 全部埋まっていたら最後の席
                for ( int ii = 0; ii < Sitting.GetLength(0) - 1; ii ++ )
                {
                    // Adds the number of leading occupied seats to spoint, stopping at the first
                    // free one. The bound Length - 1 means that with spoint 0 a full object lands
                    // on the last seat: flags [true, true, false] give 2, and [true, true, true]
                    // also give 2.
                    if(Sitting[ii] == true)
                    {
                        sitsp++;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // 巨大姉の座標
            if (PositionBig1 != null && chID == Action_Sit.CharacterHeightTypeID.Big1)
            {
                // Every branch below, including the SitPosition one, marks the same seat and calls
                // PosAdjust. PosAdjust picks the offset from chID alone, and an unset height
                // transform got a zero offset in Awake, so the branch taken does not change the
                // result.
                Sitting[sitsp] = true;
                return PosAdjust(chID, sitsp);
            }
            // 巨大妹の座標
            else if (PositionBig2 != null && chID == Action_Sit.CharacterHeightTypeID.Big2)
            {
                Sitting[sitsp] = true;
                return PosAdjust(chID, sitsp);
            }
            // 中男の座標
            else if (PositionMiddle1 != null && chID == Action_Sit.CharacterHeightTypeID.Middle1)
            {
                Sitting[sitsp] = true;
                return PosAdjust(chID, sitsp);
            }
            // 中女の座標
            else if (PositionMiddle2 != null && chID == Action_Sit.CharacterHeightTypeID.Middle2)
            {
                Sitting[sitsp] = true;
                return PosAdjust(chID, sitsp);
            }
            // 中声娘の座標
            else if (PositionMiddle3 != null && chID == Action_Sit.CharacterHeightTypeID.Middle3)
            {
                Sitting[sitsp] = true;
                return PosAdjust(chID, sitsp);
            }
            // 小雪菜の座標
            else if (PositionSmall1 != null && chID == Action_Sit.CharacterHeightTypeID.Small1)
            {
                Sitting[sitsp] = true;
                return PosAdjust(chID, sitsp);
            }
            // 小見月の座標
            else if (PositionSmall2 != null && chID == Action_Sit.CharacterHeightTypeID.Small2)
            {
                Sitting[sitsp] = true;
                return PosAdjust(chID, sitsp);
            }
            // 小森の座標
            else if (PositionCatButler != null && chID == Action_Sit.CharacterHeightTypeID.CatButler)
            {
                Sitting[sitsp] = true;
                return PosAdjust(chID, sitsp);
            }
            else if (SitPosition != null)
            {
                Sitting[sitsp] = true;
                return PosAdjust(chID, sitsp);
            }
            //それ以外
            else
            {
                return SitPosition;
            }

        }


        // 座る位置を調整
        private Transform PosAdjust(Action_Sit.CharacterHeightTypeID tID, int spoint)
        {
            // Restores the seat point to its Awake-saved local position first, so the offset from
            // an earlier call is discarded. Example: saved (1,0,0) with Big1 offset (0,0.2,0)
            // gives (1,0.2,0); a later Middle2 call with offset (0,-0.1,0) starts again from
            // (1,0,0) and gives (1,-0.1,0).
            SitPoints[spoint].localPosition = SitPointsBU[spoint];

            // Height types not listed below keep index 2, the Middle1 offset.
            int heightIndex = 2;
            if (tID == Action_Sit.CharacterHeightTypeID.Big1)
            {
                heightIndex = 0;
            }
            if (tID == Action_Sit.CharacterHeightTypeID.Big2)
            {
                heightIndex = 1;
            }
            if (tID == Action_Sit.CharacterHeightTypeID.Middle1)
            {
                heightIndex = 2;
            }
            if (tID == Action_Sit.CharacterHeightTypeID.Middle2)
            {
                heightIndex = 3;
            }
            if (tID == Action_Sit.CharacterHeightTypeID.Middle3)
            {
                heightIndex = 4;
            }
            if (tID == Action_Sit.CharacterHeightTypeID.Small1)
            {
                heightIndex = 5;
            }
            if (tID == Action_Sit.CharacterHeightTypeID.Small2)
            {
                heightIndex = 6;
            }
            if (tID == Action_Sit.CharacterHeightTypeID.CatButler)
            {
                heightIndex = 7;
            }

            // The returned transform is the shared seat point itself, moved in place.
            SitPoints[spoint].localPosition += Pos[heightIndex];
            return SitPoints[spoint];
        }

        // 座れるかどうか
        public bool CanSit()
        {
            // True when any of the first HowManyChair seats is unmarked; needs Awake to have
            // allocated Sitting.
            for (int ii = 0; ii < HowManyChair; ii++)
            {
                if (Sitting[ii] == false)
                {
                    return true;
                }
            }
            return false;
        }
        // 座っている番号を処理する(引数は特別にセット)
        public int GetSittingNum()
        {
            // Hands out the lowest seat that is occupied but not yet claimed, and claims it. When
            // none qualifies it returns 0, the same value as a real claim of seat 0.
            for (int ii = 0; ii < Sitting.GetLength(0); ii++)
            {
                if (Sitting[ii] == true && SittingON[ii] == false)
                {
                    SittingON[ii] = true;
                    return ii;
                }
            }
            return 0;
        }

        public void ResetSittingNum(int num)
        {
            // Frees the seat for both GetSitPosition's scan and GetSittingNum; an index outside
            // the seat count throws.
            Sitting[num] = false;
            SittingON[num] = false;
        }
        public bool isSitting()
        {
            // True as soon as any seat is marked occupied.
            for (int ii = 0; ii < HowManyChair; ii++)
            {
                if(Sitting[ii] == true)
                {
                    return true;
                }
            }
            return false;
        }

    }
}
