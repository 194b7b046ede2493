/*
 * Publishes the most recently awakened instance through the static Instance field.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
public partial class ParticleManager : MonoBehaviour
{
    public static ParticleManager Instance;
    void Awake()
    {
        Instance = this;
    }
}
