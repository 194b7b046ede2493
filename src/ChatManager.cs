/*
 * Returns greeting lines for a character who meets a cat or a child. Awake fills two 7×5 string
 * tables, and the getters index them by a row built from a random roll and the speaker's sex, so
 * they must run after Awake. Only rows 0 to 2 of column 0 are written, plus a second cat line in
 * row 2.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using Sirenix.OdinInspector;
using DG.Tweening;

/// <summary>
/// AIのメッセージ管理：性格に沿った返事
/// </summary>
public class ChatManager : MonoBehaviour
{
    public static ChatManager Instance;
    public enum Target
    {
        None,
        Boy,
        Girl,
        Child,
        Cat,
        Teacher,
        Enemy,
        Monster
    };

    //特殊挨拶（性格共通の対応）
    string[,] str_JetCoasterBegin;
    string[,] str_JetCoasterUp;
    string[,] str_JetCoasterDown;
    string[,] str_Like;
    string[,] str_Love;
    string[,] str_Hate;


    //挨拶
    [SerializeField] string[,] str_Aisatu =
        new string[7, 5];
    string[,] str_CatSee =
        new string[7, 5];
    string[,] str_ChildSee =
        new string[7, 5];

    void Awake()
    {
        Instance = this;
        str_CatSee[0, 0] = "何この猫？";
        str_CatSee[1, 0] = "エサはやらんぞ。俺は犬派だ。";
        str_CatSee[2, 0] = "猫ちゃん、おはよう。";
        str_CatSee[2, 1] = "猫ちゃん、元気？";

        str_ChildSee[0, 0] = "君、迷子かな？";
        str_ChildSee[1, 0] = "ここは子供が来るところじゃねえぞ。";
        str_ChildSee[2, 0] = "何で子供が学校にいるの？";
    }

    /// <summary>
    /// 猫へのあいさつ
    /// </summary>
    public string GetAisatuCat(int Sex,CharacterStatus.Personality personality,int Mood,int Like)
    {
        int Aisatu = Random.Range(0,3);
        // The roll is 0, 1 or 2, and any nonzero roll is replaced by Sex + 1, so the row is 0 or
        // Sex + 1. Example: roll 2 with Sex 0 gives row 1.
        if (Aisatu != 0 && Sex + 1 != Aisatu) Aisatu = Sex + 1; //見かける＝接近

        // Row 2 switches to its second column once SystemManager's GameTime passes 43200.
        if (Aisatu == 2 && SystemManager.Instance.GameTime > 43200f) return str_CatSee[Aisatu,1];

        return str_CatSee[Aisatu, 0];
    }

    public string GetAisatuChild(int Sex, CharacterStatus.Personality personality, int Mood, int Like)
    {
        int Aisatu = Random.Range(0, 3);
        // Same row choice as the cat greeting, always read from column 0.
        if (Aisatu != 0 && Sex + 1 != Aisatu) Aisatu = Sex + 1; //見かける＝接近

        return str_ChildSee[Aisatu, 0];
    }
}
