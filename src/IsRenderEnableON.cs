/*
 * Enables mAnimeRotate only while a camera renders this object, and disables it otherwise.
 */
using UnityEngine;



public class IsRenderEnableON : MonoBehaviour
{
    [SerializeField]
    private AnimeRotate mAnimeRotate;

    private void OnBecameVisible()
    {
        mAnimeRotate.enabled = true;
    }

    private void OnBecameInvisible()
    {
        mAnimeRotate.enabled = false;
    }
}
