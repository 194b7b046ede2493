/*
 * Tracks characters standing on stacked platforms and parents them to the platform's parent so
 * they move with it. A static slot table shared by every platform maps characters to rows of Hits,
 * where Hits[slot, Stage] counts contacts at that stage. A character is parented on contact unless
 * it touches a higher stage. It is unparented when its count here reaches zero with no higher
 * contact, and its slot is freed once all counts are zero.
 */
using UnityEngine;

public partial class CupDodaiColls : MonoBehaviour
{
    Transform m_parent;
    public static int[,] Hits=new int[10,10];

   public int Stage;

    void Start()
    {
        m_parent = transform.parent.gameObject.transform;
    }



    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player"|| col.gameObject.tag == "Character 1"|| col.gameObject.tag == "Enemy")
        {
            //キャラを返す
            int i = CheckChara(col,true);

            bool onHigherStage = false;
            // Looks only at stages above this one; for example, Stage 3 checks columns 4 to 9.
            for(int j=Stage;j<Hits.GetLength(0)-1;j++)
            {
                if(Hits[i, j+1]>0)
                {
                    onHigherStage = true;
                }
            }

            Hits[i,Stage]++;

            if (onHigherStage==false)
            {
                col.transform.SetParent(m_parent);
            }
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "Character 1" || col.gameObject.tag == "Enemy")
        {
            int i = CheckChara(col,false);

            if (i == -1) { return; }


            //座っていたらScransを外さず終了
            if(col.gameObject.GetComponent<Opsive.ThirdPersonController.Abilities.Sit>().isActiveAndEnabled)
            {
                // A sitting character keeps its parent and its counts.
                return;
            }



            bool onHigherStage = false;
            for (int j = Stage; j < Hits.GetLength(0)-1; j++)
            {
                if (Hits[i, j + 1] > 0)
                {
                    onHigherStage = true;
                }
            }

            //範囲外にでたら-1して0になったら親を外す
            Hits[i, Stage]--;
            if (Hits[i, Stage] == 0 && onHigherStage == false)
            {
                col.transform.SetParent(null);
            }

            //どの台にも乗っていなければ枠を空ける
            bool on = false;
            for (int j = 0; j < Hits.GetLength(1); j++)
            {
                if (Hits[i, j] > 0)
                {
                    on = true;
                }
            }
            if (on == false)
            {
                hitChara[i] = null;
            }
        }
    }

    /// <summary>
    /// Zeroes the character's row, frees its slot, unparents it and makes its rigidbody
    /// non-kinematic.
    /// </summary>
    public static void Reset(Collision col)
    {
        int i = CheckChara(col, false);

        if (i == -1) { return; }
        for (int j = 0; j < Hits.GetLength(0); j++)
        {
            Hits[i,j] = 0;
        }
        hitChara[i] = null;
        col.transform.SetParent(null);
        col.rigidbody.isKinematic = false;
    }


   /// <summary>
   /// Returns the character's existing slot. Otherwise, with register, it claims and returns the
   /// first empty slot, else -1. With slots [A, null, B], B gives 2 and a new C gives 1.
   /// </summary>
   public static int CheckChara(Collision col, bool register)
    {
        int i = -1;

        for (int j = 0; j < Hits.GetLength(0); j++)
        {
            if (hitChara[j] == col.gameObject)
            {
                return j;
            }

            if (i < 0 && hitChara[j] == null) { i = j; }
        }

        if (register)
        {
            hitChara[i] = col.gameObject;
            return i;
        }

        return -1;
    }


}
