/*
 * Holds phrase lists set in the inspector and exposes the most recently awakened component through
 * a static Instance.
 */
using UnityEngine;

public class TalkListManager : MonoBehaviour
{
    public static TalkListManager Instance;

    [SerializeField] string[] Compliment;    //褒める
    [SerializeField] string[] Belittle;  //けなす
    [SerializeField] string GivemeMoney; //金くれ
    [SerializeField] string Confess; //告白

    void Awake()
    {
        //シングルトン
        Instance = this;
    }
}
