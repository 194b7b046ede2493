// Stand-in for the Adfurikun movie reward SDK: no movie is ever prepared or played, so no reward callback fires.
using System;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    public Action<string> onPrepareSuccess;
    public Action<string, string> onStartPlaying;
    public Action<string, string> onFinishPlaying;
    public Action<string, string> onFailedPlaying;
    public Action<string, string> onCloseAd;

    public bool isPreparedMovieReward()
    {
        return false;
    }

    public void playMovieReward()
    {
        Debug.Log("Adfurikun: playMovieReward (no movie is shown)");
    }
}
