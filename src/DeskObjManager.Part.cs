/*
 * Declares one inspector-set object for each desk item kind, covering stationery, food, drinks,
 * cutlery and a dumbbell, plus a separate hidden dumbbell.
 */
using UnityEngine;

public partial class DeskObjManager
{
    //Typeごとに出すオブジェクト
    [SerializeField] GameObject Enpitu;
    /// <summary>
    /// Each field is the object used for one Type value, so adding a type needs a matching field
    /// here.
    /// </summary>
    [SerializeField] GameObject SmartPhone;
    [SerializeField] GameObject Note;
    [SerializeField] GameObject Book;
    [SerializeField] GameObject Onigiri;
    [SerializeField] GameObject Bentou;
    [SerializeField] GameObject Sandwich;
    [SerializeField] GameObject YakisobaPan;
    [SerializeField] GameObject Coffee;
    [SerializeField] GameObject Greentea;
    [SerializeField] GameObject Hasi;
    [SerializeField] GameObject Knife;
    [SerializeField] GameObject Fork;
    [SerializeField] GameObject Spoon;
    [SerializeField] GameObject Danberu;

    //隠しダンベル
    [SerializeField] GameObject HideDanberu;
}
