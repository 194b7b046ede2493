/*
 * Builds and edits two dressable characters, index 0 and 1 in every per-character array, by
 * instantiating clothing, face, hair, glasses and hair accessory prefabs and caching them in
 * [character, item] grids, so a part is created once and later re-shown. A face hangs from the
 * clothing model's head bone and the other head parts hang from the face, with hand-tuned local
 * offsets picked per item, character and face by the PosSet methods. Colors are integer codes kept
 * in per-item tables (-1 unset), turned into colors by GetChangeColor and written to EditingMate,
 * the material the last Change or EditingMaterialSet call selected. Save and Load persist choices
 * through ES2, and MakeTPC_Ready then MakeTPC move the finished faces onto play models before the
 * manager destroys itself.
 */
using DG.Tweening;
using System.Collections.Generic;
using System;
using UnityEngine;

public partial class CharaMakeManager : MonoBehaviour
{
    /// <summary>
    /// Singleton handle assigned in Awake; the last CharaMakeManager to wake replaces any earlier
    /// one.
    /// </summary>
    public static CharaMakeManager Instance;
    /// <summary>
    /// Display names for characters 0 and 1. SetName overwrites the current character's entry, Save
    /// and Load persist each entry under that character's key, and the name box shows it through
    /// Localize.FindName.
    /// </summary>
    [SerializeField]
    public string[] Cname = new string[] { "Kenta Mori", "Aya Sato" };//名前
    /// <summary>
    /// Per-character flag that SetName sets to true and that is persisted next to the name, so it
    /// records whether the name was edited.
    /// </summary>
    public bool[] CnameChange = new bool[2];
    /// <summary>
    /// Save slot number that goes into every per-character ES2 key through SlotStr; 0 gives
    /// "_Slot0".
    /// </summary>
    int Slot = 0;

    /// <summary>
    /// Kind of part a color code belongs to. ChangeColor uses it to choose the table the code is
    /// recorded in, and None lets ChangeColor infer the kind from the open editor canvas.
    /// </summary>
    public enum Type
    {
        None,
        Cloth,
        Face,
        Hair,
        Glasses,
        HairAcce

    };

    /// <summary>
    /// Names the ability descriptions, matching the Setumei_* objects that CheckClothAbility and
    /// AbilitySetumeiReset switch on and off.
    /// </summary>
    public enum Setumei
    {
        SpecialAttack,
        NoWeapons,
        AttackPower,
        JumpPower,
        MoveSpeed,
        LifeUp

    };

    /// <summary>
    /// Resources paths of the clothing prefabs, row = character, column = clothing index. Awake
    /// fills row 0 from ClothStrBoy and row 1 from ClothStrGirl; MakeTPC replaces "Make" with
    /// "Player" in the same path to load the play model.
    /// </summary>
    string[,] ClothStrs = new string[2, 20];
    /// <summary>
    /// Source of row 0, 17 entries; empty strings hold an index without a path. Entries 4 and 5
    /// here and in ClothStrGirl point at the same CharaMakeBoy prefabs, which ChangeClothing scales
    /// to 0.87 when character 1 wears them.
    /// </summary>
    string[] ClothStrBoy = new string[] {
        "CharaMakeBoy/Boku(Make",
        "",
        "CharaMakeBoy/swim_otoko(Make",
        "CharaMakeBoy/enji_otoko (Make",
        "CharaMakeBoy/costume_dog(Make",
        "CharaMakeBoy/cosutume_cat(Make",
        "CharaMakeBoy/sentai_otoko(Make",
        "CharaMakeBoy/MobMan_Hakutyou2(Make",
        "",
        "",
        "",
        "",
        "CharaMakeBoy/taxido_otoko(Make",
        "",
        "CharaMakeBoy/otoko_shifuku_tshirts(Make",
        "CharaMakeBoy/otoko_shifuku_tanpan(Make",
        "",
        };
    /// <summary>
    /// Source of row 1, 14 entries, so columns 14 to 19 of that row keep the null they start with.
    /// </summary>
    string[] ClothStrGirl = new string[] {
        "CharaMakeGirl/tamakiItokoBody(Make",
        "CharaMakeGirl/MobGirlGymCloth(Make",
        "CharaMakeGirl/Girl_SwimSchool(Make",
        "CharaMakeGirl/2_enji_f(Make",
        "CharaMakeBoy/costume_dog(Make",
        "CharaMakeBoy/cosutume_cat(Make",
        "CharaMakeGirl/2_sentai(Make",
        "CharaMakeGirl/MobGirl_Hakutyou(Make",
        "CharaMakeGirl/MobGirl_Nurse (Make",
        "",
        "",
        "",
        "CharaMakeGirl/2_sifuku_red_onepi 1 (Make",
        "CharaMakeGirl/2_sifuku_white_brausu (Make",
        };
    /// <summary>
    /// Hair prefabs per character: Hair[c].List[n] is hair n of character c, instantiated on demand
    /// by MakeBaseChara and ChangeHair.
    /// </summary>
    [SerializeField]
    public List<ValueList> Hair = new List<ValueList>(6);
    /// <summary>
    /// Instance cache for hair, indexed [character, hair]. A null cell means that hair has never
    /// been created; otherwise the stored object is re-parented and re-shown instead of being
    /// instantiated again.
    /// </summary>
    public GameObject[,] HairI = new GameObject[6, 50];

    /// <summary>
    /// Face prefabs per character, read like Hair; ChangeFace wraps its index at the length of
    /// Face[c].List.
    /// </summary>
    [SerializeField]
    public List<ValueList> Face = new List<ValueList>(6);
    /// <summary>
    /// Face instance cache [character, face]; each face is renamed "face" when created.
    /// </summary>
    public GameObject[,] FaceI = new GameObject[6, 50];

    /// <summary>
    /// Update returns early while this list is null.
    /// </summary>
    [SerializeField]
    public List<ValueList> Clothing = new List<ValueList>(6);
    /// <summary>
    /// Clothing instance cache [character, clothing]. The cell at ClothNum[CharaNum] is the visible
    /// body, and its Animator supplies the head bone the face is parented to.
    /// </summary>
    public GameObject[,] ClothingI = new GameObject[6, 50];

    [SerializeField]
    public List<ValueList> ClothingTPC = new List<ValueList>(6);

    /// <summary>
    /// Lock flags per item index, true meaning locked. Awake allocates and defaults them,
    /// LoadUnLock may replace them with saved arrays, and the GetisLock, Unlock and ReLock methods
    /// read and flip them.
    /// </summary>
    [SerializeField]
    bool[] LockHairGirl;
    [SerializeField]
    bool[] LockHairBoy;
    [SerializeField]
    bool[] LockClothingGirl;
    [SerializeField]
    bool[] LockFaceGirl;
    [SerializeField]
    bool[] LockFaceBoy;
    [SerializeField]
    bool[] LockClothingBoy;

    /// <summary>
    /// Accessory and glasses locks are shared by both characters, unlike the per-character hair and
    /// clothing locks above.
    /// </summary>
    [SerializeField]
    bool[] LockHairAcce;
    [SerializeField]
    bool[] LockGlasses;

    /// <summary>
    /// Hair accessory prefabs shared by both characters. A null entry stands for wearing none:
    /// ChangeHairAcce then hides the current accessory and records index 0.
    /// </summary>
    public List<GameObject> HairAcce = new List<GameObject>();
    /// <summary>
    /// Hair accessory instance cache [character, accessory].
    /// </summary>
    public GameObject[,] HairAcceI = new GameObject[6, 50];

    /// <summary>
    /// Glasses prefabs shared by both characters. A null entry means no glasses; ChangeGlasses
    /// treats it like the empty accessory, and GlassesPosSet returns on it.
    /// </summary>
    public List<GameObject> Glasses = new List<GameObject>();
    /// <summary>
    /// Glasses instance cache [character, glasses].
    /// </summary>
    public GameObject[,] GlassesI = new GameObject[6, 50];


    /// <summary>
    /// Up to three extra objects of the current clothing, filled by ClothOptionPosSet from its
    /// MaterialChangeColorInfo: slot 0 hair accessory, 1 mask, 2 body accessory. A slot stays null
    /// when the clothing has no such object.
    /// </summary>
    public GameObject[] ClothOption;

    /// <summary>
    /// Local position and scale each face had on its make-scene head bone. MakeTPC_Ready captures
    /// them and MakeTPC restores them after parenting the face to the play model's head bone.
    /// </summary>
    public Vector3[] FaceTPCPos = new Vector3[10];
    public Vector3[] FaceTPCScale = new Vector3[10];
    /// <summary>
    /// Matching local rotation, captured and restored together with the position and scale above.
    /// </summary>
    Quaternion[] FaceTPCQ = new Quaternion[10];

    /// <summary>
    /// Faces handed over to the play models, indexed by character; MakeTPC_Ready fills slots 0 and
    /// 1.
    /// </summary>
    public GameObject[] FaceTPC;

    /// <summary>
    /// Index of the character being edited, 0 or 1 (ChangeGender wraps it). Nearly every method
    /// reads its arrays at this index, so it must be set before they are called.
    /// </summary>
    public int CharaNum = 1;

    /// <summary>
    /// Selected item indexes per character, read at CharaNum. Save writes each array whole, and
    /// Load reads back only element cnum and applies it through the Change methods.
    /// </summary>
    [HideInInspector]
    public int[] ClothNum = new int[6];
    int[] FaceNum= new int[6];
    int[] HairNum= new int[6];
    int[] HairColor = new int[6];
    int[] GlassesNum= new int[6];
    int[] HairAcceNum= new int[6];
    int[] AcceNum= new int[6];
    int[] EyeColorNum = new int[6];

    /// <summary>
    /// Color codes per item and material column, [item, material]. Start creates them at 30×3 for
    /// clothing and hair and 20×3 for glasses and accessories, with every cell -1 for unset.
    /// Clothing and hair have a separate table per character.
    /// </summary>
    public int[,] ClothMateColorBoy;
    public int[,] ClothMateColorGirl;
    public int[,] HairMateColorBoy;
    public int[,] HairMateColorGirl;
    public int[,] GlassMateColor;
    public int[,] AcceMateColor;

    /// <summary>
    /// All materials of the part being recolored, taken from its MaterialChangeColorInfo;
    /// ChangeEditingMaterial picks entry 0 or 1.
    /// </summary>
    Material[] m_Mate;
    /// <summary>
    /// Material that ChangeColor and ChangeEyeMate write to. It is shared state: whichever of
    /// CheckClothingMate, ChangeHair, ChangeGlasses, ChangeHairAcce or the EditingMaterialSet
    /// methods ran last decides what gets recolored.
    /// </summary>
    Material EditingMate;

    float MouseXpre;
    /// <summary>
    /// Humanoid bone faces attach to, on the make-scene bodies and on the play models alike.
    /// </summary>
    HumanBodyBones HeadBone = HumanBodyBones.Head;
    /// <summary>
    /// Head bone of the current body, found by GetCharaHeadTrm and used by MakeBaseChara as the
    /// face's parent.
    /// </summary>
    Transform Headtrm;

    [SerializeField]
    Transform HideTarget;

    /// <summary>
    /// Camera look-at targets per character, one for the face view and one for the body view.
    /// </summary>
    [SerializeField]
    Transform[] CameraTargetFace;
    [SerializeField]
    Transform[] CameraTargetBody;


    /// <summary>
    /// CharaNum at the moment MakeTPC_Ready ran; character 0's face is hidden there unless this
    /// value was 0.
    /// </summary>
    int StartCharaNum;

    /// <summary>
    /// Counts MakeTPC calls. When the count reaches MakeTPCDestroyMax (2), this manager destroys
    /// its own game object.
    /// </summary>
    int MakeTPCDestroyCnt;
    int MakeTPCDestroyMax = 2;

    /// <summary>
    /// Clothing materials captured by MakeTPC_Ready, at most two per character, which MakeTPC
    /// recolors from the stored codes.
    /// </summary>
    List<Material> ClothMateBoy = new List<Material>();
    List<Material> ClothMateGirl = new List<Material>();

    /// <summary>
    /// Sets the singleton and builds the clothing path table and the default lock flags. The loop
    /// covers the first 20 indexes, the length of LockHairGirl. Index 0 of every flagged array is
    /// open; index 1 is open for hair and clothing but locked for accessories and glasses; later
    /// indexes start locked.
    /// </summary>
    void Awake()
    {
        Instance = this;
        Time.timeScale = 1;
        for (int s = 0; s < ClothStrBoy.GetLength(0); s++)
        {
            ClothStrs[0, s] = ClothStrBoy[s];
        }
        for (int s = 0; s < ClothStrGirl.GetLength(0); s++)
        {
            ClothStrs[1, s] = ClothStrGirl[s];
        }
        LockHairGirl = new bool[20];
        LockHairBoy = new bool[20];
        LockClothingGirl = new bool[30];
        LockFaceGirl  = new bool[20];
        LockFaceBoy  = new bool[20];
        LockClothingBoy = new bool[30];
        LockHairAcce = new bool[20];
        LockGlasses = new bool[20];
        for (int i = 0; i < LockHairGirl.GetLength(0); i++)
        {
            if (i == 0)
            {
                LockHairGirl[i] = false;
                LockHairBoy[i] = false;
                LockClothingGirl[i] = false;
                LockClothingBoy[i] = false;
                LockHairAcce[i] = false;
                LockGlasses[i] = false;
            }

            else if (i == 1)
            {
                LockHairGirl[i] = false;
                LockHairBoy[i] = false;
                LockClothingGirl[i] = false;
                LockClothingBoy[i] = false;
                LockHairAcce[i] = true;
                LockGlasses[i] = true;
            }

            else
            {
                LockHairGirl[i] = true;
                LockHairBoy[i] = true;
                LockClothingGirl[i] = true;
                LockClothingBoy[i] = true;
                LockHairAcce[i] = true;
                LockGlasses[i] = true;
            }
        }

        // The menu instance is created and asked to check relocks only after the lock arrays above
        // exist.
        AMenu.CreateInstance();
        AMenu.mInstance.checkRelock();
    }

    /// <summary>
    /// Survives scene loads, fills every color table with -1, then builds the starting character
    /// and applies its saved look. The -1 fill must come before Load, which may replace the tables,
    /// and before ChangeClothing, which seeds a clothing's start colors only while its column 0 is
    /// still -1.
    /// </summary>
    void Start()
    {
        DontDestroyOnLoad(this);
        Debug.Log("CharaMakeManager Start() :アバター画面だけじゃなくて、LoadGameLaunchでも呼ばれる");

        ClothMateColorBoy = new int[30, 3];
        ClothMateColorGirl = new int[30, 3];
        HairMateColorBoy = new int[30, 3];
        HairMateColorGirl = new int[30, 3];
        AcceMateColor = new int[20, 3];
        GlassMateColor = new int[20, 3];
        for (int i = 0; i < ClothMateColorBoy.GetLength(0); i++)
        {
            for (int n = 0; n < ClothMateColorBoy.GetLength(1); n++)
            {
                ClothMateColorBoy[i, n] = -1;
            }
        }
        for (int i = 0; i < ClothMateColorGirl.GetLength(0); i++)
        {
            for (int n = 0; n < ClothMateColorGirl.GetLength(1); n++)
            {
                ClothMateColorGirl[i, n] = -1;
            }
        }
        for (int i = 0; i < HairMateColorBoy.GetLength(0); i++)
        {
            for (int n = 0; n < HairMateColorBoy.GetLength(1); n++)
            {
                HairMateColorBoy[i, n] = -1;
            }
        }
        for (int i = 0; i < HairMateColorGirl.GetLength(0); i++)
        {
            for (int n = 0; n < HairMateColorGirl.GetLength(1); n++)
            {
                HairMateColorGirl[i, n] = -1;
            }
        }
        for (int i = 0; i < AcceMateColor.GetLength(0); i++)
        {
            for (int n = 0; n < AcceMateColor.GetLength(1); n++)
            {
                AcceMateColor[i, n] = -1;
            }
        }
        for (int i = 0; i < GlassMateColor.GetLength(0); i++)
        {
            for (int n = 0; n < GlassMateColor.GetLength(1); n++)
            {
                GlassMateColor[i, n] = -1;
            }
        }

        // ClothOption must exist before Load, whose ChangeClothing call fills it through
        // ClothOptionPosSet.
        ClothOption =new GameObject[3];
        FaceTPC = new GameObject[10];
        // The body, face and hair of CharaNum are built first, because Load's Change calls expect
        // the current cells to be non-null.
        MakeBaseChara();
        Load(CharaNum);


        // Shows the clothing panel and refreshes its buttons for the current character when the
        // editing canvas exists.
        if (CharaMakeCanvasManager.Instance != null)
        {
            CharaMakeCanvasManager.Instance.ShowCloth();
            CharaMakeCanvasManager.Instance.ButtonRefresh("Cloth", CharaNum);
        }
        // Fills the name box with the localized form of the current character's name.
        if (InputManager.Instance != null)InputManager.Instance.inputField.text = Localize.Instance.FindName(Cname[CharaNum]);
        Debug.Log("Girl ChA  Color" + 0 + " ="+ GetChangeColor(ClothMateColorGirl[ClothNum[1], 0]));
    }

    /// <summary>
    /// Creates the current character's body, face and hair where their cells are empty, then wires
    /// them: face under the body's head bone, hair under the face, and both positioned. The body
    /// always loads from clothing path 0 but is stored at ClothNum[CharaNum], which is 0 until a
    /// clothing is chosen. At the end Eye points at the face's child named "pupil", which
    /// ChangeEyeMate tints.
    /// </summary>
    void MakeBaseChara()
    {


        if (ClothingI[CharaNum, ClothNum[CharaNum]] == null)    
        {
            ClothingI[CharaNum, ClothNum[CharaNum]] = Instantiate(Resources.Load(ClothStrs[CharaNum, 0]))as GameObject;
            ClothingI[CharaNum, ClothNum[CharaNum]].transform.SetPositionAndRotation(Vector3.zero, Quaternion.identity);
            ClothingI[CharaNum, ClothNum[CharaNum]].SetActive(true);
        }
        // The head bone can only be looked up once the body exists, and it must be known before
        // the face is parented to it.
        GetCharaHeadTrm();
        if (FaceI[CharaNum, FaceNum[CharaNum]] == null)
        {
            FaceI[CharaNum, FaceNum[CharaNum]] = Instantiate(Face[CharaNum].List[0]);
            FaceI[CharaNum, FaceNum[CharaNum]].name = "face";
        }
        FaceI[CharaNum, FaceNum[CharaNum]].transform.SetParent(Headtrm);
        if (HairI[CharaNum, HairNum[CharaNum]] == null)
        {
            HairI[CharaNum, HairNum[CharaNum]] = Instantiate(Hair[CharaNum].List[0]);
        }
        // Hair follows the face, so moving or swapping the face carries the hair with it.
        HairI[CharaNum, HairNum[CharaNum]].transform.SetParent(FaceI[CharaNum, FaceNum[CharaNum]].transform);
        // FacePosSet takes the clothing index because the face offset depends on which outfit the
        // body wears.
        FacePosSet(ClothNum[CharaNum]);
        HairPosSet(HairNum[CharaNum]);
        FaceI[CharaNum, FaceNum[CharaNum]].SetActive(true);
        HairI[CharaNum, HairNum[CharaNum]].SetActive(true);
        Eye = FaceI[CharaNum, FaceNum[CharaNum]].transform.Find("pupil").gameObject;
    }
    /// <summary>
    /// Stores a new name for the current character and marks it changed; nothing reaches disk until
    /// Save.
    /// </summary>
    public void SetName(string str)
    {
        Cname[CharaNum] = str;
        CnameChange[CharaNum] = true;
    }
    /// <summary>
    /// Shows the ad banner when this object is enabled while the editing canvas exists; OnDisable
    /// hides it under the same condition.
    /// </summary>
    private void OnEnable()
    {
        if (CharaMakeCanvasManager.Instance != null)
        {
            if (AdmobManager.Instance != null) AdmobManager.Instance.AdmobBannerShow();
        }
    }
    private void OnDisable()
    {
        if (CharaMakeCanvasManager.Instance != null)
        {
            if (AdmobManager.Instance != null) AdmobManager.Instance.AdmobBannerHide();
        }
    }

    /// <summary>
    /// Switches editing to the other character (1 goes back to 0), hiding the old body first. The
    /// other character is built and loaded only the first time, detected by its empty clothing
    /// cell. Then it aims the camera at body or face depending on the open panel, re-selects the
    /// hair material on the hair panel, refreshes the panels, rebinds Eye to the new face and shows
    /// the new name.
    /// </summary>
    public void ChangeGender()
    {
        ClothingI[CharaNum, ClothNum[CharaNum]].SetActive(false);
        CharaNum++;
        if (CharaNum > 1) CharaNum = 0;
        // Load runs after CharaNum has changed because its Change calls act on CharaNum while it
        // indexes saved data by its argument, so the two must match.
        if (ClothingI[CharaNum, ClothNum[CharaNum]] == null)
        {
            MakeBaseChara();
            Load(CharaNum);
        }
        ClothingI[CharaNum, ClothNum[CharaNum]].SetActive(true);

            if (CharaMakeCanvasManager.Instance != null)
        {
            if (CharaMakeCanvasManager.Instance.isActiveCanvasCloth())
            {
                CameraTargetToBody();
            }
            else
            {
                CameraTargetToFace();
            }
        }


        if (CharaMakeCanvasManager.Instance != null)
        {
            if (CharaMakeCanvasManager.Instance.isActiveCanvasHair())
            {
                EditingMaterialSetHair(true);
            }
            if (CharaMakeCanvasManager.Instance.isActiveCanvasCloth())
            {
                CharaMakeCanvasManager.Instance.ShowCloth();
            }
            if (CharaMakeCanvasManager.Instance.isActiveCanvasHair())
            {
                CharaMakeCanvasManager.Instance.ShowHair();
            }
        }

        Eye = FaceI[CharaNum, FaceNum[CharaNum]].transform.Find("pupil").gameObject;

        if (CharaMakeCanvasManager.Instance != null)
        {
            ClothColorWindowRedraw();
        }

        if (InputManager.Instance != null) InputManager.Instance.inputField.text = Localize.Instance.FindName(Cname[CharaNum]);
        if (ButtonMate2 != null) ButtonMate2.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }


    /// <summary>
    /// Detaches both characters' current faces from their make-scene bodies and keeps them across
    /// scene loads, with their local transforms, for MakeTPC. The loop condition allows a single
    /// pass, but the body handles character 0, increments cnum and handles character 1, so that
    /// pass covers both. It also captures up to two clothing materials per character for MakeTPC to
    /// recolor.
    /// </summary>
    public void MakeTPC_Ready()
    {
        Debug.Log("MakeTPC_Ready() BEGIN");
        Debug.Log("Girl z  Color" + 0 + " =" + GetChangeColor(ClothMateColorGirl[ClothNum[1], 0]));

        if (AdmobManager.Instance != null) AdmobManager.Instance.AdmobBannerHide();
        StartCharaNum = CharaNum;

        for (int cnum = 0; cnum < 1; cnum++)
        {

            // Start builds only CharaNum, which defaults to 1, so character 0 may need building
            // here. This sets CharaNum to 0, where it stays, and hides the new body so only its
            // face is carried on.
            if (FaceI[cnum, FaceNum[cnum]] == null)
            {
                CharaNum = 0;
                MakeBaseChara();
                ClothingI[CharaNum, ClothNum[CharaNum]].SetActive(false);
            }

            // Local position, rotation and scale are read while the face is still under the head
            // bone, before SetParent(null) turns them into world values.
            FaceTPC[cnum] = FaceI[cnum, FaceNum[cnum]];
            FaceTPCPos[cnum] = FaceI[cnum, FaceNum[cnum]].transform.localPosition;
            FaceTPCQ[cnum] = FaceI[cnum, FaceNum[cnum]].transform.localRotation;
            FaceTPCScale[cnum] = FaceI[cnum, FaceNum[cnum]].transform.localScale;

            FaceTPC[cnum].transform.SetParent(null);
            // Character 0's face is hidden unless character 0 was the one being edited; character
            // 1's face is not hidden at its step.
            if (StartCharaNum != cnum) FaceTPC[cnum].SetActive(false);
            // Kept alive across the coming scene load; MakeTPC re-parents it to the play model.
            DontDestroyOnLoad(FaceTPC[cnum]);



            if (cnum == 0)
            {
                MaterialChangeColorInfo MInfo;
                MInfo = ClothingI[cnum, ClothNum[cnum]].GetComponent<MaterialChangeColorInfo>();
                if (MInfo != null)
                {
                    if (MInfo.m_mate != null)
                    {
                        if (MInfo.m_mate != null && MInfo.m_mate.GetLength(0) > 0)
                        {
                            ClothMateBoy.Add(MInfo.m_mate[0]);
                            if (MInfo.m_mate.GetLength(0) > 1)
                            {
                                ClothMateBoy.Add(MInfo.m_mate[1]);
                            }
                        }
                    }
                }
            }
            // Moves on to character 1 inside the same pass; the loop's own increment then makes
            // cnum 2 and ends it.
            cnum++;
            Debug.Log("Girl 0  Color" + 0 + " =" + GetChangeColor(ClothMateColorGirl[ClothNum[cnum], 0]));
            {
                MaterialChangeColorInfo MInfo;
                MInfo = ClothingI[cnum, ClothNum[cnum]].GetComponent<MaterialChangeColorInfo>();
                if (MInfo != null)
                {
                    if (MInfo.m_mate != null)
                    {
                        if (MInfo.m_mate != null && MInfo.m_mate.GetLength(0) > 0)
                        {
                            ClothMateGirl.Add(MInfo.m_mate[0]);
                            if (MInfo.m_mate.GetLength(0) > 1)
                            {
                                ClothMateGirl.Add(MInfo.m_mate[1]);
                            }
                        }
                    }
                }
            }
            FaceTPC[cnum] = FaceI[cnum, FaceNum[cnum]];
            FaceTPCPos[cnum] = FaceI[cnum, FaceNum[cnum]].transform.localPosition;
            FaceTPCQ[cnum] = FaceI[cnum, FaceNum[cnum]].transform.localRotation;
            FaceTPCScale[cnum] = FaceI[cnum, FaceNum[cnum]].transform.localScale;

            FaceTPC[cnum].transform.SetParent(null);
            DontDestroyOnLoad(FaceTPC[cnum]);

            Debug.Log("Girl 1 Color" + 0 + " =" + GetChangeColor(ClothMateColorGirl[ClothNum[cnum], 0]));
        }

        Debug.Log("MakeTPC_Ready() END");
    }

    /// <summary>
    /// Builds the play model for one character and moves its saved face onto it; MakeTPC_Ready must
    /// have run first. The model path is the make path with "Make" replaced by "Player", e.g.
    /// "CharaMakeBoy/taxido_otoko(Make" becomes "CharaMakeBoy/taxido_otoko(Player". Status is
    /// copied from SystemManager's ChangeCharacter entry, and the stored color codes are applied to
    /// the captured clothing materials.
    /// </summary>
    public void MakeTPC(int cnum)
    {
        Debug.Log("MakeTPC() BEGIN");
       // Counted at the start, so the call that brings the count to MakeTPCDestroyMax still
       // finishes its work before the manager is destroyed.
       MakeTPCDestroyCnt++;
        GameObject obj = Instantiate(Resources.Load(ClothStrs[cnum, ClothNum[cnum]].Replace("Make", "Player"), typeof(GameObject))) as GameObject;

        obj.GetComponent<CharacterStatus>().DeepCopy(SystemManager.Instance.ChangeCharacter[cnum].GetComponent<CharacterStatus>(), false, false);

        // The model outlives scene loads and is registered with DestroyManager when one exists.
        DontDestroyOnLoad(obj);
        if (DestroyManager.Instance != null) DestroyManager.Instance.AddDestroyObj(obj);
        obj.SetActive(true);

        Animator animator = obj.GetComponent<Animator>();
        Transform bone = animator.GetBoneTransform(HeadBone);

        // Re-shown first, because MakeTPC_Ready may have hidden this face.
        FaceTPC[cnum].SetActive(true);
        FaceTPC[cnum].transform.SetParent(bone);
        // Restores the transform captured in MakeTPC_Ready, so the face sits on the play model's
        // head bone the way it sat on the make-scene one.
        FaceTPC[cnum].transform.localPosition = FaceTPCPos[cnum];
        FaceTPC[cnum].transform.localRotation = FaceTPCQ[cnum];
        FaceTPC[cnum].transform.localScale = FaceTPCScale[cnum];
        // Material i takes column i of the row for this character's clothing; -1 cells leave the
        // material's color as it is.
        if(cnum==0)
        {
            for(int i=0;i< ClothMateBoy.Count;i++)
            {
                if (ClothMateColorBoy[ClothNum[cnum], i] != -1)
                {
                    ClothMateBoy[i].SetColor("_Color", GetChangeColor(ClothMateColorBoy[ClothNum[cnum], i]));
                    Debug.Log("Boy Color" + i + " =" + GetChangeColor(ClothMateColorBoy[ClothNum[cnum], i]));
                }
            }
        }
        if (cnum == 1)
        {
            for (int i = 0; i < ClothMateGirl.Count; i++)
            {
                if (ClothMateColorGirl[ClothNum[cnum], i] != -1)
                {
                    ClothMateGirl[i].SetColor("_Color", GetChangeColor(ClothMateColorGirl[ClothNum[cnum], i]));
                    Debug.Log("Girl Color" + i + " =" + GetChangeColor(ClothMateColorGirl[ClothNum[cnum], i]));
                }
            }
        }

        CharaMakeTPCManager.Instance.Characters[cnum] = obj;
        // An equality test, so with MakeTPCDestroyMax at 2 exactly the second call destroys this
        // object.
        if(MakeTPCDestroyCnt == MakeTPCDestroyMax)
        {
            Destroy(this.gameObject);
        }
        Debug.Log("MakeTPC() END");
    }
    /// <summary>
    /// Writes the choices under the key of character cnum. The index arrays are written whole, with
    /// both characters' entries, while the clothing color table is picked by cnum and the name
    /// fields take element cnum. The accessory and glasses color tables are shared and written
    /// whole. It ends by saving the lock flags under global keys.
    /// </summary>
    public void Save(int cnum)
    {
        string Key = GetKeyOption(cnum);
        ES2.Save(FaceNum, Key + "FaceNum");
        ES2.Save(ClothNum, Key + "ClothNum");
        ES2.Save(HairNum, Key + "HairNum");
        ES2.Save(HairColor, Key + "HairColor");
        ES2.Save(GlassesNum, Key + "GlassesNum");
        ES2.Save(HairAcceNum, Key + "HairAcceNum");
        ES2.Save(AcceNum, Key + "AcceNum");
        ES2.Save(EyeColorNum, Key + "EyeColorNum");

        if (cnum == 0) ES2.Save(ClothMateColorBoy, Key + "ClothMateColor");
        if (cnum == 1) ES2.Save(ClothMateColorGirl, Key + "ClothMateColor");
        Debug.Log("Girl CharaMakeSave cnum=" + cnum + " Color =" + GetChangeColor(ClothMateColorGirl[ClothNum[1], 0]));
        ES2.Save(AcceMateColor, Key + "AcceMateColor");
        ES2.Save(GlassMateColor, Key + "GlassMateColor");

        // Only character cnum's name and change flag are written.
        ES2.Save(Cname[cnum], Key + "Cname");
        ES2.Save(CnameChange[cnum], Key + "CnameChange");
        SaveUnlock();
    }

    /// <summary>
    /// Restores character cnum from ES2. Nothing is read unless the FaceNum key exists; then each
    /// optional key is read if present, and the saved indexes are replayed through the Change
    /// methods. Those methods act on CharaNum, so callers set CharaNum to cnum first. The hair
    /// color and eye color arrays replace the fields whole; the other arrays are only read at
    /// element cnum.
    /// </summary>
    public void Load(int cnum)
    {
        Debug.Log("Load cnum=" + cnum);
        string Key = GetKeyOption(cnum);
        string tag;

        tag = Key + "FaceNum";
        if (ES2.Exists(tag))
        {
            int[] faceNumData = ES2.LoadArray<int>(tag);
            tag = Key + "ClothNum";
            int[] clothNumData = null;
            if (ES2.Exists(tag))
            {
                clothNumData = ES2.LoadArray<int>(tag);
            }

            tag = Key + "HairNum";
            int[] hairNumData = null;
            if (ES2.Exists(tag))
            {
                hairNumData = ES2.LoadArray<int>(tag);
            }

            tag = Key + "HairColor";
            if (ES2.Exists(tag))
            {
                // Replaced whole; only element cnum is applied below.
                HairColor = ES2.LoadArray<int>(tag);
            }

            tag = Key + "GlassesNum";
            int[] glassesNumData = null;
            if (ES2.Exists(tag))
            {
                glassesNumData = ES2.LoadArray<int>(tag);
            }

            tag = Key + "HairAcceNum";
            int[] hairAcceNumData = null;
            if (ES2.Exists(tag))
            {
                hairAcceNumData = ES2.LoadArray<int>(tag);
            }

            tag = Key + "EyeColorNum";
            if (ES2.Exists(tag))
            {
                EyeColorNum = ES2.LoadArray<int>(tag);
            }


            // Both characters use the field name "ClothMateColor"; the per-character key prefix
            // keeps them apart, and cnum picks which table is filled.
            tag = Key + "ClothMateColor";
            if (cnum == 0 && ES2.Exists(tag))
            {
                ClothMateColorBoy = ES2.Load2DArray<int>(tag);
            }
            if (cnum == 1 && ES2.Exists(tag))
            {
                ClothMateColorGirl = ES2.Load2DArray<int>(tag);
            }
            Debug.Log("Girl CharaMakeLoad B cnum="+cnum+"  Color" + 0 + " =" + GetChangeColor(ClothMateColorGirl[6, 0]));

            tag = Key + "AcceMateColor";
            if (ES2.Exists(tag))
            {
                AcceMateColor = ES2.Load2DArray<int>(tag);
            }

            tag = Key + "GlassMateColor";
            if (ES2.Exists(tag))
            {
                GlassMateColor = ES2.Load2DArray<int>(tag);
            }


            tag = Key + "Cname";
            if (ES2.Exists(tag))
            {
                Cname[cnum] = ES2.Load<string>(tag);
            }

            tag = Key + "CnameChange";
            if (ES2.Exists(tag))
            {
                CnameChange[cnum] = ES2.Load<bool>(tag);
            }

            // ChangeHair returns early when the saved hair is already current, so the hair
            // material is selected separately afterwards before its color is applied.
            if (hairNumData != null)
            {
                ChangeHair(hairNumData[cnum]);
            }
            EditingMaterialSetHair(false);
            // An unset hair code of -1 makes ChangeColor return without touching the material.
            ChangeColor(HairColor[cnum], Type.Hair);

            if (glassesNumData != null)
            {
                // EditingMate is cleared so the null test after ChangeGlasses shows whether that
                // call selected a material. It only does so for a glasses index different from the
                // current one whose object has materials while ButtonMate1 exists; otherwise the
                // saved glasses color is not applied.
                EditingMate = null;
                ChangeGlasses(glassesNumData[cnum]);
                if (EditingMate != null)
                {
                    ChangeColor(GlassMateColor[glassesNumData[cnum], 0], Type.Glasses);

                }
            }
            else
            {
                // Without saved glasses, index 0 is requested; ChangeGlasses returns at once if 0
                // is already current.
                ChangeGlasses(0);
            }
            if (hairAcceNumData != null)
            {
                EditingMate = null;
                ChangeHairAcce(hairAcceNumData[cnum]);
                if (EditingMate != null)
                {
                    ChangeColor(AcceMateColor[hairAcceNumData[cnum], 0], Type.HairAcce);
                }
            }
            else
            {
                ChangeHairAcce(0);
            }
            // SetMate true makes the eye material the editing target before tinting; code 0 leaves
            // the material unchanged.
            ChangeEyeMate(EyeColorNum[cnum], true);

            // The face swap comes after hair, glasses and accessory are in place, because
            // ChangeFace moves all three onto the new face and repositions them for it.
            if (faceNumData[cnum] != FaceNum[cnum])
            {
                ChangeFace(faceNumData[cnum]);
            }
            // Clothing comes last so that FacePosSet, run inside ChangeClothing, positions the
            // face already chosen. The three calls after it select the clothing material, refresh
            // the ability notes and apply the stored colors.
            if (clothNumData != null)
            {
                ChangeClothing(clothNumData[cnum], false);
                CheckClothingMate(clothNumData[cnum]);
                CheckClothAbility(clothNumData[cnum]);
                ClothColorSet(clothNumData[cnum], cnum);
            }
            // The return sits inside the FaceNum branch; when no save exists, the lock flags also
            // keep their Awake defaults.
            LoadUnLock();
            return;

        }
    }

    public string SlotStr()
    {
        return "_Slot" + Slot;
    }


    /// <summary>
    /// Key prefix for one character, e.g. Cnum 1 with Slot 0 gives "_Chara1_Slot0"; Save and Load
    /// append the field name, as in "_Chara1_Slot0FaceNum".
    /// </summary>
    private string GetKeyOption(int Cnum)
    {
        return "_Chara" + Cnum + SlotStr();
    }



    /// <summary>
    /// Activates the current body and enables its Animator before asking for the head bone; it logs
    /// an error if the rig has no head mapped.
    /// </summary>
    public void GetCharaHeadTrm()
    {
        if (!ClothingI[CharaNum, ClothNum[CharaNum]].activeSelf) ClothingI[CharaNum, ClothNum[CharaNum]].SetActive(true);
        Animator animator = ClothingI[CharaNum, ClothNum[CharaNum]].GetComponent<Animator>();
        animator.enabled = true;
        Headtrm = animator.GetBoneTransform(HeadBone);
        if (Headtrm == null) Debug.LogError("Headtrm=null");
    }

    /// <summary>
    /// Refuses hair changes while the current body's name contains "sentai", playing the "buis"
    /// sound and showing a message when the message manager exists; otherwise returns true.
    /// </summary>
    public bool CanChangeHairCloth()
    {
        if (ClothingI[CharaNum, ClothNum[CharaNum]].name.IndexOf("sentai") >= 0)
        {
            SoundManager.Instance.PlaySe("buis");
            if (CanvasSystemMassageManager.Instance != null) CanvasSystemMassageManager.Instance.Show("Can not equip",2);

            return false;
        }
        else return true;
    }
    /// <summary>
    /// Same rule and feedback for glasses.
    /// </summary>
    public bool CanChangeGlassesCloth()
    {
        if (ClothingI[CharaNum, ClothNum[CharaNum]].name.IndexOf("sentai") >= 0)
        {
            SoundManager.Instance.PlaySe("buis");
            if (CanvasSystemMassageManager.Instance != null) CanvasSystemMassageManager.Instance.Show("Can not equip", 2);

            return false;
        }
        else return true;
    }
    /// <summary>
    /// Accessories are also refused for names containing "enji", which matches both characters'
    /// enji outfits ("enji_otoko", "2_enji_f").
    /// </summary>
    public bool CanChangeAcceCloth()
    {
        if (ClothingI[CharaNum, ClothNum[CharaNum]].name.IndexOf("sentai") >= 0 ||
            ClothingI[CharaNum, ClothNum[CharaNum]].name.IndexOf("enji") >= 0)
        {
            SoundManager.Instance.PlaySe("buis");
            if (CanvasSystemMassageManager.Instance != null) CanvasSystemMassageManager.Instance.Show("Can not equip", 2);

            return false;
        }
        else return true;
    }

    /// <summary>
    /// Swaps the current character's body to clothing clnum, unless it is already worn and Refresh
    /// is false. It builds the body on first use, moves face and hair onto the new head bone,
    /// positions the face and clothing extras, hides the old body and places the new one. ClothNum
    /// changes only after the old body is hidden, because the steps before read the old index. A
    /// clothing with no stored colors gets its start colors copied in.
    /// </summary>
    public void ChangeClothing(int clnum, bool Refresh = false)
    {
        if (clnum == ClothNum[CharaNum] && !Refresh)
        {
            return;
        }
        Debug.Log("CharaNum" + CharaNum + " ChangeClothing clnum=" + clnum+"本体入れ替え");
        Debug.Log("CharaNum" + CharaNum+ " Color 設定値 A="+ ClothMateColorGirl[ClothNum[CharaNum], 0]);
        if (ClothingI[CharaNum, clnum] == null)
        {
            ClothingI[CharaNum, clnum] = Instantiate(Resources.Load(ClothStrs[CharaNum, clnum], typeof(GameObject))) as GameObject;
            // Instances keep the prefab name plus "(Clone)", so "costume_dog" and "cosutume_cat"
            // match here at an index above 0. Only character 1 is scaled to 0.87 for these prefabs
            // it shares with character 0.
            if(ClothingI[CharaNum, clnum].name.IndexOf("_dog") > 0 || ClothingI[CharaNum, clnum].name.IndexOf("_cat") > 0)
            {
                if(CharaNum==1)ClothingI[CharaNum, clnum].transform.localScale = new Vector3(0.87f, 0.87f, 0.87f);
            }
        }
        // Selects the new clothing's first material for editing and sets up the material buttons
        // before anything else.
        CheckClothingMate(clnum);

        ClothingI[CharaNum, clnum].SetActive(true);

        Animator animator = ClothingI[CharaNum, clnum].GetComponent<Animator>();
        Transform bone = animator.GetBoneTransform(HeadBone);
        // The face moves to the new body's head bone with zero rotation and unit scale; FacePosSet
        // then sets its offset and scale.
        FaceI[CharaNum, FaceNum[CharaNum]].transform.SetParent(bone);
        FaceI[CharaNum, FaceNum[CharaNum]].transform.localRotation = Quaternion.Euler(0, 0, 0);
        FaceI[CharaNum, FaceNum[CharaNum]].transform.localScale = Vector3.one;
        // Hair is shown again here because FacePosSet hides it for character 1 in a "sentai"
        // outfit, so leaving that outfit brings the hair back.
        HairI[CharaNum, HairNum[CharaNum]].SetActive(true);

        FacePosSet(clnum);
        ClothOptionPosSet(clnum);
        // ClothNum still holds the old index at this point, so this hides the previous body.
        ClothingI[CharaNum, ClothNum[CharaNum]].SetActive(false);

        ClothingI[CharaNum, clnum].transform.position = ClothingI[CharaNum, ClothNum[CharaNum]].transform.position;
        ClothingI[CharaNum, clnum].transform.rotation = Quaternion.identity;
        // Bodies whose names contain "2_enji" sit at y 0.08 with scale 0.84; every other body is
        // placed at the origin.
        if(ClothingI[CharaNum, clnum].name.IndexOf("2_enji")>=0)
        {
            ClothingI[CharaNum, clnum].transform.position = new Vector3(0, 0.08f, 0);
            ClothingI[CharaNum, clnum].transform.localScale=new Vector3(0.84f, 0.84f, 0.84f);
        }
        else
        {
            ClothingI[CharaNum, clnum].transform.position = new Vector3(0, 0, 0);
        }

        ClothNum[CharaNum] = clnum;
        CheckClothAbility(clnum);

        // A -1 in column 0 means this clothing's colors were never set. All columns are then
        // filled from StartColorNum after SetStartColor, e.g. StartColorNum {12, 14} writes 12 and
        // 14 to columns 0 and 1 of the clothing's row.
        if (CharaNum == 0 && ClothMateColorBoy[ClothNum[CharaNum], 0] == -1)
        {
            MaterialChangeColorInfo MInfo = ClothingI[CharaNum, clnum].GetComponent<MaterialChangeColorInfo>();
            if (MInfo != null)
            {
                MInfo.SetStartColor();
                for (int i = 0; i < MInfo.StartColorNum.GetLength(0); i++)
                {
                    Debug.Log("CharaNum" + CharaNum+ " Color 設定値[" + i + "] =" + ClothMateColorBoy[ClothNum[CharaNum], i]);

                    ClothMateColorBoy[ClothNum[CharaNum], i] = MInfo.StartColorNum[i];
                    Debug.Log("CharaNum" + CharaNum+ "Color 初期値設定" + ClothMateColorBoy[ClothNum[CharaNum], i]);
                }
            }
        }
        if (CharaNum == 1 && ClothMateColorGirl[ClothNum[CharaNum], 0] == -1)
        {
            MaterialChangeColorInfo MInfo = ClothingI[CharaNum, clnum].GetComponent<MaterialChangeColorInfo>();
            if (MInfo != null)
            {
                MInfo.SetStartColor();
                for (int i = 0; i < MInfo.StartColorNum.GetLength(0); i++)
                {
                    Debug.Log("CharaNum" + CharaNum+ "Color 設定値[" + i + "] =" + ClothMateColorGirl[ClothNum[CharaNum], i]);

                    ClothMateColorGirl[ClothNum[CharaNum], i] = MInfo.StartColorNum[i];
                    Debug.Log("CharaNum" + CharaNum+ "Color 初期値設定" + ClothMateColorGirl[ClothNum[CharaNum], i]);
                }
            }
        }

    }

    /// <summary>
    /// Hides every ability note, then shows those whose name test matches clothing clnum of the
    /// current character: "sentai" shows attack power, "Hakutyo" shows special attack and no
    /// weapons, "taxido" shows the pistol note. The reset runs first even without a canvas manager,
    /// where it does nothing.
    /// </summary>
    public void CheckClothAbility(int clnum)
    {
        AbilitySetumeiReset();
        if (CharaMakeCanvasManager.Instance == null) return;
        if (ClothingI[CharaNum, clnum].name.IndexOf("sentai") >= 0)
        {
            CharaMakeCanvasManager.Instance.Setumei_AttackPower.SetActive(true);
        }
        if (ClothingI[CharaNum, clnum].name.IndexOf("Hakutyo") >= 0)
        {
            CharaMakeCanvasManager.Instance.Setumei_SpecialAttack.SetActive(true);
            CharaMakeCanvasManager.Instance.Setumei_NoWeapons.SetActive(true);
        }
        if (ClothingI[CharaNum, clnum].name.IndexOf("taxido") >= 0)
        {
            CharaMakeCanvasManager.Instance.Setumei_PistolUp.SetActive(true);
        }
    }

    /// <summary>
    /// Points EditingMate and m_Mate at clothing clnum's materials and sets up the material
    /// buttons. With two or more materials, button 1 is made non-clickable and button 2 clickable,
    /// which ChangeColor reads as material 0 being selected; with fewer, both buttons are hidden.
    /// The color panel is hidden first and shown again only when there is a material to color.
    /// </summary>
    public void CheckClothingMate(int clnum)
    {
        if (ScrollViewColor != null)
        {
            ScrollViewColor.SetActive(false);
        }
        MaterialChangeColorInfo MInfo = ClothingI[CharaNum, clnum].GetComponent<MaterialChangeColorInfo>();
        if (MInfo != null)
        {
            if (MInfo.m_mate != null)
            {
                if (MInfo.m_mate != null && MInfo.m_mate.GetLength(0) > 0)
                {
                    EditingMate = MInfo.m_mate[0];
                    m_Mate = MInfo.m_mate;
                    if (MInfo.m_mate.GetLength(0) > 1)
                    {
                        if (ButtonMate1 != null) ButtonMate1.SetActive(true);
                        if (ButtonMate1 != null) ButtonMate1.GetComponent<UnityEngine.UI.Button>().interactable = false;
                        if (ButtonMate2 != null) ButtonMate2.SetActive(true);
                        if (ButtonMate2 != null) ButtonMate2.GetComponent<UnityEngine.UI.Button>().interactable = true;
                    }
                    else
                    {
                        if (ButtonMate1 != null) ButtonMate1.SetActive(false);
                        if (ButtonMate2 != null) ButtonMate2.SetActive(false);
                    }

                    if (ScrollViewColor != null)
                    {
                        Debug.Log("CheckClothingMate true Cloth " + clnum);
                        ScrollViewColor.SetActive(true);
                    }
                }
                else
                {
                    if (ButtonMate1 != null) ButtonMate1.SetActive(false);
                    if (ButtonMate2 != null) ButtonMate2.SetActive(false);
                }
            }
        }
        else
        {
            if (ButtonMate1 != null) ButtonMate1.SetActive(false);
            if (ButtonMate2 != null) ButtonMate2.SetActive(false);
        }
    }

    /// <summary>
    /// Writes the stored color codes of character cnum's clothing to each material of clothing
    /// clnum that has a _Color property. Rows are chosen by ClothNum[cnum], so clnum should be the
    /// current clothing, as it is in Load. Any code GetChangeColor does not list, -1 included,
    /// gives black.
    /// </summary>
    public void ClothColorSet(int clnum,int cnum)
    {
        MaterialChangeColorInfo MInfo = ClothingI[cnum, clnum].GetComponent<MaterialChangeColorInfo>();
        if (MInfo != null)
        {
            if (MInfo.m_mate != null)
            {
                if (MInfo.m_mate != null && MInfo.m_mate.GetLength(0) > 0)
                {
                    for (int n = 0; n < MInfo.m_mate.GetLength(0); n++)
                    {
                        if (MInfo.m_mate[n].HasProperty("_Color"))
                        {
                            Debug.Log("ClothColorSet() cnum"+cnum+ " clnum=" + clnum +" Color="+GetChangeColor(ClothMateColorBoy[ClothNum[cnum], n]));
                            if (cnum == 0) MInfo.m_mate[n].SetColor("_Color", GetChangeColor(ClothMateColorBoy[ClothNum[cnum], n]));
                            if (cnum == 1) MInfo.m_mate[n].SetColor("_Color", GetChangeColor(ClothMateColorGirl[ClothNum[cnum], n]));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills ClothOption from the clothing's MaterialChangeColorInfo, clearing all three slots
    /// first. The "ninja" and "enji" offsets apply only to character 0, with different values when
    /// face 1 is worn; the "ninja" branch expects slots 0 and 1 to both be filled.
    /// </summary>
    public void ClothOptionPosSet(int clnum)
    {
        string cnm = ClothingI[CharaNum, clnum].name;
        ClothOption[0] = null;
        ClothOption[1] = null;
        ClothOption[2] = null;
        MaterialChangeColorInfo MInfo = ClothingI[CharaNum, clnum].GetComponent<MaterialChangeColorInfo>();
        if (MInfo != null)
        {
            if (MInfo.HairAcce != null)
            {
                ClothOption[0] = MInfo.HairAcce;
            }
            if (MInfo.Mask != null)
            {
                ClothOption[1] = MInfo.Mask;
            }
            if (MInfo.BodyAcce != null)
            {
                ClothOption[2] = MInfo.BodyAcce;
            }

            if (cnm.IndexOf("ninja") >= 0 && CharaNum == 0)
            {
                ClothOption[0].transform.localPosition = new Vector3(0f, 0.0738f, 0.0393f);
                ClothOption[0].transform.localScale = new Vector3(1f, 1f, 1f);
                ClothOption[1].transform.localPosition = new Vector3(0, -0.0543f, 0.1051f);
                ClothOption[1].transform.localScale = new Vector3(1.03f, 1f, 1f);

                if (FaceNum[CharaNum] ==1)
                {
                    ClothOption[0].transform.localPosition = new Vector3(0f, 0.0803f, 0.0306f);
                    ClothOption[0].transform.localScale = new Vector3(1.1f, 1.2f, 1.2f);
                    ClothOption[1].transform.localPosition = new Vector3(0, -0.072f, 0.1204f);
                    ClothOption[1].transform.localScale = new Vector3(1.12f, 1f, 0.9f);

                };
            }

            if (cnm.IndexOf("enji") >= 0 && CharaNum == 0)
            {
                ClothOption[0].transform.localPosition = new Vector3(0, 0.1056f, -0.001f);
                ClothOption[0].transform.localScale = new Vector3(1.054f, 1.057f, 1.12f);
                if (FaceNum[CharaNum] == 1)
                {
                    ClothOption[0].transform.localPosition = new Vector3(0, 0.1132f, 0.0f);
                }
            }
        }
    }

    /// <summary>
    /// Replaces the current character's hair with hair hnum; with rtn true, asking for the current
    /// hair returns at once. The new hair takes the old hair's parent (the face), the old hair is
    /// detached and hidden, HairPosSet places the new one and HairNum is updated. The hair material
    /// becomes the editing target only while ButtonMate1 exists.
    /// </summary>
    public void ChangeHair(int hnum,bool rtn=true)
    {

        if (hnum == HairNum[CharaNum]& rtn == true)
        {
            Debug.Log("ChangeHair　同じなので戻す");
            return;
        }

        if (HairI[CharaNum, hnum] == null)
        {
            Debug.Log("ChangHair Instantiate Hair[" + CharaNum + "].List[" + hnum + "]");
            HairI[CharaNum, hnum] = Instantiate(Hair[CharaNum].List[hnum]);
        }
        HairI[CharaNum, hnum].SetActive(true);
        HairI[CharaNum, hnum].transform.SetParent(HairI[CharaNum, HairNum[CharaNum]].transform.parent);
        HairI[CharaNum, hnum].transform.localPosition = Vector3.zero;
        HairI[CharaNum, hnum].transform.localRotation = Quaternion.Euler(0, 0, 0);
        HairI[CharaNum, hnum].transform.localScale = new Vector3(1, 1, 1);

        HairI[CharaNum, HairNum[CharaNum]].transform.SetParent(null);
        HairI[CharaNum, HairNum[CharaNum]].SetActive(false);

        // HairPosSet reads FaceNum and its hnum argument, not HairNum, so it can run before the
        // index update.
        HairPosSet(hnum);
        HairNum[CharaNum] = hnum;

        MaterialChangeColorInfo MInfo = HairI[CharaNum, hnum].GetComponent<MaterialChangeColorInfo>();
        if (MInfo != null)
        {
            if (ButtonMate1 != null)
            {
                if (MInfo.m_mate != null)
                {
                    if (MInfo.m_mate != null && MInfo.m_mate.GetLength(0) > 0)
                    {
                        EditingMate = MInfo.m_mate[0];
                        m_Mate = MInfo.m_mate;
                        if (MInfo.m_mate.GetLength(0) > 1)
                        {
                            ButtonMate1.SetActive(true);
                            ButtonMate1.GetComponent<UnityEngine.UI.Button>().interactable = false;
                            ButtonMate2.SetActive(true);
                            if (ButtonMate2 != null) ButtonMate2.GetComponent<UnityEngine.UI.Button>().interactable = true;
                        }
                        else
                        {
                            ButtonMate1.SetActive(false);
                            ButtonMate2.SetActive(false);
                        }
                        ScrollViewColor.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Swaps the current character's glasses to gnum and returns at once if gnum is already
    /// current. The new glasses hang from the current face with a reset transform before
    /// GlassesPosSet places them, and the previous pair is detached and hidden.
    /// </summary>
    public void ChangeGlasses(int gnum)
    {
        if (gnum == GlassesNum[CharaNum]) return;

        GameObject before = null;
        if (GlassesI[CharaNum, GlassesNum[CharaNum]] != null)
        {
            before = GlassesI[CharaNum, GlassesNum[CharaNum]];
        }


        // A null prefab entry records index 0, not gnum, and also hides the color panel and
        // material buttons.
        if (Glasses[gnum] == null)//眼鏡なし
        {
            if (before != null)
            {
                before.transform.SetParent(null);
                before.SetActive(false);
            }
            GlassesNum[CharaNum] = 0;
            ShowColor(false);
            return;
        }

        if (GlassesI[CharaNum, gnum] == null)
        {
            GlassesI[CharaNum, gnum] = Instantiate(Glasses[gnum]);
        }
        GameObject GlassesCurrent = GlassesI[CharaNum, gnum];

        GlassesCurrent.SetActive(true);
        // Glasses hang from the current face so ChangeFace can carry them over.
        GlassesCurrent.transform.SetParent(FaceI[CharaNum, FaceNum[CharaNum]].transform);
        GlassesCurrent.transform.localPosition = Vector3.zero;
        GlassesCurrent.transform.localRotation = Quaternion.Euler(0, 0, 0);
        GlassesCurrent.transform.localScale = new Vector3(1, 1, 1);

        if (before != null)
        {
            before.transform.SetParent(null);
            before.SetActive(false);
        }
        GlassesPosSet(gnum);
        GlassesNum[CharaNum] = gnum;

        // Without a MaterialChangeColorInfo the color panel is hidden; with one, its first
        // material becomes the editing target, but only while ButtonMate1 exists.
        MaterialChangeColorInfo MInfo = GlassesCurrent.GetComponent<MaterialChangeColorInfo>();
        if (MInfo != null)
        {
            if (ButtonMate1 != null)
            {
                if (MInfo.m_mate != null)
                {
                    if (MInfo.m_mate != null && MInfo.m_mate.GetLength(0) > 0)
                    {
                        EditingMate = MInfo.m_mate[0];
                        m_Mate = MInfo.m_mate;
                        if (MInfo.m_mate.GetLength(0) > 1)
                        {
                            ButtonMate1.SetActive(true);
                            ButtonMate1.GetComponent<UnityEngine.UI.Button>().interactable = false;
                            ButtonMate2.SetActive(true);
                            if (ButtonMate2 != null) ButtonMate2.GetComponent<UnityEngine.UI.Button>().interactable = true;
                        }
                        else
                        {
                            ButtonMate1.SetActive(false);
                            ButtonMate2.SetActive(false);
                        }
                        ScrollViewColor.SetActive(true);
                    }
                }
            }
        }
        else
        {
            if (ButtonMate1 != null)
            {
                Debug.Log("CheckClothingMate ScrollViewColorFalse Glasses");
                ScrollViewColor.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Places glasses gnum for the current character and face. Blocks run in order and later ones
    /// overwrite earlier ones: gnum 2 and up first get common settings, then their own block, then
    /// for 2, 3 and 7 a final override for character 1 with face 1. E.g. gnum 3, character 1, face
    /// 1: the common block gives (0, 0.0305, 0.1059), 180° yaw, scale 0.34, then the last block
    /// moves it to (0, 0.049, 0.11).
    /// </summary>
    public void GlassesPosSet(int gnum)
    {
        if (Glasses[gnum] == null)//眼鏡なし
        {
            return;
        }
        GameObject GlassesCurrent = GlassesI[CharaNum, gnum];
        // Position restarts at the face origin; scale and rotation change only in the matching
        // blocks below.
        GlassesCurrent.transform.localPosition = new Vector3(0, 0, 0);
        Debug.Log("GlassesPosSet " + gnum );
        //丸メガネ
        if (gnum == 1)
        {
            if (CharaNum == 0)
            {
                GlassesCurrent.transform.localPosition = new Vector3(0f, -1.711f, 0f);
                GlassesCurrent.transform.localScale = new Vector3(1f, 1f, 1f);
                if (FaceNum[CharaNum] == 1)
                {
                    GlassesCurrent.transform.localPosition = new Vector3(0f,-1.711f, 0.015f);
                    GlassesCurrent.transform.localScale = new Vector3(1.1f, 1f, 1f);
                }
                if (FaceNum[CharaNum] == 2)
                {
                    GlassesCurrent.transform.localPosition = new Vector3(0f, -1.7041f, 0.0f);
                }
            }
            if (CharaNum == 1)
            {
                GlassesCurrent.transform.localPosition = new Vector3(0f, -1.7125f, -0.006f);
                GlassesCurrent.transform.localScale = new Vector3(0.9f, 1f, 1f);
                if (FaceNum[CharaNum] == 1)
                {
                    GlassesCurrent.transform.localPosition = new Vector3(0f, -1.696f, -0.023f);
                    GlassesCurrent.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }

        if (gnum >= 2)
        {
            if (CharaNum == 0)
            {
                GlassesCurrent.transform.localPosition = new Vector3(0f, 0.04f, 0.124f);
                GlassesCurrent.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                GlassesCurrent.transform.localScale = new Vector3(0.34f, 0.34f, 0.34f);
                if (FaceNum[CharaNum] == 1)
                {
                    GlassesCurrent.transform.localPosition = new Vector3(0f, 0.0333f, 0.1444f);
                    GlassesCurrent.transform.localScale = new Vector3(0.36f, 0.34f, 0.34f);
                }
            }
            if (CharaNum == 1)
            {
                GlassesCurrent.transform.localPosition = new Vector3(0f, 0.0305f, 0.1268f);
                GlassesCurrent.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                GlassesCurrent.transform.localScale = new Vector3(0.34f, 0.34f, 0.34f);
                if (FaceNum[CharaNum] == 1)
                {
                    GlassesCurrent.transform.localPosition = new Vector3(0f, 0.0305f, 0.1059f);
                }
            }
        }

        if (gnum == 4)
        {
            if (CharaNum == 0)
            {
                GlassesCurrent.transform.localPosition = new Vector3(0f, 0.0465f, 0.1268f);
                GlassesCurrent.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                GlassesCurrent.transform.localScale = new Vector3(0.33f, 0.33f, 0.33f);
                if (FaceNum[CharaNum] == 1)
                {
                    GlassesCurrent.transform.localPosition = new Vector3(0f, 0.036f, 0.1466f);
                    GlassesCurrent.transform.localScale = new Vector3(0.36f, 0.33f, 0.33f);
                }
            }
            if (CharaNum == 1)
            {
                GlassesCurrent.transform.localPosition = new Vector3(0f, 0.0364f, 0.1268f);
                GlassesCurrent.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                GlassesCurrent.transform.localScale = new Vector3(0.33f, 0.33f, 0.33f);

            }
            if (CharaNum == 1 && FaceNum[CharaNum]==1)
            {
                GlassesCurrent.transform.localPosition = new Vector3(0f, 0.0578f, 0.12f);
                GlassesCurrent.transform.localScale = new Vector3(0.36f, 0.33f, 0.33f);
            }
        }
        if (gnum == 5)
        {
            if (CharaNum == 0)
            {
                GlassesCurrent.transform.localPosition = new Vector3(0f, 0.0424f, 0.1059f);
                GlassesCurrent.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                GlassesCurrent.transform.localScale = new Vector3(0.33f, 0.33f, 0.33f);
                if (FaceNum[CharaNum] == 1)
                {
                    GlassesCurrent.transform.localPosition = new Vector3(0f, 0.036f, 0.1147f);
                    GlassesCurrent.transform.localScale = new Vector3(0.365f, 0.33f, 0.33f);
                }
            }
            if (CharaNum == 1)
            {
                GlassesCurrent.transform.localPosition = new Vector3(0f, 0.0305f, 0.1059f);
                GlassesCurrent.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                GlassesCurrent.transform.localScale = new Vector3(0.33f, 0.33f, 0.33f);
                if (CharaNum == 1 && FaceNum[CharaNum] == 1)
                {

                    GlassesCurrent.transform.localPosition = new Vector3(0f, 0.049f, 0.1f);
                }
                }
            }
        if (gnum == 6)
        {
            if (CharaNum == 0)
            {
                GlassesCurrent.transform.localPosition = new Vector3(0f, 0.0458f, 0.12f);
                GlassesCurrent.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                GlassesCurrent.transform.localScale = new Vector3(0.33f, 0.33f, 0.33f);
                if (FaceNum[CharaNum] == 1)
                {
                    GlassesCurrent.transform.localPosition = new Vector3(0f, 0.036f, 0.13f);
                    GlassesCurrent.transform.localScale = new Vector3(0.365f, 0.33f, 0.33f);
                }
            }
            if (CharaNum == 1)
            {
                GlassesCurrent.transform.localPosition = new Vector3(0f, 0.04f, 0.12f);
                GlassesCurrent.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                GlassesCurrent.transform.localScale = new Vector3(0.33f, 0.33f, 0.33f);
                if (CharaNum == 1 && FaceNum[CharaNum] == 1)
                {

                    GlassesCurrent.transform.localPosition = new Vector3(0f, 0.06f, 0.11f);
                    GlassesCurrent.transform.localScale = new Vector3(0.34f, 0.33f, 0.33f);
                }
            }
        }
        if (gnum == 7)
        {
            if (CharaNum == 0)
            {
                GlassesCurrent.transform.localPosition = new Vector3(0f, 0.045f, 0.124f);
                GlassesCurrent.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                GlassesCurrent.transform.localScale = new Vector3(0.34f, 0.34f, 0.34f);
                if (FaceNum[CharaNum] == 1)
                {
                    GlassesCurrent.transform.localPosition = new Vector3(0f, 0.04f, 0.15f);
                    GlassesCurrent.transform.localScale = new Vector3(0.365f, 0.34f, 0.34f);
                }
            }
        }
        if (gnum == 8)
        {
            if (CharaNum == 0)
            {
                GlassesCurrent.transform.localPosition = new Vector3(0f, 0.0451f, 0.14f);
                GlassesCurrent.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                GlassesCurrent.transform.localScale = new Vector3(0.34f, 0.34f, 0.34f);
                if (FaceNum[CharaNum] == 1)
                {
                    GlassesCurrent.transform.localPosition = new Vector3(0f, 0.04f, 0.15f);
                    GlassesCurrent.transform.localScale = new Vector3(0.365f, 0.34f, 0.34f);
                }
            }
            if (CharaNum == 1)
            {
                GlassesCurrent.transform.localPosition = new Vector3(0f, 0.04f, 0.141f);
                GlassesCurrent.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                GlassesCurrent.transform.localScale = new Vector3(0.34f, 0.34f, 0.34f);
            }
            if (CharaNum == 1 && FaceNum[CharaNum] == 1)
            {

                GlassesCurrent.transform.localPosition = new Vector3(0f, 0.055f, 0.12f);
                GlassesCurrent.transform.localScale = new Vector3(0.35f, 0.34f, 0.34f);
            }
        }
        if (gnum == 2|| gnum == 3 || gnum == 7)
        {
            if (CharaNum == 1 && FaceNum[CharaNum] == 1)
            {

                GlassesCurrent.transform.localPosition = new Vector3(0f, 0.049f, 0.11f);
            }
        }
    }

    /// <summary>
    /// Tints the eye material by code. Codes 1 to 5 set hue 162, 200, 270, 0 and 82 with saturation
    /// and value 1; codes 6 to 10 use value 2 with the same hues, except 7, which uses hue 227 and
    /// saturation 2. The material changes only if its shader has _Hue, and other codes leave it
    /// alone. With SetMate false, the current EditingMate is tinted instead.
    /// </summary>
    public void ChangeEyeMate(int emnum, bool SetMate = true)
    {
        if (SetMate) EditingMaterialSetEye();
        if (emnum == 1)
        {
            if (EditingMate.HasProperty("_Hue"))
            {
                EditingMate.SetFloat("_Hue", 162);
                EditingMate.SetFloat("_Sat", 1);
                EditingMate.SetFloat("_Val", 1);
            }
        }
        if (EditingMate == null) Debug.Log("EditingMate==null");
        if (emnum == 2)
        {
            if (EditingMate.HasProperty("_Hue"))
            {
                EditingMate.SetFloat("_Hue", 200);
                EditingMate.SetFloat("_Sat", 1);
                EditingMate.SetFloat("_Val", 1);
            }
            
        }
        if (emnum == 3)
        {
            if (EditingMate.HasProperty("_Hue"))
            {
                EditingMate.SetFloat("_Hue", 270);
                EditingMate.SetFloat("_Sat", 1);
                EditingMate.SetFloat("_Val", 1);
            }
        }
        if (emnum == 4)
        {
            if (EditingMate.HasProperty("_Hue"))
            {
                EditingMate.SetFloat("_Hue", 0);
                EditingMate.SetFloat("_Sat", 1);
                EditingMate.SetFloat("_Val", 1);
            }
        }
        if (emnum == 5)
        {
            if (EditingMate.HasProperty("_Hue"))
            {
                EditingMate.SetFloat("_Hue", 82);
                EditingMate.SetFloat("_Sat", 1);
                EditingMate.SetFloat("_Val", 1);
            }
        }
        if (emnum == 6)
        {
            if (EditingMate.HasProperty("_Hue"))
            {
                EditingMate.SetFloat("_Hue", 162);
                EditingMate.SetFloat("_Sat", 1);
                EditingMate.SetFloat("_Val", 2);
            }
        }
        if (emnum == 7)
        {
            if (EditingMate.HasProperty("_Hue"))
            {
                EditingMate.SetFloat("_Hue", 227);
                EditingMate.SetFloat("_Sat", 2);
                EditingMate.SetFloat("_Val", 2);
            }
        }
        if (emnum == 8)
        {
            if (EditingMate.HasProperty("_Hue"))
            {
                EditingMate.SetFloat("_Hue", 270);
                EditingMate.SetFloat("_Sat", 1);
                EditingMate.SetFloat("_Val", 2);
            }
        }
        if (emnum == 9)
        {
            if (EditingMate.HasProperty("_Hue"))
            {
                EditingMate.SetFloat("_Hue", 0);
                EditingMate.SetFloat("_Sat", 1);
                EditingMate.SetFloat("_Val", 2);
            }
        }
        if (emnum == 10)
        {
            if (EditingMate.HasProperty("_Hue"))
            {
                EditingMate.SetFloat("_Hue", 82);
                EditingMate.SetFloat("_Sat", 1);
                EditingMate.SetFloat("_Val", 2);
            }
        }
        // Stored even for codes that tint nothing, so Save keeps the choice.
        EyeColorNum[CharaNum] = emnum;

    }
    /// <summary>
    /// Swaps the current character's hair accessory to hanum following the same steps as
    /// ChangeGlasses: early return when it is already current, reset transform under the face, old
    /// accessory hidden, then HairAccePosSet and the index update.
    /// </summary>
    public void ChangeHairAcce(int hanum)
    {
        if (hanum == HairAcceNum[CharaNum]) return;

        GameObject before = null;
        if (HairAcceI[CharaNum, HairAcceNum[CharaNum]] != null)
        {
            before = HairAcceI[CharaNum, HairAcceNum[CharaNum]];
        }


        // A null prefab entry means no accessory: the old one is hidden, index 0 is recorded and
        // the color panel and material buttons are hidden.
        if (HairAcce[hanum] == null)
        {
            if (before != null)
            {
                before.transform.SetParent(null);
                before.SetActive(false);
            }
            HairAcceNum[CharaNum] = 0;
            ShowColor(false);
            return;
        }

        if (HairAcceI[CharaNum, hanum] == null)
        {
            HairAcceI[CharaNum, hanum] = Instantiate(HairAcce[hanum]);
        }
        GameObject HairAcceCurrent = HairAcceI[CharaNum, hanum];

        HairAcceCurrent.SetActive(true);
        // The accessory hangs from the face so ChangeFace can move it along.
        HairAcceCurrent.transform.SetParent(FaceI[CharaNum, FaceNum[CharaNum]].transform);
        HairAcceCurrent.transform.localPosition = Vector3.zero;
        HairAcceCurrent.transform.localRotation = Quaternion.Euler(0, 0, 0);
        HairAcceCurrent.transform.localScale = new Vector3(1, 1, 1);

        if (before != null)
        {
            before.transform.SetParent(null);
            before.SetActive(false);
        }
        HairAccePosSet(hanum);
        HairAcceNum[CharaNum] = hanum;
        MaterialChangeColorInfo MInfo = HairAcceCurrent.GetComponent<MaterialChangeColorInfo>();
        if (MInfo != null)
        {
            if (ButtonMate1 != null)
            {
                if (MInfo.m_mate != null)
                {
                    if (MInfo.m_mate != null && MInfo.m_mate.GetLength(0) > 0)
                    {
                        EditingMate = MInfo.m_mate[0];
                        m_Mate = MInfo.m_mate;
                        if (MInfo.m_mate.GetLength(0) > 1)
                        {
                            ButtonMate1.SetActive(true);
                            ButtonMate1.GetComponent<UnityEngine.UI.Button>().interactable = false;
                            ButtonMate2.SetActive(true);
                            if (ButtonMate2 != null) ButtonMate2.GetComponent<UnityEngine.UI.Button>().interactable = true;
                        }
                        else
                        {
                            ButtonMate1.SetActive(false);
                            ButtonMate2.SetActive(false);
                        }
                        ScrollViewColor.SetActive(true);
                    }
                }
            }
        }
        else
        {
            if (ButtonMate1 != null)
            {
                Debug.Log("CharaNum"+CharaNum+"CheckClothingMate ScrollViewColorFalse Hair");
                ScrollViewColor.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Positions accessory hanum by prefab-name substring rather than by index; index 0, the empty
    /// choice, is skipped. Each match sets a base transform, and most have an override for
    /// character 1 with face 1. CatEar also has its own position for character 0, applied after the
    /// face test.
    /// </summary>
    public void HairAccePosSet(int hanum)
    {
        if (hanum == 0) return;
        GameObject HairAcceCur = HairAcceI[CharaNum, hanum];
        {
            if (HairAcceCur.name.IndexOf("Mugiwara") >= 0)
            {
                HairAcceCur.transform.localPosition = new Vector3(0.2307f, 0.1708f, 0.2848f);
                HairAcceCur.transform.localRotation = Quaternion.Euler(7.65f, 180f, 0f);
                HairAcceCur.transform.localScale = new Vector3(0.31f, 0.31f, 0.31f);
                if (CharaNum == 1 && FaceNum[CharaNum] == 1)
                {
                    HairAcceCur.transform.localPosition = new Vector3(0.248f, 0.18f, 0.293f);
                    HairAcceCur.transform.localScale = new Vector3(0.33f, 0.36f, 0.35f);
                }
            }
            if (HairAcceCur.name.IndexOf("HirahiraBlue") >= 0)
            {
                HairAcceCur.transform.localPosition = new Vector3(-0.288f, 0.09f, -0.3f);
                HairAcceCur.transform.localScale = new Vector3(0.32f, 0.32f, 0.32f);
                if (CharaNum == 1 && FaceNum[CharaNum] == 1)
                {

                    HairAcceCur.transform.localPosition = new Vector3(-0.281f, 0.114f, -0.354f);
                    HairAcceCur.transform.localScale = new Vector3(0.31f, 0.335f, 0.35f);
                }
            }
            if (HairAcceCur.name.IndexOf("_HairCat") >= 0)
            {
                HairAcceCur.transform.localPosition = new Vector3(-0.0584f, 0.1639f, 0.1387f);
                HairAcceCur.transform.localRotation = Quaternion.Euler(7.6f, 27.59f, 0f);
                HairAcceCur.transform.localScale = new Vector3(1f, 1f, 1f);
                if (CharaNum == 1 && FaceNum[CharaNum] == 1)
                {
                    HairAcceCur.transform.localPosition = new Vector3(-0.0607f, 0.17f, 0.1342f);
                }
            }
            if (HairAcceCur.name.IndexOf("RoseBlue") >= 0)
            {
                HairAcceCur.transform.localPosition = new Vector3(-0.007f, 0.08f, 0.013f);
                HairAcceCur.transform.localRotation = Quaternion.Euler(7.6f, 180f, 0f);
                HairAcceCur.transform.localScale = new Vector3(1f, 1f, 1f);
                if (CharaNum == 1 && FaceNum[CharaNum] == 1)
                {
                    HairAcceCur.transform.localPosition = new Vector3(-0.007f, 0.139f, -0.037f);
                    HairAcceCur.transform.localScale = new Vector3(1f, 1.1f, 1.1f);
                }
            }
            if (HairAcceCur.name.IndexOf("Asagao") >= 0)
            {
                HairAcceCur.transform.localPosition = new Vector3(-0.0068f, 0.1197f, 0.035f);
                HairAcceCur.transform.localRotation = Quaternion.Euler(7.6f, 180f, 0f);
                HairAcceCur.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
                if (CharaNum == 1 && FaceNum[CharaNum] == 1)
                {
                    HairAcceCur.transform.localPosition = new Vector3(-0.003f, 0.131f, 0.012f);
                    HairAcceCur.transform.localScale = new Vector3(0.36f, 0.36f, 0.37f);
                }
            }
            if (HairAcceCur.name.IndexOf("_Hane") >= 0)
            {
                HairAcceCur.transform.localPosition = new Vector3(-0.0068f, 0.1401f, 0.0528f);
                HairAcceCur.transform.localRotation = Quaternion.Euler(7.6f, 180f, 0f);
                HairAcceCur.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
                if (CharaNum == 1 && FaceNum[CharaNum] == 1)
                {
                    HairAcceCur.transform.localPosition = new Vector3(-0.007f, 0.167f, 0.004f);
                    HairAcceCur.transform.localScale = new Vector3(0.36f, 0.36f, 0.37f);
                }
            }


            if (HairAcceCur.name.IndexOf("CatEar") >= 0)
            {
                HairAcceCur.transform.localPosition = new Vector3(0f, 0.189f, 0.04f);
                HairAcceCur.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                HairAcceCur.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                if (CharaNum == 1 && FaceNum[CharaNum] == 1)
                {
                    HairAcceCur.transform.localPosition = new Vector3(0f,0.195f, 0f);

                }
                if (CharaNum == 0)
                {
                    HairAcceCur.transform.localPosition = new Vector3(0f, 0.16f, 0.05f);

                }
            }
        }

        
    }



    /// <summary>
    /// Sets the face's local offset, and in some cases its scale, for the current character and
    /// face on the body of clothing clnum. Scale starts at 1, or 0.96 with face 1. Clothing 0 is
    /// matched by index; the rest by name substring in a fixed else-if order where the first match
    /// wins, so a name with "enji" is handled before the "dog" and "cat" tests. E.g. clothing 0,
    /// character 1, face 1 gives scale 0.96 and position (0, 0.015, 0.034).
    /// </summary>
    public void FacePosSet(int clnum)
    {
        string cnm = ClothingI[CharaNum, clnum].name;
        GameObject FC = FaceI[CharaNum, FaceNum[CharaNum]];
        FC.transform.localScale = new Vector3(1f, 1f, 1f);
        if (FaceNum[CharaNum] == 1) FC.transform.localScale = new Vector3(0.96f, 0.96f, 0.96f);
        if (clnum ==0)     //キャラ
        {
            if (CharaNum == 0 && FaceNum[CharaNum] !=1)
            {
                FC.transform.localPosition = new Vector3(0, -0.03f, -0.007f);
            }
            if (CharaNum == 0 && FaceNum[CharaNum] == 1)
            {
                FC.transform.localPosition = new Vector3(0, -0.022f, -0.016f);
            }
            if (CharaNum == 1 && FaceNum[CharaNum] == 0)
            {
                FC.transform.localPosition = new Vector3(0, 0.037f, 0.0121f);
            }

            if (CharaNum == 1 && FaceNum[CharaNum] == 1)
            {
                FC.transform.localPosition = new Vector3(0, 0.015f, 0.034f);
            }
        }
        else if (cnm.IndexOf("Jaji") >= 0 || cnm.IndexOf("Gym") >= 0)//体操服、運動着
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0, -0.018f, -0.0206f);
            }
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0, 0.045f, -0.0062f);
            }
            if (CharaNum == 1 && FaceNum[CharaNum] == 1)
            {
                FC.transform.localPosition = new Vector3(0, 0.028f, 0.008f);
            }
        }
        else if (cnm.IndexOf("swim") >= 0 || cnm.IndexOf("Swim") >= 0)  //水着
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0, -0.003f, 0f);
                FC.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0, 0.0336f, -0.0062f);
            }
        }
        else if (cnm.IndexOf("enji") >= 0)//エンジ服
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0f, 0.0195f, 0f);
            }
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0f, -0.0127f, 0.0053f);
                if (FaceNum[CharaNum] == 1)
                {
                    FC.transform.localPosition = new Vector3(0, -0.03f, 0.0332f);
                }
            }
        }
        else if (cnm.IndexOf("dog") >= 0)
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0f, 0.03f, 0.02f);
            }
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0f, 0.016f, 0.032f);
            }
            if (CharaNum == 1 && FaceNum[CharaNum] == 1)
            {
                FC.transform.localPosition = new Vector3(0, 0.016f, 0.043f);
            }
        }
        else if (cnm.IndexOf("cat") >= 0)
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0f, 0.016f, 0.02f);
            }
            if (CharaNum == 0 && FaceNum[CharaNum] == 1)
            {
                FC.transform.localPosition = new Vector3(0f, -0.022f, 0.02f);
                FC.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
            }
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0f, -0.029f, 0.015f);
            }
            if (CharaNum == 1 && FaceNum[CharaNum] == 1)
            {
                FC.transform.localPosition = new Vector3(0,  -0.029f, 0.015f);
            }
        }
        else if (cnm.IndexOf("sentai") >= 0)//戦隊ヒーロー
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0f, 0.049f, 0f);
                FC.transform.localScale = new Vector3(0.57f, 0.55f, 0.52f);
            }
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0f, -0.009f, 0f);
                FC.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                // Hides hair under character 1's sentai outfit; ChangeClothing re-shows hair
                // before calling here, so the hide lasts only while this outfit is worn.
                HairI[CharaNum, HairNum[CharaNum]].SetActive(false);

                if (FaceNum[CharaNum] == 1)
                {
                    FC.transform.localPosition = new Vector3(0f, -0.0265f, 0.0086f);
                }
            }
        }
        else if (cnm.IndexOf("Hakutyo") >= 0)//白鳥の人
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0f, -0.016f, 0);
            }
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0, 0.0336f, -0.0062f);
            }
        }
        else if (cnm.IndexOf("Nurse") >= 0)
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0f, -0.016f, 0);
            }
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0, 0.0336f, -0.0062f);
            }
        }
        else if (cnm.IndexOf("kick") >= 0)//キックボード
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0f, -0.01f, 0f);
                FC.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0, 0f, 0f);
                FC.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                if (FaceNum[CharaNum] == 1)
                {
                    FC.transform.localPosition = new Vector3(0f, -0.013f, 0.015f);
                }
            }
        }
        else if (cnm.IndexOf("kyudo") >= 0)//弓道着
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0f, 0.015f, 0.013f);
            }
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0, -0.02f, 0f);
                if (FaceNum[CharaNum] == 1)
                {
                    FC.transform.localPosition = new Vector3(0, -0.027f, 0.025f);
                }
            }
        }
        else if (cnm.IndexOf("taxido") >= 0)//タキシード
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0f, 0f, 0.0119f);
                FC.transform.localScale = new Vector3(0.91f, 0.91f, 0.91f);
                if (FaceNum[CharaNum] == 1)
                {
                    FC.transform.localPosition = new Vector3(0f, 0.01f, 0.012f);
                    FC.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
            }
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0f, -0.02f, 0f);
                if (FaceNum[CharaNum] == 1)
                {
                    FC.transform.localPosition = new Vector3(0, -0.027f, 0.025f);
                }
            }
        }
        else if (cnm.IndexOf("yoroi") >= 0)//よろい
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0f, 0.014f, 0.0053f);
            }
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0f, -0.02f, 0f);
                if (FaceNum[CharaNum] == 1)
                {
                    FC.transform.localPosition = new Vector3(0, -0.027f, 0.025f);
                }
            }
        }
        else if (cnm.IndexOf("ninja") >= 0 || cnm.IndexOf("kunoichi") >= 0)  //忍者服
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0, 0f, 0f);
                FC.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0f, 0.015f, 0f);
                FC.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
        }
        else if (cnm.IndexOf("KyukyuTai") >= 0)//救急隊
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0, -0.042f, -0.015f);
            }
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0, -0.02f, 0.02f);
                if (FaceNum[CharaNum] == 1)
                {
                    FC.transform.localPosition = new Vector3(0, -0.027f, 0.025f);
                }
            }
        }
        else if (cnm.IndexOf("white_brausu") >= 0)//白ブラウス
        {
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0, -0.0148f, 0.03f);
                if (FaceNum[CharaNum] == 1)
                {
                    FC.transform.localPosition = new Vector3(0, -0.036f, 0.0356f);
                }
            }
        }
        else if (cnm.IndexOf("red_onepi") >= 0)//赤ワンピース
        {
            if (CharaNum == 1)
            {
                FC.transform.localPosition = new Vector3(0, -0.021f, 0.03f);
                if (FaceNum[CharaNum] == 1)
                {
                    FC.transform.localPosition = new Vector3(0, -0.0432f, 0.039f);
                }
            }
        }
        else if (cnm.IndexOf("shifuku_tanpan") >= 0)//髪、服、短パンかな
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0, -0.007f, -0.007f);
                FC.transform.localScale = new Vector3(0.97f, 0.97f, 0.97f);
            }
        }
        else if (cnm.IndexOf("shifuku_tshirts") >= 0)//髪、服、Tシャツかな
        {
            if (CharaNum == 0)
            {
                FC.transform.localPosition = new Vector3(0, 0.0165f, 0f);
                FC.transform.localScale = new Vector3(0.97f, 0.97f, 0.97f);
            }
        }
        else
        {
            // HeadPos is the fallback for outfits that no test above matches.
            FC.transform.localPosition = HeadPos;
        }

    }

    /// <summary>
    /// Places hair hnum under the face for the current character and face. It first resets to zero
    /// offset, no rotation and unit scale; then the hnum block sets a base and an override for face
    /// 1 or face 2. Hairs 3 to 8 on character 0, and hair 3 on character 1, are turned 180° and
    /// scaled between 0.34 and 0.49. Indexes above 13 keep the reset values.
    /// </summary>
    public void HairPosSet(int hnum)
    {
        GameObject HairCur = HairI[CharaNum, hnum];
        HairCur.transform.localPosition = Vector3.zero;
        HairCur.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        HairCur.transform.localScale = new Vector3(1f, 1f, 1f);
        Debug.Log("HairPosSet+" + hnum);
        if (hnum == 0)
        {
            if (CharaNum == 0)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.001f, 0f);
                HairCur.transform.localScale = new Vector3(1f, 1f, 1f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -0.005f, -0.001f);
                    HairCur.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                }
                if (FaceNum[CharaNum] == 2)
                {
                    HairCur.transform.localPosition = new Vector3(0f, 0.005f, -0.0f);
                }
            }
            if (CharaNum == 1)
            {
                HairCur.transform.localPosition = new Vector3(-0.003f, 0.0538f, -0.0041f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                HairCur.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(-0.003f, 0.0783f, -0.0351f);
                    HairCur.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }
        if (hnum == 1)
        {
            if (CharaNum == 0)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.006f, 0f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -0.007f, 0f);
                    HairCur.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                }
                if (FaceNum[CharaNum] == 2)
                {
                    HairCur.transform.localPosition = new Vector3(0f, 0f, -0.0f);
                }
            }
            if (CharaNum == 1)
            {
                HairCur.transform.localPosition = new Vector3(0f, 0.027f, 0.0121f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                HairCur.transform.localScale = new Vector3(0.92f, 0.92f, 0.92f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, 0.0418f, -0.0243f);
                    HairCur.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }
        if (hnum == 2)
        {
            if (CharaNum == 0)
            {
                HairCur.transform.localPosition = new Vector3(0f, 0.017f, 0f);
                HairCur.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, 0.017f, 0f);
                    HairCur.transform.localScale = new Vector3(1f, 0.9f, 1f);
                }
                if (FaceNum[CharaNum] == 2)
                {
                    HairCur.transform.localPosition = new Vector3(0f, 0.022f, -0.0f);
                }
            }
            if (CharaNum == 1)
            {
                HairCur.transform.localPosition = new Vector3(0f, 0.021f, 0.029f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                HairCur.transform.localScale = new Vector3(1.05f, 1f, 1f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, 0.041f, 0.0011f);
                    HairCur.transform.localScale = new Vector3(1.1f, 1.02f, 1.05f);
                }
            }
        }
        if (hnum == 3)
        {
            if (CharaNum == 0)
            {
                HairCur.transform.localPosition = new Vector3(0.0031f, -0.0307f, 0.0148f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                HairCur.transform.localScale = new Vector3(0.35f, 0.37f, 0.37f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0.005f, -0.04f, 0.0148f);
                    HairCur.transform.localScale = new Vector3(0.39f, 0.4f, 0.41f);
                }
                if (FaceNum[CharaNum] == 2)
                {
                    HairCur.transform.localPosition = new Vector3(0.0031f, -0.0302f, 0.0148f);
                }
            }
            if (CharaNum == 1)
            {
                HairCur.transform.localPosition = new Vector3(-0.011f, 0.005f, 0f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                HairCur.transform.localScale = new Vector3(0.36f, 0.37f, 0.37f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(-0.011f, 0.024f, -0.021f);
                    HairCur.transform.localScale = new Vector3(0.37f, 0.37f, 0.37f);
                }
            }
        }
        if (hnum == 4)
        {
            if (CharaNum == 0)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.0607f, 0.018f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                HairCur.transform.localScale = new Vector3(0.35f, 0.39f, 0.39f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -0.0657f, 0.0316f);
                    HairCur.transform.localScale = new Vector3(0.37f, 0.42f, 0.45f);
                }
                if (FaceNum[CharaNum] == 2)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -0.051f, 0.018f);
                }
            }
            if (CharaNum == 1)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.009f, 0.0096f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                HairCur.transform.localScale = new Vector3(0.93f, 0.94f, 0.92f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, 0.01f, -0.01f);
                    HairCur.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }
        if (hnum == 5)
        {
            if (CharaNum == 0)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.034f, 0.0309f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                HairCur.transform.localScale = new Vector3(0.36f, 0.35f, 0.35f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -0.058f, 0.043f);
                    HairCur.transform.localScale = new Vector3(0.38f, 0.41f, 0.42f);
                }
                if (FaceNum[CharaNum] == 2)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -0.034f, 0.031f);
                    HairCur.transform.localScale = new Vector3(0.36f, 0.37f, 0.355f);
                }
            }
            if (CharaNum == 1)
            {
                HairCur.transform.localPosition = new Vector3(0f, 0.0905f, 0f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                HairCur.transform.localScale = new Vector3(1f, 1f, 1f);
                if (FaceNum[CharaNum] == 1)
                {
                    // 0.19 - 0.075 = 0.115, so the face 1 position is (0, 0.115, -0.01).
                    HairCur.transform.localPosition = new Vector3(0f, 0.19f-0.075f, -0.01f);
                    HairCur.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }
        if (hnum == 6)
        {
            if (CharaNum == 0)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.0771f, 0.037f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                HairCur.transform.localScale = new Vector3(0.34f, 0.36f, 0.37f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0.0018f, -0.106f, 0.0559f);
                    HairCur.transform.localScale = new Vector3(0.36f, 0.4f, 0.45f);
                }
                if (FaceNum[CharaNum] == 2)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -0.0766f, 0.037f);
                }
            }
            if (CharaNum == 1)
            {

                // Character 1 with any face other than 1 keeps the reset transform for this hair.
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, 0.022f, -0.022f);
                    HairCur.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }
        if (hnum == 7)
        {
            if (CharaNum == 0)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.011f, 0.0333f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                HairCur.transform.localScale = new Vector3(0.36f, 0.39f, 0.39f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -0.0398f, 0.0502f);
                    HairCur.transform.localScale = new Vector3(0.4f, 0.45f, 0.48f);
                }
                if (FaceNum[CharaNum] == 2)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -0.006f, 0.0333f);
                }
            }
            if (CharaNum == 1)
            {
                HairCur.transform.localPosition = new Vector3(0f, -1.593f, 0f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                HairCur.transform.localScale = new Vector3(0.94f, 0.94f, 0.94f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -1.676f, -0.021f);
                    HairCur.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }
        if (hnum == 8)
        {
            if (CharaNum == 0)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.025f, 0.018f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                HairCur.transform.localScale = new Vector3(0.38f, 0.39f, 0.39f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -0.042f, 0.0262f);
                    HairCur.transform.localScale = new Vector3(0.4f, 0.43f, 0.49f);
                }
                if (FaceNum[CharaNum] == 2)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -0.02f, 0.0151f);
                    HairCur.transform.localScale = new Vector3(0.38f, 0.39f, 0.39f);
                }
            }
            if (CharaNum == 1)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.012f, 0f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                HairCur.transform.localScale = new Vector3(1f, 1f, 1f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, 0.0032f, -0.01f);
                    HairCur.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }
        if (hnum == 9)
        {
            if (CharaNum == 0)
            {
                HairCur.transform.localPosition = new Vector3(0, -0.016f, 0);
            }
            if (CharaNum == 1)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.1f, 0f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                HairCur.transform.localScale = new Vector3(1f, 1f, 1f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -0.0729f, -0.01f);
                    HairCur.transform.localScale = new Vector3(1.1f, 1f, 1.1f);
                }
            }
        }
        if (hnum == 10)
        {
            if (CharaNum == 0)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.016f, 0);
            }
            if (CharaNum == 1)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.023f, 0.004f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                HairCur.transform.localScale = new Vector3(1f, 1f, 0.95f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -0.0064f, -0.0381f);
                    HairCur.transform.localScale = new Vector3(1.02f, 1f, 1f);
                }
            }
        }
        if (hnum == 11)
        {
            if (CharaNum == 0)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.016f, 0);
            }
            if (CharaNum == 1)
            {
                HairCur.transform.localPosition = new Vector3(0f, 0.007f, -0.005f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                HairCur.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, 0f, -0.037f);
                    HairCur.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        }

        if (hnum == 12)
        {
            if (CharaNum == 0)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.016f, 0);
            }
            if (CharaNum == 1)
            {
                HairCur.transform.localPosition = new Vector3(0f, 0.028f, -0.01f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 0, 0f);
                HairCur.transform.localScale = new Vector3(0.93f, 1.01f, 0.9f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, 0.058f, -0.0384f);
                    HairCur.transform.localScale = new Vector3(1f, 1.01f, 1f);
                }
            }
        }
        if (hnum == 13)
        {
            if (CharaNum == 0)
            {
                HairCur.transform.localPosition = new Vector3(0, -0.016f, 0);
            }
            if (CharaNum == 1)
            {
                HairCur.transform.localPosition = new Vector3(0f, -0.021f, -0.001f);
                HairCur.transform.localRotation = Quaternion.Euler(0f, 0, 0f);
                HairCur.transform.localScale = new Vector3(0.9f, 1f, 0.9f);
                if (FaceNum[CharaNum] == 1)
                {
                    HairCur.transform.localPosition = new Vector3(0f, -0.005f, -0.01f);
                    HairCur.transform.localScale = new Vector3(0.9f, 1f, 0.9f);
                }
            }
        }
    }
    /// <summary>
    /// Switches the current character to face fi, or with -1 to the next face, wrapping past the
    /// end of Face[CharaNum].List: with two faces and face 1 current, -1 gives 2, which wraps to 0.
    /// The new face takes the old face's parent and local position, the old face is detached and
    /// hidden, and hair, accessory and glasses move to the new face.
    /// </summary>
    public void ChangeFace(int fi = -1)
    {
        int fnum = fi;

        var list = Face[CharaNum].List;
        if (fnum == -1) fnum = FaceNum[CharaNum] + 1;
        if (fnum > list.GetLength(0) - 1) fnum = 0;

        // Captured while FaceNum still points at the face being replaced.
        GameObject Before = FaceI[CharaNum, FaceNum[CharaNum]];

        if (FaceI[CharaNum, fnum] == null)
        {
            FaceI[CharaNum, fnum] = Instantiate(Face[CharaNum].List[fnum]);
            FaceI[CharaNum, fnum].name = "face";
        }

        GameObject FaceCurrnt = FaceI[CharaNum, fnum];
        FaceCurrnt.SetActive(true);

        Vector3 BeforePos = Before.transform.localPosition;
        FaceCurrnt.transform.SetParent(Before.transform.parent);
        FaceCurrnt.transform.localPosition = BeforePos;
        FaceCurrnt.transform.localRotation = Quaternion.Euler(0, 0, 0);
        FaceCurrnt.transform.localScale = new Vector3(1, 1, 1);

        Before.transform.SetParent(null);
        Before.SetActive(false);
        // Hair, accessory and glasses are still children of the now hidden old face until these
        // lines move them.
        HairI[CharaNum, HairNum[CharaNum]].transform.SetParent(FaceCurrnt.transform);
        if (HairAcceI[CharaNum, HairAcceNum[CharaNum]] != null) HairAcceI[CharaNum, HairAcceNum[CharaNum]].transform.SetParent(FaceCurrnt.transform);
        if (GlassesI[CharaNum, GlassesNum[CharaNum]] != null) GlassesI[CharaNum, GlassesNum[CharaNum]].transform.SetParent(FaceCurrnt.transform);

        // Eye must follow the face because each face object has its own "pupil" child.
        Eye = FaceCurrnt.transform.Find("pupil").gameObject;

        // FaceNum changes before the PosSet calls because each of them reads the face index to
        // choose offsets.
        FaceNum[CharaNum] = fnum;

        HairPosSet(HairNum[CharaNum]);
        HairAccePosSet(HairAcceNum[CharaNum]);
        GlassesPosSet(GlassesNum[CharaNum]);



        // The color panel closes on every face change while the editor canvas exists.
        if (CharaMakeCanvasManager.Instance != null)
        { 
            Debug.Log("CharaNum" + CharaNum+ "CheckClothingMate ScrollViewColorFalse ChangeFace");
            ScrollViewColor.SetActive(false);
        }

        //顔幅狭
        if (fnum == 0)
        {
            // FacePosSet runs last and overwrites position and scale wherever its matched branch
            // sets them; the rotation set here is kept because FacePosSet never sets rotation.
            if (CharaNum == 0) FaceCurrnt.transform.localPosition = new Vector3(0f, -0.016f, 0f);
            if (CharaNum == 1)
            {
                FaceCurrnt.transform.localPosition = new Vector3(-0.003f, 0.0431f, -0.005f);
                FaceCurrnt.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                FaceCurrnt.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        //顔幅広
        if (fnum == 1)
        {
            if (CharaNum == 0) FaceCurrnt.transform.localPosition = new Vector3(0f, -0.016f, 0f);
            if (CharaNum == 1)
            {
                FaceCurrnt.transform.localPosition = new Vector3(0f, 0.027f, 0.0121f);
                FaceCurrnt.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                FaceCurrnt.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
            }
        }

        FacePosSet(ClothNum[CharaNum]);
    }


    /// <summary>
    /// Maps a color code to a color through ColorTrim. 1–5 are grays, groups starting at 11, 21 and
    /// so on up to 71 each hold five shades, and 76–87 are twelve further tones. Any other code,
    /// including -1 and 0, stays black. E.g. 14 gives (255, 0, 0)/255 = (1, 0, 0), and 63 gives
    /// about (0, 0.388, 0.714).
    /// </summary>
    public Color GetChangeColor(int i)
    {
        Color col = new Color(0,0,0);
        if (i == 1) col = ColorTrim(30, 30, 30);
        if (i == 2) col = ColorTrim(68, 68, 68);
        if (i == 3) col = ColorTrim(126, 126, 126);
        if (i == 4) col = ColorTrim(174, 174, 174);
        if (i == 5) col = ColorTrim(238, 238, 238);

        if (i == 11) col = ColorTrim(88, 0, 0);
        if (i == 12) col = ColorTrim(128, 0, 0);
        if (i == 13) col = ColorTrim(191, 0, 0);
        if (i == 14) col = ColorTrim(255, 0, 0);
        if (i == 15) col = ColorTrim(255, 182, 182);
        if (i == 21) col = ColorTrim(64, 22, 0);
        if (i == 22) col = ColorTrim(101, 36, 0);
        if (i == 23) col = ColorTrim(182, 64, 0);
        if (i == 24) col = ColorTrim(255, 111, 0);
        if (i == 25) col = ColorTrim(255, 176, 133);

        if (i == 31) col = ColorTrim(64, 57, 0);
        if (i == 32) col = ColorTrim(100, 101, 0);
        if (i == 33) col = ColorTrim(179, 182, 0);
        if (i == 34) col = ColorTrim(241, 255, 0);
        if (i == 35) col = ColorTrim(244, 255, 137);

        if (i == 41) col = ColorTrim(10, 64, 0);
        if (i == 42) col = ColorTrim(8, 101, 0);
        if (i == 43) col = ColorTrim(14, 182, 0);
        if (i == 44) col = ColorTrim(9, 255, 0);
        if (i == 45) col = ColorTrim(137, 255, 138);

        if (i == 51) col = ColorTrim(0, 64, 53);
        if (i == 52) col = ColorTrim(0, 101, 84);
        if (i == 53) col = ColorTrim(0, 182, 114);
        if (i == 54) col = ColorTrim(0, 255, 171);
        if (i == 55) col = ColorTrim(137, 255, 191);

        if (i == 61) col = ColorTrim(0, 37, 64);
        if (i == 62) col = ColorTrim(0, 43, 101);
        if (i == 63) col = ColorTrim(0, 99, 182);
        if (i == 64) col = ColorTrim(0, 128, 255);
        if (i == 65) col = ColorTrim(137, 226, 255);

        if (i == 71) col = ColorTrim(31, 0, 64);
        if (i == 72) col = ColorTrim(58, 0, 101);
        if (i == 73) col = ColorTrim(119, 0, 182);
        if (i == 74) col = ColorTrim(157, 0, 255);
        if (i == 75) col = ColorTrim(229, 137, 255);
        if (i == 76) col = ColorTrim(221, 86, 86);
        if (i == 77) col = ColorTrim(218, 144, 88);
        if (i == 78) col = ColorTrim(200, 200, 112);
        if (i == 79) col = ColorTrim(100, 200, 100);
        if (i == 80) col = ColorTrim(110, 160, 210);
        if (i == 81) col = ColorTrim(160, 100, 200);
        if (i == 82) col = ColorTrim(140, 70, 70);
        if (i == 83) col = ColorTrim(150, 120, 70);
        if (i == 84) col = ColorTrim(150, 150, 80);
        if (i == 85) col = ColorTrim(80, 150, 80);
        if (i == 86) col = ColorTrim(80, 110, 150);
        if (i == 87) col = ColorTrim(100, 65, 130);


        Debug.Log("Color " + i + " = " + col);
        return col;
    }

    /// <summary>
    /// Scales 0–255 channels to the 0–1 range with alpha 1, e.g. 128 becomes about 0.502.
    /// </summary>
    Color ColorTrim(int rr, int gg, int bb)
    {
        return new Color(rr / 255f, gg / 255f, bb / 255f);
    }

    /// <summary>
    /// Applies color code i to EditingMate's _Color and, while the canvas manager exists, records
    /// the code for the kind of part. With type None the kind comes from the open canvas, later
    /// checks winning, so an open clothing canvas gives Cloth. Glasses and accessory codes go in
    /// column 0 of their shared tables; hair codes go into HairColor.
    /// </summary>
    public void ChangeColor(int i, Type type = Type.None, Material mate = null)
    {
        // -1 marks an unset code, so nothing is applied or stored.
        if (i == -1) return;
        Debug.Log("CharaNum"+CharaNum + "ChangColor() " + i);
        Color col =GetChangeColor(i);
        if (CharaMakeCanvasManager.Instance != null && type == Type.None)
        {
            if (CharaMakeCanvasManager.Instance.isActiveCanvasGlasses())type = Type.Glasses;
            if (CharaMakeCanvasManager.Instance.isActiveCanvasAcce()) type = Type.HairAcce;
            if (CharaMakeCanvasManager.Instance.isActiveCanvasHair()) type = Type.Hair;
            if (CharaMakeCanvasManager.Instance.isActiveCanvasCloth()) type = Type.Cloth;
        }


        if (EditingMate.HasProperty("_Color"))
        {
            EditingMate.SetColor("_Color", col);
        }
        // Without the canvas manager the material still changes but no table is updated.
        if (CharaMakeCanvasManager.Instance != null)
        {
            if (type == Type.Glasses)
            {
                GlassMateColor[GlassesNum[CharaNum], 0] = i;
            }
            if (type == Type.HairAcce)
            {
                AcceMateColor[HairAcceNum[CharaNum], 0] = i;
            }
            if (type == Type.Hair)
            {
                HairColor[CharaNum] = i;
            }
            if (type == Type.Cloth)
            {
                // Relies on m_Mate and ButtonMate1 having been set by CheckClothingMate for the
                // current clothing. With two or more materials, a non-clickable ButtonMate1 means
                // material 0 is selected and column 0 is written, otherwise column 1; a single
                // material always uses column 0.
                if (m_Mate.GetLength(0) > 1)
                {
                    if (!ButtonMate1.GetComponent<UnityEngine.UI.Button>().interactable)
                    {
                        if (CharaNum == 0) ClothMateColorBoy[ClothNum[CharaNum], 0] = i;
                        if (CharaNum == 1) ClothMateColorGirl[ClothNum[CharaNum], 0] = i;
                    }
                    else
                    {
                        if (CharaNum == 0) ClothMateColorBoy[ClothNum[CharaNum], 1] = i;
                        if (CharaNum == 1) ClothMateColorGirl[ClothNum[CharaNum], 1] = i;
                    }
                }
                else
                {
                    if (CharaNum == 0) ClothMateColorBoy[ClothNum[CharaNum], 0] = i;
                    if (CharaNum == 1) ClothMateColorGirl[ClothNum[CharaNum], 0] = i;
                }
                Debug.Log("CharaNum" + CharaNum + "ChangColor() ClothMateColorGirl[ClothNum[CharaNum], 0]" + ClothMateColorGirl[ClothNum[CharaNum], 0]);

            }
        }
    }

    /// <summary>
    /// Switches the editing target to material mnum (0 or 1) and makes the selected material's
    /// button non-clickable, the state ChangeColor reads to pick the color column.
    /// </summary>
    public void ChangeEditingMaterial(int mnum)
    {
        EditingMate = m_Mate[mnum];
        if (mnum == 0)
        {
            ButtonMate1.GetComponent<UnityEngine.UI.Button>().interactable = false;
            ButtonMate2.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
        if (mnum == 1)
        {
            ButtonMate1.GetComponent<UnityEngine.UI.Button>().interactable = true;
            ButtonMate2.GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
    }
    /// <summary>
    /// Turns the current body around its vertical axis while the left mouse button is held and the
    /// pointer is in the left third of the screen. A first touch over UI is ignored.
    /// </summary>
    private void Update()
    {
        // Clothing cell 0 of the current character is the sign that its base body has been built.
        if (Clothing == null || ClothingI[CharaNum, 0] == null) return;
        if (Input.touchCount > 0)
        {
            // UI上
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                return;
            }
        }


        // The mouse delta is clamped to ±10 per frame, e.g. 12 becomes 10 and turns the body by
        // -10°.
        float difX = Input.GetAxis("Mouse X");
        if (difX <= -10.0f) { difX = -10.0f; }
        if (difX >= 10.0f) { difX = 10.0f; }

        // Integer division: a 1200-pixel-wide screen gives 400, so only pointer x up to 400 can
        // rotate the body.
        if (Screen.width / 3 < Input.mousePosition.x)
        {
            MouseXpre = 0;
            return;
        }

        if (Input.GetMouseButton(0) && difX != 0 && difX >= -10.0f && difX <= 10.0f)
        {
            Debug.Log("Update ClothNum[CharaNum]=" + ClothNum[CharaNum]);
            // Only the yaw changes; x and z Euler angles are written back as read.
            ClothingI[CharaNum, ClothNum[CharaNum]].transform.rotation = Quaternion.Euler(ClothingI[CharaNum, ClothNum[CharaNum]].transform.eulerAngles.x, ClothingI[CharaNum, ClothNum[CharaNum]].transform.eulerAngles.y - difX, ClothingI[CharaNum, ClothNum[CharaNum]].transform.eulerAngles.z);

        }
    }

    /// <summary>
    /// Hiding the color panel also hides both material buttons; showing it leaves the buttons as
    /// they are.
    /// </summary>
    public void ShowColor(bool bl)
    {
        ScrollViewColor.SetActive(bl);
        if (bl==false)
        {
            Debug.Log("CharaNum"+CharaNum+"CheckClothingMate ScrollViewColorFalse ShowColor");
            ButtonMate1.SetActive(false);
            ButtonMate2.SetActive(false);
        }
    }
    public void ShowEyeMate(bool bl)
    {
        ScrollViewEyeMate.SetActive(bl);
    }

    /// <summary>
    /// Makes the current hair's first material the editing target. With bl true and two or more
    /// materials, the buttons appear with material 0 selected and the color panel opens; with bl
    /// false both buttons are hidden and the panel is left as it is. Load calls it with false and
    /// ChangeGender with true.
    /// </summary>
    public void EditingMaterialSetHair(bool bl)
    {
        if (HairI[CharaNum, HairNum[CharaNum]] == null)
        {
            Debug.Log("hair nullHairNum[" + CharaNum + "]" + HairNum[CharaNum]);
        }
        MaterialChangeColorInfo MInfo = HairI[CharaNum, HairNum[CharaNum]].GetComponent<MaterialChangeColorInfo>();
        Debug.Log(" EditingMaterialSetHair mInfo=" + (MInfo != null) + " HairI[CharaNum,HairNum[CharaNum]]=" + (HairI[CharaNum, HairNum[CharaNum]] != null));
        if (MInfo != null)
        {
            Debug.Log("Material Hair Get");
            if (MInfo.m_mate != null)
            {
                if (MInfo.m_mate != null && MInfo.m_mate.GetLength(0) > 0)
                {
                    Debug.Log("Material Hair Set");
                    EditingMate = MInfo.m_mate[0];
                    m_Mate = MInfo.m_mate;

                    if (MInfo.m_mate.GetLength(0) > 1 & bl ==true && ButtonMate1 != null)
                    {
                        ButtonMate1.SetActive(true);
                        ButtonMate1.GetComponent<UnityEngine.UI.Button>().interactable = false;
                        ButtonMate2.SetActive(true);
                        ButtonMate2.GetComponent<UnityEngine.UI.Button>().interactable = true;
                    }
                    else if (ButtonMate1 != null)
                    {
                        ButtonMate1.SetActive(false);
                        ButtonMate2.SetActive(false);
                    }
                    if (bl ==true && ButtonMate1 != null) ScrollViewColor.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Makes the first material of the current Eye object the editing target and sets button
    /// visibility, without changing button 2's clickability. Eye is rebound by MakeBaseChara,
    /// ChangeFace and ChangeGender.
    /// </summary>
    public void EditingMaterialSetEye()
    {
        MaterialChangeColorInfo MInfo = Eye.GetComponent<MaterialChangeColorInfo>();
        if (MInfo != null)
        {
            Debug.Log("Material Eye Get Eye.name="+Eye.name);
            if (MInfo.m_mate != null && MInfo.m_mate.GetLength(0) > 0)
            {
                EditingMate = MInfo.m_mate[0];
                Debug.Log("Material Eye Set");
                m_Mate = MInfo.m_mate;
                if (ButtonMate1 != null)
                {
                    if (MInfo.m_mate.GetLength(0) > 1)
                    {
                        ButtonMate1.SetActive(true);
                        ButtonMate1.GetComponent<UnityEngine.UI.Button>().interactable = false;
                        ButtonMate2.SetActive(true);
                    }
                    else
                    {
                        ButtonMate1.SetActive(false);
                        ButtonMate2.SetActive(false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Retargets and enables the main camera's CameraLookAtTargetFreeze; a null zoomOffset becomes
    /// a zero offset.
    /// </summary>
    public void CameraChangeLookatTarget(Transform tfm, float speed = 0.8f, Vector3? zoomOffset = null)
    {
        zoomOffset = zoomOffset ?? new Vector3(0.0f, 0.0f, 0.0f);
        CameraLookAtTargetFreeze CLATFree = Camera.main.GetComponent<CameraLookAtTargetFreeze>();
        CLATFree.target = tfm;
        CLATFree.speed = speed;
        CLATFree.Zoom_offset = zoomOffset.Value;
        CLATFree.enabled = true;
    }
    /// <summary>
    /// The face and body views use the current character's target with speed 5 and offset (0, 0.23,
    /// 3).
    /// </summary>
    public void CameraTargetToFace()
    {
        CameraChangeLookatTarget(CameraTargetFace[CharaNum], 5.0f, new Vector3(0.0f, 0.23f, 3.0f));
    }
    public void CameraTargetToBody()
    {
        CameraChangeLookatTarget(CameraTargetBody[CharaNum], 5.0f, new Vector3(0.0f, 0.23f, 3.0f));
    }

    /// <summary>
    /// Hides all six ability notes; does nothing without a canvas manager.
    /// </summary>
    public void AbilitySetumeiReset()
    {
        if (CharaMakeCanvasManager.Instance != null)
        {
            CharaMakeCanvasManager.Instance.Setumei_SpecialAttack.SetActive(false);
            CharaMakeCanvasManager.Instance.Setumei_NoWeapons.SetActive(false);
            CharaMakeCanvasManager.Instance.Setumei_AttackPower.SetActive(false);
            CharaMakeCanvasManager.Instance.Setumei_JumpPower.SetActive(false);
            CharaMakeCanvasManager.Instance.Setumei_MoveSpeed.SetActive(false);
            CharaMakeCanvasManager.Instance.Setumei_PistolUp.SetActive(false);
        }
    }

    /// <summary>
    /// Hair and clothing locks depend on the current character; the glasses and accessory locks
    /// below are shared.
    /// </summary>
    public bool GetisLockHair(int num)
    {
        if (CharaNum == 0) return LockHairBoy[num];
        else return LockHairGirl[num];
    }

    public bool GetisLockCloth(int num)
    {
        if (CharaNum == 0) return LockClothingBoy[num];
        else return LockClothingGirl[num];
    }

    public bool GetisLockGlasses(int num)
    {
        return LockGlasses[num];
    }

    public bool GetisLockAcce(int num)
    {
        return LockHairAcce[num];
    }

    /// <summary>
    /// Unlocks hair num for the current character, refreshes the ad marks on the hair buttons,
    /// saves all lock arrays and reports the item to AMenu as "hair-" plus num, e.g. "hair-3". The
    /// other Unlock methods follow the same steps with their own array and prefix; all need the
    /// canvas manager.
    /// </summary>
    public void UnlockHair(int num)
    {
        if (CharaNum == 0) LockHairBoy[num] = false;
        if (CharaNum == 1) LockHairGirl[num] = false;
        CharaMakeCanvasManager.Instance.BUttonAdsMarkRefresh("Hair", CharaNum);
        SaveUnlock();
        AMenu.mInstance.saveUnlockItem("hair-" + num);
    }

    public void UnlockCloth(int num)
    {

        if (CharaNum == 0) LockClothingBoy[num] = false;
        if (CharaNum == 1) LockClothingGirl[num] = false;
        CharaMakeCanvasManager.Instance.BUttonAdsMarkRefresh("Cloth", CharaNum);
        SaveUnlock();
        AMenu.mInstance.saveUnlockItem("clothing-" + num);
    }

    public void UnlockGlasses(int num)
    {
        LockGlasses[num] = false;
        CharaMakeCanvasManager.Instance.BUttonAdsMarkRefresh("Glasses", CharaNum);
        SaveUnlock();
        AMenu.mInstance.saveUnlockItem("glasses-" + num);
    }
    public void UnlockAcce(int num)
    {
        LockHairAcce[num] = false;
        CharaMakeCanvasManager.Instance.BUttonAdsMarkRefresh("Acce", CharaNum);
        SaveUnlock();

        AMenu.mInstance.saveUnlockItem("acce-" + num);
    }


    /// <summary>
    /// The lock arrays use fixed keys with no character or slot part, so every slot shares one set
    /// of unlocks.
    /// </summary>
    public void SaveUnlock()
    {
        ES2.Save(LockClothingBoy, "LockClothingBoy");
        ES2.Save(LockClothingGirl, "LockClothingGirl");
        ES2.Save(LockHairBoy, "LockHairBoy");
        ES2.Save(LockHairGirl, "LockHairGirl");
        ES2.Save(LockGlasses, "LockGlasses");
        ES2.Save(LockHairAcce, "LockHairAcce");
    }
    /// <summary>
    /// Replaces each lock array that has a saved key, whose length then comes from the saved data;
    /// arrays without a key keep their current values.
    /// </summary>
    public void LoadUnLock()
    {
        string tag = "LockHairGirl";
        if (ES2.Exists(tag))
        {
            LockHairGirl = ES2.LoadArray<bool>(tag);
        }
        tag = "LockHairBoy";
        if (ES2.Exists(tag))
        {
            LockHairBoy = ES2.LoadArray<bool>(tag);
        }
        tag = "LockClothingBoy";
        if (ES2.Exists(tag))
        {
            LockClothingBoy = ES2.LoadArray<bool>(tag);
        }
        tag = "LockClothingGirl";
        if (ES2.Exists(tag))
        {
            LockClothingGirl = ES2.LoadArray<bool>(tag);
        }
        tag = "LockHairAcce";
        if (ES2.Exists(tag))
        {
            LockHairAcce = ES2.LoadArray<bool>(tag);
        }
        tag = "LockGlasses";
        if (ES2.Exists(tag))
        {
            LockGlasses = ES2.LoadArray<bool>(tag);
        }
    }

    /// <summary>
    /// Re-selects the clothing material and ability notes when the clothing canvas is open, and
    /// otherwise only hides the notes; a canvas manager must exist.
    /// </summary>
    public void ClothColorWindowRedraw()
    {
        if (CharaMakeCanvasManager.Instance.isActiveCanvasCloth())
        {
            CheckClothingMate(ClothNum[CharaNum]);
            CheckClothAbility(ClothNum[CharaNum]);
        }
        else
        {
            AbilitySetumeiReset();
        }

    }
    /// <summary>
    /// The ReLock methods lock an item again, for the current character or for both with glasses
    /// and accessories, refresh the marks and save; unlike the Unlock methods they report nothing
    /// to AMenu.
    /// </summary>
    public void ReLockHair(int num)
    {
        if (CharaNum ==0) LockHairBoy[num] = true;
        if (CharaNum == 1) LockHairGirl[num] = true;
        CharaMakeCanvasManager.Instance.BUttonAdsMarkRefresh("Hair", CharaNum);
        SaveUnlock();

    }
    
    public void ReLockCloth(int num)
    {
        if (CharaNum == 0) LockClothingBoy[num] = true;
        if (CharaNum == 1) LockClothingGirl[num] = true;
        CharaMakeCanvasManager.Instance.BUttonAdsMarkRefresh("Cloth", CharaNum);
        SaveUnlock();
    }

    public void ReLockGlasses(int num)
    {
        LockGlasses[num] = true;
        CharaMakeCanvasManager.Instance.BUttonAdsMarkRefresh("Glasses", CharaNum);
        SaveUnlock();
    }
    public void ReLockAcce(int num)
    {
        LockHairAcce[num] = true;
        CharaMakeCanvasManager.Instance.BUttonAdsMarkRefresh("Acce", CharaNum);
        SaveUnlock();
    }

    [Serializable]
    public partial class ValueList
    {
        /// <summary>
        /// Takes the given array as List itself, so List and the caller's array are the same
        /// object.
        /// </summary>
        public ValueList(GameObject[] list)
        {
            List = new GameObject[30];
            List = list;
        }
    }
}
