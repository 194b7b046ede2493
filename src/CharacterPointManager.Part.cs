/*
 * Keeps the dummy prototype and an array of the dummies made from it.
 */
using UnityEngine;

public partial class CharacterPointManager
{
    //ダミーの元と、作成したダミー
    [SerializeField] GameObject Dummy;
    GameObject[] DummyObj;
}
