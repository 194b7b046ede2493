/*
 * Lets the player switch the character-making screen between cloth, hair, glasses, accessory and
 * eye editing by turning the matching scroll lists on and the others off. Awake caches the
 * ButtonAdsPlay components of each list once, and BUttonAdsMarkRefresh later gives each cached
 * button the lock state that CharaMakeManager reports for the item with the same index. Each Show
 * method moves the camera through CharaMakeManager, sets which lists are visible, and then
 * refreshes the buttons of the list it opened. The cached arrays come from Awake, so every refresh
 * depends on Awake having run first.
 */
using DG.Tweening;
using UnityEngine;

using UnityEngine.UI;
using System;

public partial class CharaMakeCanvasManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the component that wakes last is the one other scripts reach.
    /// </summary>
    public static CharaMakeCanvasManager Instance;
    /// <summary>
    /// Filled once in Awake and never refilled, so index i in an array always means the i-th button
    /// found in that list then.
    /// </summary>
    private ButtonAdsPlay[] marksClothBoy;
    private ButtonAdsPlay[] marksClothGirl;
    private ButtonAdsPlay[] marksHairBoy;
    private ButtonAdsPlay[] marksHairGirl;
    private ButtonAdsPlay[] marksGlasses;
    private ButtonAdsPlay[] marksAcce;
    public Transform CameraPosBoy;
    public Transform CameraPosGirl;
    public Transform CameraPosBoyFace;
    public Transform CameraPosGirlFace;

    void Awake()
    {
        Instance = this;

        // GetComponentsInChildren with no includeInactive argument skips inactive children, so a
        // button that is inactive at Awake is never cached or marked.
        marksClothBoy = scroll_ClothBoy.GetComponentsInChildren<ButtonAdsPlay>();
        marksClothGirl = scroll_ClothGirl.GetComponentsInChildren<ButtonAdsPlay>();
        marksHairBoy = scroll_HairBoy.GetComponentsInChildren<ButtonAdsPlay>();
        marksHairGirl = scroll_HairGirl.GetComponentsInChildren<ButtonAdsPlay>();
        marksAcce = scroll_Acce.GetComponentsInChildren<ButtonAdsPlay>();
        marksGlasses = scroll_Glass.GetComponentsInChildren<ButtonAdsPlay>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Shows the girl cloth list and loads unlock data before the first refresh, because the
        // marks read lock state; CharaNum 1 picks the girl cloth array to match the list shown.
        scroll_ClothGirl.SetActive(true);
        scroll_ClothBoy.SetActive(false);
        CharaMakeManager.Instance.LoadUnLock();
        BUttonAdsMarkRefresh("Cloth", 1);
    }
    /// <summary>
    /// A CharaNum of 0 picks the boy array and any other value picks the girl array; Glasses and
    /// Acce ignore CharaNum, and any unrecognized ButtonName falls through to the accessory branch.
    /// For example ("Hair", 1) uses marksHairGirl and sets button i from GetisLockHair(i).
    /// </summary>
    public void BUttonAdsMarkRefresh(string ButtonName, int CharaNum)
    {
        ButtonAdsPlay[] items = null;
        if (ButtonName == "Cloth")
        {
            if (CharaNum == 0)
            {
                items = marksClothBoy;
            }
            else
            {
                items = marksClothGirl;
            }
            // Boy and girl buttons at the same index ask GetisLockCloth for the same item number.
            for (int i = 0; i < items.GetLength(0); i++)
            {
                items[i].SetPlayMark((CharaMakeManager.Instance.GetisLockCloth(i)));
            }
        }
        else if (ButtonName == "Hair")
        {
            if (CharaNum == 0)
            {
                items = marksHairBoy;
            }
            else
            {
                items = marksHairGirl;
            }
            for (int i = 0; i < items.GetLength(0); i++)
            {
                items[i].SetPlayMark((CharaMakeManager.Instance.GetisLockHair(i)));
            }
        }
        else if (ButtonName == "Glasses")
        {
            items = marksGlasses;

            for (int i = 0; i < items.GetLength(0); i++)
            {
                items[i].SetPlayMark((CharaMakeManager.Instance.GetisLockGlasses(i)));
            }
        }
        else
        {
            items = marksAcce;

            for (int i = 0; i < items.GetLength(0); i++)
            {
                items[i].SetPlayMark((CharaMakeManager.Instance.GetisLockAcce(i)));
            }
        }

    }
    /// <summary>
    /// Unlike the mark refresh, this looks the ButtonSetting components up again on each call. Any
    /// name other than "Cloth" uses the hair lists, so glasses and accessories are never handled
    /// here.
    /// </summary>
    public void ButtonRefresh(string ButtonName, int CharaNum)
    {
        ButtonSetting[] items;
        if (ButtonName == "Cloth")
        {
            if (CharaNum == 0)
            {
                items = scroll_ClothBoy.GetComponentsInChildren<ButtonSetting>();
            }
            else
            {
                items = scroll_ClothGirl.GetComponentsInChildren<ButtonSetting>();
            }
        }
        else
        {
            if (CharaNum == 0)
            {
                items = scroll_HairBoy.GetComponentsInChildren<ButtonSetting>();
            }
            else
            {
                items = scroll_HairGirl.GetComponentsInChildren<ButtonSetting>();
            }
        }
        // A button is hidden when "Skip" appears anywhere in its GameObject name, so "HairSkip02"
        // is hidden and every other button is shown.
        string search = "Skip";

        for (int i = 0; i < items.GetLength(0); i++)
        {
            if (items[i].name.IndexOf(search) >= 0)
            {
                // The activeSelf checks keep SetActive from being called on objects that are
                // already in the wanted state.
                if (items[i].gameObject.activeSelf)
                    items[i].gameObject.SetActive(false);
            }
            else
            {
                if (items[i].gameObject.activeSelf == false)
                    items[i].gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Hair is the only category that turns the color UI on and sets the editing material to hair.
    /// </summary>
    public void ShowHair()
    {
        CharaMakeManager.Instance.ShowColor(true);
        scroll_ClothBoy.SetActive(false);
        scroll_ClothGirl.SetActive(false);
        // HairBoy is switched on here and corrected below; a CharaNum other than 0 or 1 leaves it
        // visible and HairGirl unchanged.
        scroll_HairBoy.SetActive(true);
        scroll_Glass.SetActive(false);
        scroll_Acce.SetActive(false);
        scroll_Eye.SetActive(false);

        CharaMakeManager.Instance.EditingMaterialSetHair(true);
        CharaMakeManager.Instance.CameraTargetToFace();
        CharaMakeManager.Instance.ShowEyeMate(false);
        if (CharaMakeManager.Instance.CharaNum == 0)
        {
            scroll_HairBoy.SetActive(true);
            scroll_HairGirl.SetActive(false);
        }
        if (CharaMakeManager.Instance.CharaNum == 1)
        {
            scroll_HairBoy.SetActive(false);
            scroll_HairGirl.SetActive(true);
        }
        // Refreshes visibility first and then marks; the marks come from the arrays cached in
        // Awake, not from this lookup.
        ButtonRefresh("Hair", CharaMakeManager.Instance.CharaNum);
        BUttonAdsMarkRefresh("Hair", CharaMakeManager.Instance.CharaNum);
        CharaMakeManager.Instance.AbilitySetumeiReset();
    }
    /// <summary>
    /// The only category that aims the camera at the body. If CharaNum is neither 0 nor 1, both
    /// cloth lists keep their current visibility.
    /// </summary>
    public void ShowCloth()
    {
        CharaMakeManager.Instance.CameraTargetToBody();
        CharaMakeManager.Instance.ShowColor(false);
        scroll_HairBoy.SetActive(false);
        scroll_HairGirl.SetActive(false);
        scroll_Glass.SetActive(false);
        scroll_Acce.SetActive(false);
        scroll_Eye.SetActive(false);
        CharaMakeManager.Instance.ShowEyeMate(false);
        if (CharaMakeManager.Instance.CharaNum == 0)
        {
            scroll_ClothBoy.SetActive(true);
            scroll_ClothGirl.SetActive(false);
        }
        if (CharaMakeManager.Instance.CharaNum == 1)
        {
            scroll_ClothBoy.SetActive(false);
            scroll_ClothGirl.SetActive(true);
        }
        ButtonRefresh("Cloth", CharaMakeManager.Instance.CharaNum);
        BUttonAdsMarkRefresh("Cloth", CharaMakeManager.Instance.CharaNum);
        CharaMakeManager.Instance.ClothColorWindowRedraw();
    }
    /// <summary>
    /// The CharaNum given to the glasses refresh is ignored by that branch.
    /// </summary>
    public void ShowGlasses()
    {
        CharaMakeManager.Instance.CameraTargetToFace();
        CharaMakeManager.Instance.ShowColor(false);
        scroll_ClothBoy.SetActive(false);
        scroll_ClothGirl.SetActive(false);
        scroll_HairBoy.SetActive(false);
        scroll_HairGirl.SetActive(false);
        scroll_Glass.SetActive(true);
        scroll_Acce.SetActive(false);
        scroll_Eye.SetActive(false);
        CharaMakeManager.Instance.ShowEyeMate(false);
        BUttonAdsMarkRefresh("Glasses", CharaMakeManager.Instance.CharaNum);
        CharaMakeManager.Instance.AbilitySetumeiReset();
    }
    public void ShowAcce()
    {
        CharaMakeManager.Instance.CameraTargetToFace();
        CharaMakeManager.Instance.ShowColor(false);
        scroll_ClothBoy.SetActive(false);
        scroll_ClothGirl.SetActive(false);
        scroll_HairBoy.SetActive(false);
        scroll_HairGirl.SetActive(false);
        scroll_Glass.SetActive(false);
        scroll_Eye.SetActive(false);
        CharaMakeManager.Instance.ShowEyeMate(false);

        scroll_Acce.SetActive(true);
        BUttonAdsMarkRefresh("Acce", CharaMakeManager.Instance.CharaNum);
        CharaMakeManager.Instance.AbilitySetumeiReset();
    }
    /// <summary>
    /// No scroll list is turned on here and no marks are refreshed; the eye editing UI is shown
    /// through ShowEyeMate(true) after the eye material is chosen.
    /// </summary>
    public void ShowEye()
    {
        CharaMakeManager.Instance.CameraTargetToFace();
        scroll_ClothBoy.SetActive(false);
        scroll_ClothGirl.SetActive(false);
        scroll_HairBoy.SetActive(false);
        scroll_HairGirl.SetActive(false);
        scroll_Glass.SetActive(false);
        scroll_Acce.SetActive(false);
        CharaMakeManager.Instance.EditingMaterialSetEye();
        CharaMakeManager.Instance.ShowEyeMate(true);
        CharaMakeManager.Instance.ShowColor(false);
        CharaMakeManager.Instance.AbilitySetumeiReset();
    }
    /// <summary>
    /// These checks read activeSelf, so a list counts as active when it is switched on, even if a
    /// parent object is inactive.
    /// </summary>
    public bool isActiveCanvasCloth()
    {
        if (scroll_ClothBoy.activeSelf || scroll_ClothGirl.activeSelf) return true;
        else return false;
    }
    public bool isActiveCanvasHair()
    {
        if (scroll_HairBoy.activeSelf || scroll_HairGirl.activeSelf) return true;
        else return false;
    }
    public bool isActiveCanvasGlasses()
    {
        if (scroll_Glass.activeSelf) return true;
        else return false;
    }
    public bool isActiveCanvasAcce()
    {
        if (scroll_Acce.activeSelf) return true;
        else return false;
    }
}
