// Stand-in for the Adfurikun movie reward SDK: no movie is ever prepared or played, so no reward callback fires.
using System;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    // Only tests set this, to try a movie that was watched to the end.
    public static bool Watched = false;

    public Action<string> onPrepareSuccess;
    public Action<string, string> onStartPlaying;
    public Action<string, string> onFinishPlaying;
    public Action<string, string> onFailedPlaying;
    public Action<string, string> onCloseAd;

    public bool isPreparedMovieReward()
    {
        return Watched;
    }

    public void playMovieReward()
    {
        Debug.Log("Adfurikun: playMovieReward (no movie is shown)");
        if (!Watched)
        {
            return;
        }
        if (onStartPlaying != null)
        {
            onStartPlaying("test", "test");
        }
        if (onFinishPlaying != null)
        {
            onFinishPlaying("test", "test");
        }
        if (onCloseAd != null)
        {
            onCloseAd("test", "test");
        }
    }
}
