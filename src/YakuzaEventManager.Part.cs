/*
 * Holds the yakuza source objects, their drop weapons, and a fixed 100-slot array of created
 * yakuza.
 */
using UnityEngine;

public partial class YakuzaEventManager
{
    //ネガイ（巡回するヤクザの元）と組長
    [SerializeField] GameObject YakuzaObj;
    public GameObject KumityouObj;
    [SerializeField] GameObject[] YakuzaObj_Rouya;

    //ヤクザが落とす武器
    [SerializeField] GameObject[] YakuzaWeapons;

    //作ったヤクザ（DestroyMobで消す）
    GameObject[] DestroyObj = new GameObject[100];
}
