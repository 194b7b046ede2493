/*
 * Keeps a packed list of the characters tagged Character 1, Character 2 or Enemy that are inside
 * this trigger, storing each one's object, CharacterStatus name and tag in parallel arrays. This
 * happens only when this object is tagged Player. Entries fill from slot 0, and removals shift
 * later slots down, so slots 0 to hits−1 stay filled. Once a non-Enemy has been held, an arriving
 * Enemy clears the held non-Enemy entries.
 */
using UnityEngine;

[DisallowMultipleComponent]
public partial class EnemyHitTrigger : MonoBehaviour
{
    public bool Enter = false;
    public int hits = 0;
    /// <summary>
    /// Enemy.GetLength(0) bounds every loop, so these arrays must be at least as long as Enemy.
    /// </summary>
    public string[] EnemyName = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
    public string[] EnemyTag = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
    public bool FriendTarget;

    private void OnTriggerEnter(Collider collider)
    {
        if (this.tag != "Player") return;
        if (collider.tag == "Character 1" || collider.tag == "Character 2" || collider.tag == "Enemy")
        {
            // When every slot is taken, the newcomer is not stored, but Enter still becomes true.
            if (hits < Enemy.GetLength(0))
            {
                Enemy[hits] = collider.gameObject;
                EnemyName[hits] = Enemy[hits].GetComponent<CharacterStatus>().Name;
                EnemyTag[hits] = collider.gameObject.tag;
                if (FriendTarget && collider.tag == "Enemy")
                {
                    // Example: slots hold two friends and the Enemy is stored at slot 2.
                    // DeleteFriendNum removes slot 1 and then slot 0, which shifts the Enemy down
                    // to slot 0 and lowers hits to 0. The increment below then makes hits 1.
                    DeleteFriendNum();
                }
                if (collider.tag != "Enemy") FriendTarget = true;
                if (hits < Enemy.GetLength(0))
                {
                    hits += 1;
                }
            }
            Enter = true;
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (this.tag != "Player") return;
        if (collider.tag == "Character 1" || collider.tag == "Character 2" || collider.tag == "Enemy")
        {
            string T = collider.gameObject.GetComponent<CharacterStatus>().Name;
            for (int I = 0; I < Enemy.GetLength(0); I++)
            {
                if (Enemy[I] == collider.gameObject) //消したい敵オブジェクトを探す
                {
                    DeleteHitEnemy(I);
                    break;
                }
            }
        }
    }

    

    public void DeleteHitEnemy(int i) //ヒット→非ヒットに変わった時に呼ばれて、敵キャラクター情報を消すメゾット
    {
        EnemyName[i] = string.Empty;
        Enemy[i] = null;
        EnemyTag[i] = string.Empty;
        // Example: removing slot 0 from [A, B, C] gives [B, C, empty].
        for (int a = i; a < Enemy.GetLength(0) - 1; a++)
        {
            if (a + 1 > Enemy.GetLength(0) - 1)
            {
                break;
            }
            else
            {
                EnemyName[a] = EnemyName[a + 1];
                Enemy[a] = Enemy[a + 1];
                EnemyTag[a] = EnemyTag[a + 1];

                EnemyName[a + 1] = string.Empty;
                Enemy[a + 1] = null;
                EnemyTag[a + 1] = string.Empty;
            }
        }
        hits--;
        if (hits <= 0)
        {
            hits = 0;
            Enter = false;
        }
    }

    private void DeleteFriendNum() //ここで敵の名前を判定, 最初に２人以上の呼ばれていて敵が検知された時,身方キャラクターの番号をリストから一つずつ消さないでクリアすることで消す。
    {
        // Walks backwards so that the left shift after each removal only moves entries that have
        // already been checked.
        for (int i = Enemy.GetLength(0) - 2; i >= 0; i--)
        {
            if (EnemyTag[i] != "Enemy" && EnemyTag[i] != string.Empty)
            {
                DeleteHitEnemy(i);
            }
        }
    }

    public void DeleteAll()
    {
        for (int i = 0; i < Enemy.GetLength(0); i++)
        {
            EnemyName[i] = string.Empty;
            Enemy[i] = null;
            EnemyTag[i] = string.Empty;
        }
        // Unlike DeleteHitEnemy, this also clears FriendTarget, so the next entry starts with no
        // friend having been held.
        FriendTarget = false;
        hits = 0;
        Enter = false;
    }
}
