/*
 * Keeps one persistent LoadGameManager. Duplicates remove only their component in Awake, and the
 * survivor carries LoadFlag and LoadSlot across scene loads.
 */
using UnityEngine;
using Opsive.ThirdPersonController;
using Sirenix.OdinInspector;
using DG.Tweening;

public class LoadGameManager : SingletonMonoBehaviour<LoadGameManager>
{
    public bool LoadFlag = false;
    public int LoadSlot = -1;
    void Awake()
    {
        if (this != Instance)
        {
            Destroy(this);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {

    }
}
