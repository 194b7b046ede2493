/*
 * Fills a status panel from a character's CharacterStatus and pauses the game while the panel is
 * open. ShowStatus picks a name column by language and writes the stats. It derives a relationship
 * label from the character's Likability toward the player's ID, then finds the highest and lowest
 * Likability entries for the like and hate names. Finally it activates the panel, sets
 * SystemManager's waiting flags and sets timeScale to 0. Update closes the panel and restores time
 * once isWaitingSentaku is false. Awake hides the panel at startup.
 */
using Opsive.ThirdPersonController;
using UnityEngine;
using UnityEngine.UI;

public partial class StatusManager : MonoBehaviour
{
    public static StatusManager Instance;

    CharacterStatus m_CharacterStatus;

    [SerializeField] Text textName;
    [SerializeField] Text textClassroom;
    [SerializeField] Text textLife;
    [SerializeField] Text textMood;
    [SerializeField] Text textMoney;
    [SerializeField] Text textCondition;
    [SerializeField] Text textHungry;
    [SerializeField] Text textIntelligence;
    [SerializeField] Text textWantEat;
    [SerializeField] Text textArmStrength;
    [SerializeField] Text textLegStrength;
    [SerializeField] Text textLike;
    [SerializeField] Text textHate;
    [SerializeField] Text textRelationship;

    void Awake()
    {
        Instance = this;
        // Hidden right after registering, so Update only runs between ShowStatus and the close.
        gameObject.SetActive(false);
    }

    public void ShowStatus(GameObject gobj)
    {
        CharacterStatus characterStatus = gobj.GetComponent<CharacterStatus>();
        int index = characterStatus.ID;
        int languageColumn = 0;
        // Column 0 is the default; column 1 is used when the language is "Japanese".
        if (SingletonMonoBehaviour<Localize>.Instance.CurrentLanguage == "Japanese") languageColumn = 1;
        // TSV rows are offset by one: ID 1 reads row 0. ID -1 and renamed characters use FindName
        // on the stored Name instead.
        if (index != -1 && !characterStatus.NameChange) textName.text = TSVReader.tsvDatas[index - 1][languageColumn];
        else textName.text = SingletonMonoBehaviour<Localize>.Instance.FindName(characterStatus.Name);

        textClassroom.text = StudentManager.Instance.GetClassroomStringFromClassNum(characterStatus.ClassRoom);
        textClasRoomTitle.SetActive((textClassroom.text.Length > 0));

        // The health value is truncated to an int: 37.8 becomes "37".
        textLife.text = ((int)(characterStatus.GetComponent<Health>().CurrentHealth) + string.Empty);
        textMood.text = characterStatus.isMood.ToString();
        textMoney.text = "￥" + characterStatus.Money;
        textCondition.text = characterStatus.Condition.ToString();
        textHungry.text = characterStatus.Hungry.ToString();
        textIntelligence.text = characterStatus.Intelligence.ToString();
        textWantEat.text = (characterStatus.WantEat).ToString();
        textArmStrength.text = characterStatus.ArmStrength.ToString();
        textLegStrength.text = characterStatus.LegStrength.ToString();

        int PlayerIndex = SystemManager.Instance.m_CharacterStatus.ID;
        string Relationship = string.Empty;
        // Thresholds are tested from highest to lowest and the first match wins. Below 0: -5 gets
        // the first negative label, -15 the next, -25 the last. Each label is a key passed to
        // FindKey.
        if (characterStatus.Likability[PlayerIndex] >= SystemManager.LikeLover) {
            Relationship = "恋人";
        }
        else if (characterStatus.Likability[PlayerIndex] >= SystemManager.LikeCloseFriend) {
            Relationship = "親友";
        }
        else if (characterStatus.Likability[PlayerIndex] >= SystemManager.LikeFriend) {
            Relationship = "友人";
        }
        else if (characterStatus.Likability[PlayerIndex] >= SystemManager.LikeAcquaintance) {
            Relationship = "知り合い";
        }
        else if (characterStatus.Likability[PlayerIndex] >= 0) {
            Relationship = "他人";
        }
        else if(characterStatus.Likability[PlayerIndex] >= -10)
        {
            Relationship = "ボコボコにしたい";
        }
        else if(characterStatus.Likability[PlayerIndex] >= -20)
        {
            Relationship = "殺したい";
        }
        else
        {
            Relationship = "消したい";
        }

        // Viewing the player's own status hides the relationship row.
        if (characterStatus.ID != PlayerIndex)
        {
            textRelationship.text = SingletonMonoBehaviour<Localize>.Instance.FindKey(Relationship);
            textRelationshipTitle.SetActive(true);
        }
        else
        {
            textRelationshipTitle.SetActive(false);
        }

        int likebestIndex = -1;
        // Starting both bests at 0 means only positive values count as liked and only negative as
        // hated. Strict comparisons keep the lowest index on ties. Example: values [0, 5, 60, -3,
        // -12] give like index 2 and hate index 4.
        int bestLikability = 0;
        int hatebestIndex = -1;
        int worstLikability = 0;

        for (int i = 0; i < SystemManager.Instance.MaxCharacter; i++)
        {
            if (characterStatus.Likability[i] > bestLikability){
                likebestIndex = i;
                bestLikability = characterStatus.Likability[i];
            }
            if (characterStatus.Likability[i] < worstLikability){
                hatebestIndex = i;
                worstLikability = characterStatus.Likability[i];
            }
        }
        // A liked character is shown only when its value reaches LikeLover; index 0 is never
        // shown.
        if(likebestIndex <= 0 || bestLikability < SystemManager.LikeLover) textLike.text = string.Empty;
        else if (likebestIndex == 8)
        {
            CharacterStatus Ai = SystemManager.Instance.ChangeCharacter[0].GetComponent<CharacterStatus>();
            if (Ai.NameChange) textLike.text = Ai.Name;
            else textLike.text = TSVReader.tsvDatas[likebestIndex - 1][languageColumn];
        }
        else if (likebestIndex == 48)
        {
            CharacterStatus Yui = SystemManager.Instance.ChangeCharacter[1].GetComponent<CharacterStatus>();
            if (Yui.NameChange) textLike.text = Yui.Name;
            else textLike.text = TSVReader.tsvDatas[likebestIndex - 1][languageColumn];
        }
        else  textLike.text = TSVReader.tsvDatas[likebestIndex - 1][languageColumn];


        // Hate has no threshold: any negative value names a character other than index 0.
        if (hatebestIndex <= 0) textHate.text = string.Empty;
        else if (hatebestIndex == 8)
        {
            CharacterStatus Ai = SystemManager.Instance.ChangeCharacter[0].GetComponent<CharacterStatus>();
            if (Ai.NameChange) textHate.text = Ai.Name;
            else textHate.text = TSVReader.tsvDatas[hatebestIndex - 1][languageColumn];
        }
        else if (hatebestIndex == 48)
        {
            CharacterStatus Yui = SystemManager.Instance.ChangeCharacter[1].GetComponent<CharacterStatus>();
            if (Yui.NameChange) textHate.text = Yui.Name;
            else textHate.text = TSVReader.tsvDatas[hatebestIndex - 1][languageColumn];
        }
        else textHate.text = TSVReader.tsvDatas[hatebestIndex - 1][languageColumn];

        gameObject.SetActive(true);
        // Sets the choice to -1 and raises SystemManager's waiting flag. timeScale 0 freezes
        // scaled time, but Update keeps running each frame.
        SystemManager.Instance.ChoiceSentakusi = -1;
        SystemManager.Instance.isWaitingSentaku = true;
        Time.timeScale = 0.0f;
    }

    void Update()
    {
        // Closes as soon as the waiting flag is false, even while time is frozen.
        if (!SystemManager.Instance.isWaitingSentaku)
        {
            gameObject.SetActive(false);
            SentakuClose();
        }
    }

    /// <summary>
    /// Restores normal time, then resets the camera and reactivates the control canvas.
    /// </summary>
    void SentakuClose()
    {
        Time.timeScale = 1.0f;
        SystemManager.Instance.CameraReset();
        SystemManager.Instance.SousaCanvasActive(true);
    }
}
