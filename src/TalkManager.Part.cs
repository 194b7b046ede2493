/*
 * Opens the talk menu for a character: the character becomes the player status's give target,
 * Other shows only when TalkOther has entries, and SystemManager waits for a choice with the
 * controls hidden.
 */
using UnityEngine;

public partial class TalkManager
{
    [SerializeField] GameObject OtherButton;

    //話し相手
    GameObject g_chara;

    /// <summary>
    /// 話しかける：相手をプレイヤーの渡す相手にして、お話しの選択肢を出す（その他は相手のTalkOtherがある時だけ）
    /// </summary>
    public void ShowTalk(GameObject chara)
    {
        m_CharacterStatus = SystemManager.Instance.m_Character.GetComponent<CharacterStatus>();
        m_CharacterStatus.GiveChara = chara;
        ChatEvent ce = chara.GetComponent<ChatEvent>();
        if (ce != null && ce.TalkOther.Length > 0) SetOther(ce.TalkOther);
        else HideOther();
        gameObject.SetActive(true);
        SystemManager.Instance.ChoiceSentakusi = -1;
        SystemManager.Instance.isWaitingSentaku = true;
        SystemManager.Instance.SousaCanvasActive(false);
    }
}
