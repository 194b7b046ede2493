/*
 * Routes UI button clicks from the title, character-making and in-game menus to singleton managers
 * such as SystemManager, CharaMakeManager, SaveGameManager and AMenu, and most handlers play a
 * click sound first. Locked items and characters are handled in two steps. A ButtonShowUnlock…
 * method stores the chosen index in a g_… field and passes a callback to AMenu.showUnlockMsg. When
 * that callback later reports success, it reads the stored index back to unlock and apply the
 * item. Far-clip buttons step the main camera through a fixed ladder of distances, and several
 * ON/OFF toggles use their own button label as their state.
 */
using UnityEngine;

using UnityEngine.UI;

public class ButtonSetting : MonoBehaviour
{
    [SerializeField]
    private Text m_text;
    /// <summary>
    /// Index saved by ButtonShowUnlockCloth and read by unnlockclosthing when the unlock prompt
    /// succeeds. A second locked pick before the callback fires overwrites it. The hair, glasses
    /// and accessory fields below work the same way with their own callbacks.
    /// </summary>
    private int g_cloth_num;
    private int g_hair_num;
    private int g_glasses_num;
    private int g_acce_num;

    /// <summary>
    /// Character index saved by ButtonShowUnlockCharaChange for unlockchara to read once the prompt
    /// reports success.
    /// </summary>
    private int g_chara_num;

    /// <summary>
    /// An unlocked character is switched to at once. A locked one has its index remembered and an
    /// unlock prompt opened under the key "chara-" + cnum (e.g. cnum 3 gives "chara-3"), with
    /// unlockchara as the result callback.
    /// </summary>
    public void ButtonShowUnlockCharaChange(int cnum)
    {
        if(SaveGameManager.Instance.Unlock_Chara[cnum])
        {
            OnClickCharaChange(cnum);
            return;
        }
        PlayButtonSound();
        g_chara_num = cnum;
        AMenu.mInstance.showUnlockMsg("观看视频可体验一天该角色或58元购买永久使用!", "chara-" + cnum, unlockchara);
    }

    public void ButtonPlayMovieAndUnLock()
    {
        // This path takes the index from CanvasAdsUnlockManager.UnlockNum rather than from
        // g_chara_num, and it reads that index before CloseThisWindow deactivates the canvas.
        AMenu.mInstance.showVideoMsg("观看广告体验角色1天！",
        (isSuccess) =>
        {
            if (isSuccess)
            {
                PlayButtonSoundEnter();
                int getNum = CanvasAdsUnlockManager.Instance.UnlockNum;
                CloseThisWindow();
                // The reward call runs only when the character was still locked, but the flag,
                // save, redraw and AMenu record below run on every successful video.
                if (SaveGameManager.Instance.Unlock_Chara[getNum] == false)
                {
                    AdsManager.Instance.PlayMovieReward();
                }
                SaveGameManager.Instance.Unlock_Chara[getNum] = true;
                SaveGameManager.Instance.SaveUnlockChara();
                CanvasGameSettingManager.Instance.UnlockRedraw();
                AMenu.mInstance.saveUnlockItem("chara-" + getNum);
            }
        }
        );
    }

    /// <summary>
    /// Closes the radar map and brings the on-screen control canvas back.
    /// </summary>
    public void ButtonCloseRadar()
    {
        MapCamera.Instance.Show(false);
        SystemManager.Instance.SousaCanvasActive(true);
    }

    public void OnClick_CarRepair(int CarNum)
    {
        PlayButtonSound();

        CarManager.Instance.ResetMyCars(CarNum);
    }

    public void OnClick_FarNear()
    {
        PlayButtonSound();

        // The >= tests snap any distance one step down the ladder 280, 210, 140, 100, 70, 50. For
        // example, 175 matches the >= 140 branch and becomes 100. Values below 70, including 50,
        // are left unchanged.
        if(Camera.main.farClipPlane >= 280f)    Camera.main.farClipPlane = 210f;
        else if(Camera.main.farClipPlane >= 210f)    Camera.main.farClipPlane = 140f;
        else if(Camera.main.farClipPlane >= 140f)    Camera.main.farClipPlane = 100f;
        else if(Camera.main.farClipPlane >= 100f)    Camera.main.farClipPlane = 70f;
        else if(Camera.main.farClipPlane >= 70f)     Camera.main.farClipPlane = 50f;

        // Without a SystemSettingManager the new distance still applies to the camera but is not
        // passed on for storage.
        if (SystemSettingManager.Instance != null)
            SystemSettingManager.Instance.SetFarClip(Camera.main.farClipPlane);
    }

    public void OnClick_FarAway()
    {
        PlayButtonSound();

        // Only exact ladder values step up: 50, 70, 100, 140, 210 move to the next one. An
        // off-ladder value such as 175, or 280 itself, stays as it is.
        if(Camera.main.farClipPlane == 50f) Camera.main.farClipPlane = 70f;
        else if(Camera.main.farClipPlane == 70f)     Camera.main.farClipPlane = 100f;
        else if(Camera.main.farClipPlane == 100f)     Camera.main.farClipPlane = 140f;
        else if(Camera.main.farClipPlane == 140f)     Camera.main.farClipPlane = 210f;
        else if(Camera.main.farClipPlane == 210f)     Camera.main.farClipPlane = 280f;

        if (SystemSettingManager.Instance != null)
            SystemSettingManager.Instance.SetFarClip(Camera.main.farClipPlane);
    }

    public void ButtonChangeLanguage()
    {
        PlayButtonSound();

        // Any language other than English switches to English, so the button only ever cycles
        // between the two.
        if (Localize.Instance.CurrentLanguage == "English")
        {
            Localize.Instance.CurrentLanguage = "Japanese";
        }
        else
        {
            Localize.Instance.CurrentLanguage = "English";
        }

        // Writes the new language into the first Text found under this button.
        this.GetComponentInChildren<Text>().text = "Language:" + Localize.Instance.CurrentLanguage;

        // When a SystemManager exists, this button's parent canvas is turned off and on. Otherwise
        // the title's system canvas is. Either way, OnDisable and OnEnable run again on the
        // canvas's children.
        if (SystemManager.Instance != null)
        {
            Canvas canvas = this.GetComponentInParent<Canvas>();
            canvas.gameObject.SetActive(false);
            canvas.gameObject.SetActive(true);
        }
        else
        {
            TitleManager.Instance.CanvasSystem.SetActive(false);
            TitleManager.Instance.CanvasSystem.SetActive(true);
        }

        if (CanvasUIRedrawManager.Instance != null)
        {
            CanvasUIRedrawManager.Instance.RedrawUILocalize();
        }
    }

    public void ButtonHelp()
    {
        AMenu.mInstance.showRateCenter(3);
        // Game time stays frozen at timeScale 0 until other code restores it.
        // MapCamera.Show(false) is one such place.
        Time.timeScale = 0f;
        CanvasHelpManager.Instance.Show();
    }


    public void ButtonPlayMovieAndRespawn()
    {
        // Nothing happens unless the video reports success. Then the window closes, the player
        // respawns, controls return and the car is repaired, in that order.
        AMenu.mInstance.showVideo((isSuccess) => 
        {
            if (isSuccess)
            {
                CloseThisWindow();
                AdsManager.Instance.PlayMovieReward();
                SystemManager.Instance.RespawnPlayer();
                SystemManager.Instance.SousaCanvasActive(true);
                SystemManager.Instance.CarRepair();
            }
        }
        );
    }

    public void ButtonBackToTitleOnCanvasPlayAds()
    {
        // Closes the ad canvas before ButtonTitle hands control to SystemManager.Title.
        CloseThisWindow();

        ButtonTitle();
    }

    public void CloseThisWindow()
    {
        // Deactivates the whole nearest parent Canvas, not just the button. Every close button
        // relies on being placed under the canvas it should hide.
        this.GetComponentInParent<Canvas>().gameObject.SetActive(false);
    }

    public void CloseThisWindow_AndShowTPC()
    {
        CloseThisWindow();
        SystemManager.Instance.SousaCanvasActive(true);
    }

    //その他画面でメニューのボタン
    public void OnClickBack()
    {
        // Leaves the settings screen and then saves all volume levels, so slider changes made in
        // settings are kept.
        PlayButtonSound();
        SystemManager.Instance.SettingBack();

        SoundManager.Instance.SaveVolumeAll();
    }

    public void OnClickSystem()
    {
        AMenu.mInstance.showRateCenter(3);
        PlayButtonSound();
        SystemManager.Instance.ShowSystemSetting();
    }

    public void OnClickGameSetting()
    {
        PlayButtonSound();

        SystemManager.Instance.ShowGameSetting();
        SoundManager.Instance.SaveVolumeAll();

        // The system message canvas is hidden whenever the game settings are opened. The status
        // and trophy screens below do the same.
        CanvasSystemMassageManager.Instance.gameObject.SetActive(false);
    }

    public void OnClickStatus()
    {
        PlayButtonSound();
        AMenu.mInstance.showRateCenter(3);
        // The banner is hidden only when an AdmobManager is present. Scenes without one skip this
        // step.
        if (AdmobManager.Instance != null)
            AdmobManager.Instance.AdmobBannerHide();

        SystemManager.Instance.HideGameSetting();
        StatusManager.Instance.ShowStatus(SystemManager.Instance.m_Character);
        SoundManager.Instance.SaveVolumeAll();
        CanvasSystemMassageManager.Instance.gameObject.SetActive(false);
    }
    public void OnClickTrophy()
    {
        AMenu.mInstance.showRateCenter(3);
        PlayButtonSound();
        if (AdmobManager.Instance != null)
            AdmobManager.Instance.AdmobBannerHide();

        SystemManager.Instance.HideGameSetting();
        CanvasTrophyManager.Instance.Show();
        SoundManager.Instance.SaveVolumeAll();
        CanvasSystemMassageManager.Instance.gameObject.SetActive(false);
    }




    //所場所に移動するボタン

    public void OnClickWarpSchlGate()
    {
        // Every warp button here follows the same order: click sound, teleport to the matching
        // SystemManager warp point, then SettingBack to close the menu.
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointSchlGate);
        SystemManager.Instance.SettingBack();
    }
    public void OnClickWarpSchlEntrance()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointSchlEntrance);
        SystemManager.Instance.SettingBack();
    }

    public void OnClickWarpSchl2F()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointSchl2F);
        SystemManager.Instance.SettingBack();
    }
    public void OnClickWarpSchl3F()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointSchl3F);
        SystemManager.Instance.SettingBack();
    }

    public void OnClickWarpSchlOkujou()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointSchlOkujou);
        SystemManager.Instance.SettingBack();
    }
    public void OnClickWarpSchlGym()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointSchlGym);
        SystemManager.Instance.SettingBack();
    }
    public void OnClickWarpSchlPool()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointSchlPool);
        SystemManager.Instance.SettingBack();
    }
    public void OnClickWarpConvenienceStore()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointConvenienceStore);
        SystemManager.Instance.SettingBack();
    }

    public void OnClickWarpHome()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointHome);
        SystemManager.Instance.SettingBack();
    }
    public void OnClickWarpHomeBoy()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointHomeBoy);
        SystemManager.Instance.SettingBack();
    }

    public void OnClickWarpCafe1()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointCafe1);
        SystemManager.Instance.SettingBack();
    }

    public void OnClickWarpHospital()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointHospital);
        SystemManager.Instance.SettingBack();
    }

    public void OnClickWarpKoban()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointKoban);
        SystemManager.Instance.SettingBack();
    }

    public void OnClickWarpSushi()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointSushi);
        SystemManager.Instance.SettingBack();
    }

    public void OnClickWarpPark1()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointPark1);
        SystemManager.Instance.SettingBack();
    }

    public void OnClickWarpYuenchi()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointYuenchi);
        SystemManager.Instance.SettingBack();
    }

    public void OnClickWarpTekkoujo()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointTekkoujo);
        SystemManager.Instance.SettingBack();
    }

    public void OnClickWarpCarRepairShop()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointCarRepairShop);
        SystemManager.Instance.SettingBack();
    }

    public void OnClickWarpHarbor()
    {
        PlayButtonSound();

        SystemManager.Instance.Warp(SystemManager.Instance.WarpPointHarbor);

        SystemManager.Instance.SettingBack();
    }

    public void OnDropdownChanged_CameraFar(int vl)
    {
        PlayButtonSound();

        // Dropdown entries 0 to 4 map to 50, 70, 100, 140 and 210. For example, entry 2 sets 100.
        // Any other index leaves the plane unchanged, and 280 is reachable only through
        // OnClick_FarAway.
        if(vl == 0)   Camera.main.farClipPlane = 50f;
        if(vl == 1)   Camera.main.farClipPlane = 70f;
        if(vl == 2)   Camera.main.farClipPlane = 100f;
        if(vl == 3)   Camera.main.farClipPlane = 140f;
        if(vl == 4)   Camera.main.farClipPlane = 210f;

        if (SystemSettingManager.Instance != null)
            SystemSettingManager.Instance.SetFarClip(Camera.main.farClipPlane);

    }
    public void OnClickNextTime()
    {
        PlayButtonSound();

        // Advances the in-game time, resets the shared static frame counter and raises the AI
        // time-update flag, so AI logic sees the new time.
        SystemManager.Instance.NextTime();
        SystemManager.FrameCnt = 0;
        SystemManager.Instance.AItime_UpdateFlagON();
    }

    public void OnClickCharaChange(int CharaNum)
    {
        PlayButtonSoundEnter();

        SystemManager.Instance.ChangeSelectCharacter(CharaNum);
    }
    public void OnClick_StudentsMinus()
    {
        PlayButtonSound();

        StudentManager.Instance.StudentsMinus();
    }
    public void OnClick_StudentsPlus()
    {
        PlayButtonSound();

        StudentManager.Instance.StudentsPlus();
    }

    public void OnClick_CharaOFF(int CharaNum)
    {
        // Removes all mob characters and the other main characters, and destroys the yakuza event
        // AI. The CharaNum argument plays no part in this.
        PlayButtonSound();

        SystemManager.Instance.CharaOff_MobAll();
        SystemManager.Instance.CharaOff_OtherMain();
        YakuzaEventManager.Instance.DestroyAI();
    }

    public void OnClick_CharaBoysOFF(int CharaNum)
    {
        PlayButtonSound();

        // The new ON/OFF state comes from flipping this button's own label, so the label and the
        // group's visibility must start out matching.
        SystemManager.Instance.CharaOff_Boys(ButtonTextReplaceONOFF());
    }
    public void OnClick_CharaGirlsOFF(int CharaNum)
    {
        PlayButtonSound();

        SystemManager.Instance.CharaOff_Girls(ButtonTextReplaceONOFF());
    }

    public void OnClick_CharaTeacherOFF(int CharaNum)
    {
        PlayButtonSound();

        SystemManager.Instance.CharaOff_Teachers(ButtonTextReplaceONOFF());
    }

    public void OnClick_CharaClerkOFF(int CharaNum)
    {
        PlayButtonSound();

        SystemManager.Instance.CharaOff_Clerks(ButtonTextReplaceONOFF());
    }

    public void OnClick_CharaPoliceOFF(int CharaNum)
    {
        PlayButtonSound();

        SystemManager.Instance.CharaOff_Police(ButtonTextReplaceONOFF());
    }


    public void OnClick_CarOFF(int CharaNum)
    {
        PlayButtonSound();

        // The same flipped state goes both to the scene's cars and to SystemSettingManager.CarON.
        bool bl = ButtonTextReplaceONOFF();

        SystemManager.Instance.CarOff(bl);

        SystemSettingManager.Instance.CarON = bl;
    }




    /// <summary>
    /// Treats the child label as the toggle state. If "OFF" appears after the first character it is
    /// replaced by "ON" and true is returned. Otherwise every "ON" becomes "OFF" and false is
    /// returned. For example, "Police OFF" becomes "Police ON" and returns true, and "Police ON"
    /// becomes "Police OFF" and returns false.
    /// </summary>
    bool ButtonTextReplaceONOFF()
    {
        PlayButtonSound();

        Text gettext = GetComponentInChildren<Text>();

        if (gettext.text.IndexOf("OFF") > 0)
        {
            gettext.text = gettext.text.Replace("OFF", "ON");
            return true;
        }
        else
        {
            gettext.text = gettext.text.Replace("ON", "OFF");
            return false;
        }
    }


    //アバター作成->CharaMake=========================================

    public void ButtonChangeCloth(int i)
    {
        // The overloads with an index apply an item directly through CharaMakeManager. The
        // parameterless overloads further down only switch which CharaMake panel is shown.
        PlayButtonSound();

        Debug.Log("Button i=" + i);
        CharaMakeManager.Instance.ChangeClothing(i, false);
    }

    public void ButtonChangeHair(int i)
    {
        PlayButtonSound();

        Debug.Log("Button i=" + i);
        CharaMakeManager.Instance.ChangeHair(i, true);
    }

    public void ButtonChangeGlasses(int i)
    {
        PlayButtonSound();

        Debug.Log("Button i=" + i);
        CharaMakeManager.Instance.ChangeGlasses(i);
    }

    public void ButtonChangeHairAcce(int i)
    {
        PlayButtonSound();

        Debug.Log("Button i=" + i);
        CharaMakeManager.Instance.ChangeHairAcce(i);
    }

    public void ButtonChangeColor(int i)
    {
        PlayButtonSound();

        Debug.Log("Button i=" + i);
        // Recolours with Type.None and no extra object, leaving the choice of target to
        // CharaMakeManager.
        CharaMakeManager.Instance.ChangeColor(i, CharaMakeManager.Type.None, null);
    }

    public void ButtonChangeEyeMate(int i)
    {
        PlayButtonSound();

        Debug.Log("Button i=" + i);
        CharaMakeManager.Instance.ChangeEyeMate(i, true);
    }

    public void ButtonChangeEditingMaterial(int i)
    {
        PlayButtonSound();

        Debug.Log("Button i=" + i);
        CharaMakeManager.Instance.ChangeEditingMaterial(i);
    }

    public void ButtonChangeCloth()
    {
        PlayButtonSound();

        CharaMakeCanvasManager.Instance.ShowCloth();
    }

    public void ButtonChangeHair()
    {
        PlayButtonSound();

        CharaMakeCanvasManager.Instance.ShowHair();
    }

    public void ButtonChangeAcce()
    {
        PlayButtonSound();

        CharaMakeCanvasManager.Instance.ShowAcce();
    }

    public void ButtonChangeGlasses()
    {
        PlayButtonSound();

        CharaMakeCanvasManager.Instance.ShowGlasses();
    }

    public void ButtonChangeEye()
    {
        PlayButtonSound();

        CharaMakeCanvasManager.Instance.ShowEye();
    }

    public void ButtonChangeFace()
    {
        PlayButtonSound();

        // Calls ChangeFace with -1 rather than a face index.
        CharaMakeManager.Instance.ChangeFace(-1);
    }

    /// <summary>
    /// Unlocked clothing is applied straight away. Locked clothing stores i and opens a prompt
    /// keyed "clothing-" + i, with unnlockclosthing as the callback. Clothing has no CanChange…
    /// guard, unlike hair, glasses and accessories.
    /// </summary>
    public void ButtonShowUnlockCloth(int i)
    {
        Debug.Log("CharaMakeManager.Instance.GetisLockCloth(" + i + ")" + CharaMakeManager.Instance.GetisLockCloth(i));
        if (CharaMakeManager.Instance.GetisLockCloth(i) == false)
        {
            ButtonChangeCloth(i);
            return;
        }
        PlayButtonSound();
        g_cloth_num = i;
        AMenu.mInstance.showUnlockMsg("观看视频可体验一天该服装或28元购买永久使用!", "clothing-" + i, unnlockclosthing);
    }

    public void ButtonShowUnlockHair(int i)
    {
        // When CharaMakeManager refuses hair changes, the click is ignored entirely, with no sound
        // and no prompt. Glasses and accessories below use their own guards the same way.
        if (CharaMakeManager.Instance.CanChangeHairCloth() == false)
            return;
        Debug.Log("CharaMakeManager.Instance.GetisLockHair(" + i + ")" + CharaMakeManager.Instance.GetisLockHair(i));
        if (CharaMakeManager.Instance.GetisLockHair(i) == false)
        {
            ButtonChangeHair(i);
            return;
        }
        PlayButtonSound();
        g_hair_num = i;
        AMenu.mInstance.showUnlockMsg("观看视频可体验一天该发型或10元购买永久使用!", "hair-" + i, unlockhair);
    }

    public void ButtonShowUnlockGlasses(int i)
    {
        if (CharaMakeManager.Instance.CanChangeGlassesCloth() == false)
            return;
        Debug.Log("CharaMakeManager.Instance.GetisLockGlasses(" + i + ")" + CharaMakeManager.Instance.GetisLockGlasses(i));
        if (CharaMakeManager.Instance.GetisLockGlasses(i) == false)
        {
            ButtonChangeGlasses(i);
            return;
        }
        PlayButtonSound();
        g_glasses_num = i;
        AMenu.mInstance.showUnlockMsg("观看视频可体验一天该眼镜或10元购买永久使用!", "glasses-" + i, unlockglasses);
    }

    public void ButtonShowUnlockAcce(int i)
    {
        if (CharaMakeManager.Instance.CanChangeAcceCloth() == false)
            return;
        Debug.Log("CharaMakeManager.Instance.GetisLockAcce(" + i + ")" + CharaMakeManager.Instance.GetisLockAcce(i));
        if (CharaMakeManager.Instance.GetisLockAcce(i) == false)
        {
            ButtonChangeHairAcce(i);
            return;
        }
        PlayButtonSound();
        g_acce_num = i;
        AMenu.mInstance.showUnlockMsg("观看视频可体验一天该配饰或10元购买永久使用!", "acce-" + i, unlockacce);
    }

    public void ButtonUnlock()
    {
        // On success, the item type and index come from the CanvasAdsUnlockManager on
        // CharaMakeManager.CanvasPlayMovieUnlock. The component is fetched before that canvas is
        // deactivated. Since Unlocktype holds one value, at most one of the four branches unlocks
        // and applies the item.
        AMenu.mInstance.showVideoMsg("观看视频可领取1天体验时间",
            (isSuccess) =>
            {
                if (isSuccess)
                {
                    // get parents,get num
                    CanvasAdsUnlockManager thiscanvas = CharaMakeManager.Instance.CanvasPlayMovieUnlock.GetComponent<CanvasAdsUnlockManager>();
                    PlayButtonSoundEnter();
                    AdsManager.Instance.PlayMovieReward();

                    CharaMakeManager.Instance.CanvasPlayMovieUnlock.SetActive(false);
                    int thisnum = thiscanvas.UnlockNum;

                    if (thiscanvas.Unlocktype == CanvasAdsUnlockManager.Type.Cloth)
                    {
                        CharaMakeManager.Instance.UnlockCloth(thisnum);
                        ButtonChangeCloth(thisnum);
                    }
                    if (thiscanvas.Unlocktype == CanvasAdsUnlockManager.Type.Acce)
                    {
                        CharaMakeManager.Instance.UnlockAcce(thisnum);
                        ButtonChangeHairAcce(thisnum);
                    }
                    if (thiscanvas.Unlocktype == CanvasAdsUnlockManager.Type.Glasses)
                    {
                        CharaMakeManager.Instance.UnlockGlasses(thisnum);
                        ButtonChangeGlasses(thisnum);
                    }
                    if (thiscanvas.Unlocktype == CanvasAdsUnlockManager.Type.Hair)
                    {
                        CharaMakeManager.Instance.UnlockHair(thisnum);
                        ButtonChangeHair(thisnum);
                    }
                }
            }
        );
    }

    /// <summary>
    /// Repeats the ButtonUnlock success steps as a named method that takes the video result as its
    /// parameter.
    /// </summary>
    void gx(bool isSuccess)
    {
        if (isSuccess)
        {
            // get parents,get num
            CanvasAdsUnlockManager thiscanvas = CharaMakeManager.Instance.CanvasPlayMovieUnlock.GetComponent<CanvasAdsUnlockManager>();
            PlayButtonSoundEnter();
            AdsManager.Instance.PlayMovieReward();

            CharaMakeManager.Instance.CanvasPlayMovieUnlock.SetActive(false);
            int thisnum = thiscanvas.UnlockNum;

            if (thiscanvas.Unlocktype == CanvasAdsUnlockManager.Type.Cloth)
            {
                CharaMakeManager.Instance.UnlockCloth(thisnum);
                ButtonChangeCloth(thisnum);
            }
            if (thiscanvas.Unlocktype == CanvasAdsUnlockManager.Type.Acce)
            {
                CharaMakeManager.Instance.UnlockAcce(thisnum);
                ButtonChangeHairAcce(thisnum);
            }
            if (thiscanvas.Unlocktype == CanvasAdsUnlockManager.Type.Glasses)
            {
                CharaMakeManager.Instance.UnlockGlasses(thisnum);
                ButtonChangeGlasses(thisnum);
            }
            if (thiscanvas.Unlocktype == CanvasAdsUnlockManager.Type.Hair)
            {
                CharaMakeManager.Instance.UnlockHair(thisnum);
                ButtonChangeHair(thisnum);
            }
        }
    }

    /// <summary>
    /// Callback for the clothing prompt. On success it unlocks and applies the index stored in
    /// g_cloth_num. On failure nothing changes and the item stays locked.
    /// </summary>
    public void unnlockclosthing(bool isSuccess)
    {
        if (isSuccess)
        {
            CharaMakeManager.Instance.UnlockCloth(g_cloth_num);
            ButtonChangeCloth(g_cloth_num);
        }
    }

    public void unlockhair(bool isSuccess)
    {
        if (isSuccess)
        {
            CharaMakeManager.Instance.UnlockHair(g_hair_num);
            ButtonChangeHair(g_hair_num);
        }
    }

    public void unlockglasses(bool isSuccess)
    {
        if (isSuccess)
        {
            CharaMakeManager.Instance.UnlockGlasses(g_glasses_num);
            ButtonChangeGlasses(g_glasses_num);
        }
    }

    public void unlockacce(bool isSuccess)
    {
        if (isSuccess)
        {
            CharaMakeManager.Instance.UnlockAcce(g_acce_num);
            ButtonChangeHairAcce(g_acce_num);
        }
    }

    /// <summary>
    /// Callback for the character prompt. It persists the unlock through SaveGameManager, redraws
    /// the game settings canvas and records "chara-" + index with AMenu.
    /// </summary>
    public void unlockchara(bool isSuccess)
    {
        if (isSuccess)
        {
            SaveGameManager.Instance.Unlock_Chara[g_chara_num] = true;
            SaveGameManager.Instance.SaveUnlockChara();
            CanvasGameSettingManager.Instance.UnlockRedraw();

            AMenu.mInstance.saveUnlockItem("chara-" + g_chara_num);
        }
    }

    public void ButtonAvator()
    {
        PlayButtonSoundEnter();
        // Loads the CharaMake scene with a 0.1 fade and turns the AMenu banner on.
        // ButtonTitleOnCharaMake turns it off again.
        FadeManager.Instance.LoadScene("CharaMake", 0.1f);
        AMenu.mInstance.triggerBanner(true);
    }

    public void ButtonStart()
    {
        // LoadFlag false marks a fresh start for LoadGameLaunch. When no LoadGameManager exists
        // the flag is simply not set.
        if(LoadGameManager.Instance != null)
        {
            LoadGameManager.Instance.LoadFlag = false;
        }
        PlayButtonSoundEnter();
        FadeManager.Instance.LoadScene("LoadGameLaunch", 0.5f);
    }
    public void ButtonStartFromCharaMake()
    {
        if(LoadGameManager.Instance != null)
        {
            LoadGameManager.Instance.LoadFlag = true;
        }
        PlayButtonSoundEnter();
        // Both character slots are saved and the third-person character is prepared before the
        // Launch scene starts loading.
        CharaMakeManager.Instance.Save(0);
        CharaMakeManager.Instance.Save(1);
        CharaMakeManager.Instance.MakeTPC_Ready();
        FadeManager.Instance.LoadScene("Launch", 0.5f);
    }

    public void ButtonChangeGender()
    {
        PlayButtonSound();
        CharaMakeManager.Instance.ChangeGender();
    }

    //タイトル->Title=========================================



    public void ButtonBackToTitleOnSystenSetting()
    {
        PlayButtonSound();
        CanvasBackToTitle.Instance.gameObject.SetActive(true);
    }

    public void ButtonTitle()
    {
        PlayButtonSoundEnter();
        SystemManager.Instance.Title();
    }

    public void ButtonTitleOnCharaMake()
    {
        PlayButtonSoundEnter();
        // Both Save calls run before the Destroy below removes CharaMakeManager's game object.
        CharaMakeManager.Instance.Save(0);
        CharaMakeManager.Instance.Save(1);
        FadeManager.Instance.LoadScene("Title", 1f);


        Destroy(CharaMakeManager.Instance.gameObject);
        AMenu.mInstance.triggerBanner(false);
    }

    public void ButtonOpenURL(string url)
    {
        PlayButtonSoundEnter();
        URLManager.Instance.OpenURL(url);
    }

    public void ButtonOpenURLBugReport(string url)
    {
        string lang = string.Empty;
        // Adds "&lang=eng" only when the current language name contains English.
        if (Localize.Instance.CurrentLanguage.IndexOf("English") >= 0)
            lang = "&lang=eng";

        // Appends the app identifier, version and a free flag to the caller's base URL. For
        // example, a base ending in "id=" becomes "id=" + identifier + "&ver=" + version +
        // "&free=free", plus the language part.
        url += Application.identifier + "&ver=" + Application.version + "&free=free" + lang;
        ButtonOpenURL(url);
    }

    public void ButtonShowSystemSettingOnTitle(bool bl)
    {
        AMenu.mInstance.showRateCenter(3);
        TitleManager.Instance.ShowSystemSetting(bl);
    }



    //ゲーム再開 スロットを選んで開始----------------------------
    public void ButtonSave1Game()
    {
        PlayButtonSoundEnter();
        SaveGameManager.Instance.Save(false);
    }

    public void ButtonLoad1GameOnTitle()
    {
        PlayButtonSoundEnter();
        // Selects slot 0 and sets LoadFlag to true so LoadGameLaunch resumes from a save. This is
        // the opposite of ButtonStart.
        if (LoadGameManager.Instance != null)
        {
            LoadGameManager.Instance.LoadSlot = 0;
            LoadGameManager.Instance.LoadFlag = true;
        }

        FadeManager.Instance.LoadScene("LoadGameLaunch", 1f);
    }



    public void ButtonNewGamePlayAds()
    {
        // The reward call comes first, then the normal new-game start.
        AdsManager.Instance.PlayMovieReward();
        ButtonStart();
    }

    public void ButtonLoadGameTitlePlayAds()
    {
        ButtonLoad1GameOnTitle();
    }

    public void ButtonLoadGameAvatorPlayAds()
    {
        ButtonStartFromCharaMake();
    }

    public void Button_PlayAdsWindowOnStart()
    {
        AMenu.mInstance.showRateCenter(3);
        AMenu.mInstance.showInGameSplash();
        // Reads the choice stored by Button_ShowCanvasVideoAd: 0 starts a new game, 1 loads from
        // the title and 2 starts from character making. Any other value runs only the two AMenu
        // calls above.
        int i = CanvasPlayVideoAd.Instance.GetInt();
        if (i == 0)
            ButtonNewGamePlayAds();
        if (i == 1)
            ButtonLoadGameTitlePlayAds();
        if (i == 2)
            ButtonLoadGameAvatorPlayAds();
    }

    public void Button_ShowCanvasVideoAd(int i)
    {
        AMenu.mInstance.showRateCenter(3);
        // Stores which start path was chosen before showing the video canvas, so
        // Button_PlayAdsWindowOnStart can act on it later.
        CanvasPlayVideoAd.Instance.SetInt(i);
        CanvasPlayVideoAd.Instance.gameObject.SetActive(true);
    }

    //ゲーム再開 スロットを選んで開始 終わり----------------------------


    //ゲームのアンロック------------------------
    public void ButtonUnlockGame(int num)
    {

    }

    /// <summary>
    /// Ordinary click sound, played by most navigation and toggle handlers.
    /// </summary>
    void PlayButtonSound()
    {
        SoundManager.Instance.PlaySe("itemmodesem");
    }

    /// <summary>
    /// Confirmation sound, used for scene changes, starts, saves and applied unlocks.
    /// </summary>
    void PlayButtonSoundEnter()
    {
        SoundManager.Instance.PlaySe("se_button_enter");
    }
}
