/*
 * Persists across scenes and connects to a rewarded-video ad component. The first Update finds
 * that component by its scene object name and registers log callbacks for its playback events.
 * Later Updates poll whether a reward video is ready. PlayMovieReward plays the video when it is
 * ready or falls back to NendFullBoardShow, and it needs that first Update to have run so that
 * rewardUtility is set.
 */
using UnityEngine;

public partial class AdsManager : MonoBehaviour
{
    private AdfurikunMovieRewardUtility rewardUtility;
    public static AdsManager Instance;
    [SerializeField]
    private bool Test;
    bool Initialized;
    /// <summary>
    /// Countdown that throttles the readiness log; a nonzero inspector value delays the first
    /// check.
    /// </summary>
    [SerializeField]
    int frame;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Called on every frame, both before and after initialization.
        AMenu.CreateInstance();

        if (!Initialized)
        {
            Initialized = true;



            rewardObject = GameObject.Find("AdfurikunMovieRewardUtility");

            if (rewardObject == null)
            {
                // Instantiated copies get the (Clone) suffix, so this covers a spawned prefab.
                rewardObject = GameObject.Find("AdfurikunMovieRewardUtility(Clone)");
            }

            this.rewardUtility = rewardObject.GetComponent<AdfurikunMovieRewardUtility>();

            this.rewardUtility.onPrepareSuccess = onPrepareSuccess;
            this.rewardUtility.onStartPlaying = onStartPlaying;
            this.rewardUtility.onFinishPlaying = onFinishedPlaying;
            this.rewardUtility.onFailedPlaying = onFailedPlaying;
            this.rewardUtility.onCloseAd = onCloseAd;


            Debug.Log("Adfuri 初期化完了?");
        }
        else
        {
            // Once the video is ready, this logs and sets frame to 30, then skips 30 frames of
            // decrements before checking again, so the log repeats about every 31 frames while the
            // video stays ready.
            if (frame == 0 && rewardUtility.isPreparedMovieReward() == true)
            {
                Debug.Log("Adfuri 動画リワード初期化完了");
                frame = 30;
            }
            else if (frame > 0)
            {
                frame--;
            }
        }
    }

    /**
       * 動画の再生準備が完了した時に呼び出されます。
       */
    private void onPrepareSuccess(string appId)
    {
        Debug.Log("adfuri " + appId + ":準備完了");
    }
    /**
     * 動画の再生が始まった時に呼び出されます。
     */
    private void onStartPlaying(string appId, string adnetworkKey)
    {
        Debug.Log("adfuri " + appId + ":再生開始" + adnetworkKey);
    }
    /**
     * 動画の再生が終了した時に呼び出されます。
     */
    private void onFinishedPlaying(string appId, string adnetworkKey)
    {

        Debug.Log("adfuri " + appId + ":再生終了" + adnetworkKey);
    }
    /**
     * 動画の再生に失敗した時に呼び出されます。
     */
    private void onFailedPlaying(string appId, string adnetworkKey)
    {

        Debug.Log("adfuri " + appId + ":再生失敗" + adnetworkKey);
    }
    /**
     * 動画を閉じた時に呼び出されます。
     */
    private void onCloseAd(string appId, string adnetworkKey)
    {

        Debug.Log("adfuri " + appId + ":広告閉じた" + adnetworkKey);
    }

    public void PlayMovieReward()
    {
        // Test mode returns before touching rewardUtility, so no ad plays.
        if (Test)
        {
            Debug.Log("Adfuri 動画リワード再生 Testなので再生しない");
            return;
        }
        Debug.Log("Adfuri 動画リワード再生");
        if (this.rewardUtility.isPreparedMovieReward())
        {
            this.rewardUtility.playMovieReward();
        }
        else
        {
            NendFullBoardShow();
        }
    }

    public void NendFullBoardLoad()
    {
    }
    public void NendFullBoardShow()
    {
    }
}
