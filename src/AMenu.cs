/*
 * Bridges the game to an Android host class through static Java calls: one persistent AMenu object
 * is created once, reads the ad counter from the host and asks it for a banner. Ad, toast, relock
 * and splash requests go out as host calls. Show methods that take a callback park it in one slot,
 * which onRewardSuccess or onRewardFailed invokes once and then clears. Update hides fixed UI
 * paths about once a second, more of them in review mode, and closes a requested splash once the
 * control panel exists.
 */
using DG.Tweening;
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Android와 연동하는 메뉴이다.
/// </summary>

public class AMenu : MonoBehaviour
{
    private String[] control_game_obj_names = { "Shop_001" };

    public static AMenu mInstance;
    public static float sttime;

    private long old_time;

    /// <summary>
    /// Defaults to 1, so IsReview reports true until CreateInstance replaces it with the host's
    /// value.
    /// </summary>
    public static int ads_ctr = 1;
    public static string javaClass = "gamelib.GameApi";

    public static void CreateInstance()
    {
        // The guard makes repeated calls do nothing, and the object survives scene loads, so one
        // instance serves the whole run.
        if (mInstance == null)
        {
            GameObject gameObject = new GameObject("AMenu");
            mInstance = gameObject.AddComponent<AMenu>();
            DontDestroyOnLoad(gameObject);
            sttime = Time.realtimeSinceStartup;
            AMenu.ads_ctr = mInstance.callIntJavaMethod("getAdsCtr", new object[0]);
            Debug.LogError("AMenu - CreateInstance - adsctr = " + AMenu.ads_ctr);
            mInstance.callVoidJavaMethod("postShowBanner", new object[0]);
        }
    }

    /// <summary>
    /// Returns true at most once per delay_time milliseconds of wall-clock time and stamps old_time
    /// on success; old_time starts at 0, so the first call passes. Example: with old_time 1000 and
    /// delay 500, a call at 1400 returns false, and a call at 1600 returns true and sets old_time
    /// to 1600.
    /// </summary>
    private bool delay_time_method(long delay_time)
    {
        System.DateTime d1 = System.DateTime.Now;
        long current_time = d1.Ticks / System.TimeSpan.TicksPerMillisecond;

        if (current_time - old_time > delay_time)
        {
            old_time = current_time;
            return true;
        }
        else
            return false;
    }

    bool isDebug = true;

    private void showLog(String msg)
    {
        isDebug = true;
        if (isDebug) Debug.LogError(msg);
    }

    float fireRate = 1;
    float nextFire = 0;
    public void Update()
    {
        Debug.logger.logEnabled = true;

        // Limits the hiding pass to once per fireRate second of fixed time. The pass repeats so
        // that objects in newly loaded scenes are hidden too. GameObject.Find only returns active
        // objects, so objects that are already hidden are skipped.
        if (Time.fixedTime > nextFire)
        {
            set_obj_disable("Canvas/Panel/Button_BugReport");
            set_obj_disable("Canvas/Panel/Button_Twitter");
            set_obj_disable("Canvas/Panel/TextVer");
            set_obj_disable("Canvas/Panel/Button_Review");
            set_obj_disable("CanvasSystemSetting/SystemSettingPanel/Panel/Button_Language");
            set_obj_disable("Canvas/VerText");
            set_obj_disable("ScreenShotShare");

            set_obj_disable("CF2-Opsive-TPC-Rig/CF2-Canvas/CF2-Panel/Button-Camera");
            //영상 광고 땜시
            if (IsReview())
            {
                set_obj_disable("CF2-Opsive-TPC-Rig/CF2-Canvas/CF2-Panel/Fire-Button");
                set_obj_disable("Canvas/Scroll View Cloth (Girl)/Viewport/Content/Button (2)");
                set_obj_disable("Canvas/Scroll View Cloth (Girl)/Viewport/Content/Button (1Girl)");
                set_obj_disable("Canvas/Scroll View Cloth (Girl)/Viewport/Content/Button (3)");
                set_obj_disable("Canvas/Scroll View Cloth (Girl)/Viewport/Content/Button (6)");
                set_obj_disable("Canvas/Scroll View Cloth (Girl)/Viewport/Content/Button (7)");
                set_obj_disable("Canvas/Scroll View Cloth (Boy)/Viewport/Content/Button (2)");
                set_obj_disable("Canvas/Scroll View Cloth (Boy)/Viewport/Content/Button (7)");

                //대쉬, 점프 버튼
                set_obj_disable("CF2-Opsive-TPC-Rig/CF2-Canvas/CF2-Panel/Action-Button");
                set_obj_disable("CF2-Opsive-TPC-Rig/CF2-Canvas/CF2-Panel/Jump-Button");
            }
            nextFire = Time.fixedTime + fireRate;

            // Set by showInGameSplash; the splash is closed on the first throttled pass that finds
            // the control rig panel.
            if (need_dismiss_splash)
            {
                find_obj = this.has_some_obj("CF2-Opsive-TPC-Rig/CF2-Canvas/CF2-Panel");
                if (find_obj)
                {
                    this.hideIngameSplash();
                    find_obj = false;
                }

            }
        }

        //Setting panel
        if (Time.timeScale == 0)
        {
            // Runs every frame, without the throttle, while the time scale is zero.
            set_obj_disable("CanvasGameSetting/GameSettingPanel/ButtonBugReport"); //BugReport, Language
            set_obj_disable("CanvasGameSetting/GameSettingPanel/Button_Language (1)");
        }
    }

    private void set_obj_disable(String obj_path)
    {
        GameObject obj = GameObject.Find(obj_path);
        if (obj != null) obj.SetActive(false);
    }

    /// <summary>
    /// Each call builds a new handle to the host class and calls the named static method with pms
    /// as its arguments.
    /// </summary>
    public void callVoidJavaMethod(String method, object[] pms)
    {
        AndroidJavaClass jc = new AndroidJavaClass(javaClass);
        if (jc == null) return;

        jc.CallStatic(method, pms);
    }

    public bool callBoolJavaMethod(String method, object[] pms)
    {
        AndroidJavaClass jc = new AndroidJavaClass(javaClass);
        if (jc == null) return false;

        return jc.CallStatic<bool>(method, pms);
    }

    public int callIntJavaMethod(String method, object[] pms)
    {
        AndroidJavaClass jc = new AndroidJavaClass(javaClass);
        if (jc == null) return 0;

        return jc.CallStatic<int>(method, pms);
    }

    /// <summary>
    /// One slot shared by showVideo, showVideoMsg and showUnlockMsg: a newer request replaces a
    /// pending callback, and the replaced one never fires.
    /// </summary>
    Action<bool> callAction;
    public void onRewardSuccess() //java에서 activity로 불린다. 성공.
    {
        // Clearing the slot after the call makes each callback fire at most once, even if the host
        // reports twice.
        if (callAction != null) callAction(true);
        callAction = null;
    }

    public void onRewardFailed() //java에서 activity로 불린다. 실패.
    {
        if (callAction != null) callAction(false);
        callAction = null;
    }



    public void showCenterAd()
    {
        callVoidJavaMethod("postShowInter", new object[0]);
    }

    public void showVideo(Action<bool> callback)
    {
        callAction = callback;
        callVoidJavaMethod("postShowVedio", new object[0]);
    }

    /// <summary>
    /// The host decides from adPoint whether an interstitial is due; showRateCenter shows one only
    /// when this returns true.
    /// </summary>
    public bool rateShowCenter(int adPoint)
    {
        return callBoolJavaMethod("rateShowAds", new object[] { adPoint });
    }

    public void showRateCenter(int adPoint)
    {
        if (rateShowCenter(adPoint)) showCenterAd();
    }


    public void showMessage(String msg)
    {
        callVoidJavaMethod("showToast", new object[] { msg });
    }

    public void checkRelock()
    {
        callVoidJavaMethod("checkRelock", new object[0]);
    }
    public void relockItem(String item)
    {
        // Expects "type-id": for example, "hair-3" splits into "hair" and "3" and calls
        // ReLockHair(3). A string without '-' throws IndexOutOfRangeException, a non-numeric id
        // throws FormatException, and an unknown type does nothing.
        String[] ids = item.Split(new char[] { '-' });
        int id = int.Parse(ids[1]);
        if ("hair".Equals(ids[0]))
        {
            if (CharaMakeManager.Instance != null)
                CharaMakeManager.Instance.ReLockHair(id);
        }
        else if ("clothing".Equals(ids[0]))
        {
            if (CharaMakeManager.Instance != null)
                CharaMakeManager.Instance.ReLockCloth(id);
        }
        else if ("glasses".Equals(ids[0]))
        {
            if (CharaMakeManager.Instance != null)
                CharaMakeManager.Instance.ReLockGlasses(id);
        }
        else if ("acce".Equals(ids[0]))
        {
            if (CharaMakeManager.Instance != null)
                CharaMakeManager.Instance.ReLockAcce(id);
        }
        else if ("chara".Equals(ids[0]))
        {
            if (SaveGameManager.Instance != null)
            {
                // For characters, the id indexes Unlock_Chara directly, and the change is saved at
                // once.
                SaveGameManager.Instance.Unlock_Chara[id] = false;
                SaveGameManager.Instance.SaveUnlockChara();
            }
        }
    }

    //Choice interface 광고 (fail?, 성공?)
    public void showVideoMsg(String msg, Action<bool> callback)
    {
        callAction = callback;
        callVoidJavaMethod("postShowVideoMessage", new object[] { msg });
    }

    //잠금해제 된 Item======
    public void saveUnlockItem(string item)
    {
        callVoidJavaMethod("saveUnlockItem", new object[] { item });
    }


    //게임중 Splash =================
    public void showInGameSplash()
    {
        callVoidJavaMethod("postShowSplash", new object[0]);
        need_dismiss_splash = true;
    }

    public void hideIngameSplash()
    {
        callVoidJavaMethod("postHideSplash", new object[0]);
        need_dismiss_splash = false;
    }
    private bool need_dismiss_splash = false;

    public bool has_some_obj(String obj_path)
    {
        GameObject obj = GameObject.Find(obj_path);
        return obj != null;
    }

    /// <summary>
    /// Choice Interface
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="itemId"></param>
    /// <param name="callback"></param>
    public void showUnlockMsg(string msg, string itemId, Action<bool> callback)
    {
        callAction = callback;
        callVoidJavaMethod("postShowChooseMessage", new object[] { msg, itemId });
    }

    public bool IsReview()
    {
        // Review mode covers counter values 0 and 1; any other value leaves the extra buttons
        // visible.
        return AMenu.ads_ctr == 0 || ads_ctr == 1;
    }

    public void triggerBanner(bool hide)
    {
        callVoidJavaMethod("triggerBanner", new object[] { hide });
    }

    public bool find_obj = false;
}
