/*
 * Exposes itself through a static Instance set in Awake and holds two inspector-assigned arrays of
 * transforms.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using Sirenix.OdinInspector;

public class KumitaisouManager : MonoBehaviour
{
    public static KumitaisouManager Instance;

    [SerializeField]
    Transform[] RandomPoint1;
    [SerializeField]
    Transform[] RandomPoint2;

    void Awake()
    {
        Instance = this;
    }

    public void Add(Transform trm)
    {

    }
}
