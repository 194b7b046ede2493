/*
 * The siren of a patrol car: it sounds (loop) and its lights turn on while the car is chasing,
 * that is from the moment the car is enabled, and stops when the car is wrecked or put away.
 */
using UnityEngine;

public class AgentPolice : MonoBehaviour
{
    [SerializeField] private AudioSource SirenSound;
    [SerializeField] private GameObject SirenLight;

    void OnEnable()
    {
        PlaySiren();
    }

    void OnDisable()
    {
        StopSiren();
    }

    public void PlaySiren()
    {
        if (SirenSound != null && !SirenSound.isPlaying)
        {
            SirenSound.loop = true;
            SirenSound.Play();
        }
        if (SirenLight != null)
        {
            SirenLight.SetActive(true);
        }
    }

    public void StopSiren()
    {
        if (SirenSound != null && SirenSound.isPlaying)
        {
            SirenSound.Stop();
        }
        if (SirenLight != null)
        {
            SirenLight.SetActive(false);
        }
    }
}
