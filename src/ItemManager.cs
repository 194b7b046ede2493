/*
 * Exposes the scene's itemsubs array through a static Instance assigned in Awake.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using Sirenix.OdinInspector;

public class ItemManager : MonoBehaviour
{
    public static ItemManager Instance;
    public ItemSub[] itemsubs;


    private void Awake()
    {
        Instance = this;
    }
}
