/*
 * Rosters of scene characters grouped by class, teacher role and other mob kinds; SystemManager
 * reads the class arrays to sort students by CharacterStatus.Sex and hides or restores the
 * Teachers, Clerks, Polices and MobOthers arrays as groups.
 */
using UnityEngine;

public partial class StudentManager
{
    //クラスごとの生徒
    public GameObject[] Students1_1;
    public GameObject[] Students1_2;
    public GameObject[] Students2_1;
    public GameObject[] Students2_2;
    public GameObject[] Students3_1;
    public GameObject[] Students3_2;

    //先生
    public GameObject Teacher_Kokugo;
    public GameObject Teacher_Kokugo2;
    public GameObject Teacher_Eigo;
    public GameObject Teacher_Rika;
    public GameObject Teacher_Sugaku;
    public GameObject Teacher_Ongaku;
    public GameObject Teacher_Kateika;
    public GameObject Teacher_PC;
    public GameObject Teacher_TaiikuMan1;
    public GameObject Teacher_TaiikuWoMan1;
    public GameObject Teacher_Kyoto;
    public GameObject[] Teachers;

    //店員・警官・その他のモブ
    public GameObject[] Clerks;
    public GameObject[] Polices;
    public GameObject[] MobOthers;
}
