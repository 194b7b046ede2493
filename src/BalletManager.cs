/*
 * Registers itself as the static Instance on Awake and keeps two serialized point arrays.
 */
using UnityEngine;

public class BalletManager : MonoBehaviour
{
    [SerializeField]
    private Transform[] RandomPoint1;
    [SerializeField]
    private Transform[] RandomPoint2;
    public static BalletManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Add(Transform trm)
    {
    }
}
