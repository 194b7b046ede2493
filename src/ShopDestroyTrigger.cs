/*
 * Makes a shop react to the first hit it takes. The component disables itself so later damage is
 * ignored. If the attacker has a CharacterStatus, every clerk adds it to its AI's attacker list,
 * drops likability toward it by 100, and SystemManager's HumanConveniRunaway flag is raised.
 */
using UnityEngine;
using Opsive.ThirdPersonController;

public partial class ShopDestroyTrigger : Health
{
    // 攻撃を受けたとき
    public override void Damage(float amount, Vector3 position, Vector3 force, float radius, GameObject attacker, GameObject hitGameObject)
    {
        if (!enabled)
        {
            return;
        }

        // Disabled before the attacker check, so even a hit from an object without CharacterStatus
        // uses up the single reaction.
        enabled = false;

        CharacterStatus AttackerChara = attacker.GetComponent<CharacterStatus>();
        if (AttackerChara == null)
        {
            return;
        }

        for (int i = 0; i < Clerk.GetLength(0); i++)
        {
            CharacterAI chara = Clerk[i].GetComponent<CharacterAI>();
            //攻撃したキャラクターを逃げるターゲットに
            if (chara != null)
            {
                chara.AttackerAdd(attacker);
            }

            //他のキャラクターから試された奴は怒ってる（好きいこう度－100）
            CharacterStatus CharaS = Clerk[i].GetComponent<CharacterStatus>();
            if (CharaS != null)
            {
                CharaS.AddLike(AttackerChara.ID, -100);
            }
            //コンビニ逃亡警察追加
            SystemManager.Instance.HumanConveniRunaway = true;
        }
    }
}
