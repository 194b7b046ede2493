/*
 * Plays a hit sound for hard impacts near the player, defaulting to "hit1", and deactivates the
 * object 180 s after such an impact.
 */
using UnityEngine;

public class ColliderSound : MonoBehaviour
{
    [SerializeField] private string soundfile;
    void Awake()
    {
        if (string.IsNullOrEmpty(soundfile))
        {
            soundfile = "hit1";
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        // A squared relative speed above 20 means more than about 4.47 units/s; each qualifying
        // hit schedules another deactivation.
        if (collision.relativeVelocity.sqrMagnitude > 20f && SystemManager.Instance.GetDistancePlayer(transform.position) < 500f)
        {
            SoundManager.Instance.PlaySe(soundfile);
            Invoke("DestroyObj", 180.0f);
        }
    }
    void DestroyObj()
    {
        gameObject.SetActive(false);
    }
}
