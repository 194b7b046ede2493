using UnityEngine;
using Opsive.ThirdPersonController;
public class ParticleManager : MonoBehaviour
{
    public static ParticleManager Instance;
    void Awake()
    {
        Instance = this;
    }
}
