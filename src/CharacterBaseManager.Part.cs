/*
 * Holds mob body arrays for eight clothing kinds, from swimwear to track. Boy and girl arrays list
 * the kinds in the same order.
 */
using UnityEngine;

public partial class CharacterBaseManager
{
    //モブの体（服の種類ごと、男子はID-8、女子はIDの番号）
    [SerializeField] GameObject[] MobBody_BoySwim;
    /// <summary>
    /// Each array is one clothing kind, so picking a body means choosing the array by kind and sex
    /// and then indexing by ID.
    /// </summary>
    [SerializeField] GameObject[] MobBody_BoyA;
    [SerializeField] GameObject[] MobBody_BoyB;
    [SerializeField] GameObject[] MobBody_BoyBallet;
    [SerializeField] GameObject[] MobBody_BoyGym;
    [SerializeField] GameObject[] MobBody_BoyBaske;
    [SerializeField] GameObject[] MobBody_BoyBaseBall;
    [SerializeField] GameObject[] MobBody_BoyRikujo;
    [SerializeField] GameObject[] MobBody_GirlSwim;
    [SerializeField] GameObject[] MobBody_GirlA;
    [SerializeField] GameObject[] MobBody_GirlB;
    [SerializeField] GameObject[] MobBody_GirlBallet;
    [SerializeField] GameObject[] MobBody_GirlGym;
    [SerializeField] GameObject[] MobBody_GirlBaske;
    [SerializeField] GameObject[] MobBody_GirlBaseBall;
    [SerializeField] GameObject[] MobBody_GirlRikujo;
}
