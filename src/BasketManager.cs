/*
 * Registers itself as the static Instance on Awake; Add spawns a BasketBall copy parented under
 * the given transform.
 */
using UnityEngine;

public partial class BasketManager : MonoBehaviour
{
    [SerializeField]
    private Transform[] RandomPoint1;
    [SerializeField]
    private Transform[] RandomPoint2;
    [SerializeField]
    private Transform[] ShootPoint1;
    [SerializeField]
    private Transform[] ShootPoint2;
    public static BasketManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Add(Transform trm)
    {
        Instantiate(BasketBall, trm);
    }
}
