/*
 * Marks a button whose item is locked behind an ad: SetPlayMark(true) shows the "play video" mark,
 * SetPlayMark(false) hides it.
 */
using UnityEngine;

public class ButtonAdsPlay : MonoBehaviour
{
    [SerializeField]
    private GameObject PlayMark;

    public void SetPlayMark(bool bl)
    {
        if (PlayMark != null)
        {
            PlayMark.SetActive(bl);
        }
    }
}
