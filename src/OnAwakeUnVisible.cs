/*
 * Deactivates its GameObject in Awake, so the object starts hidden until something reactivates it.
 */
using UnityEngine;

public class OnAwakeUnVisible : MonoBehaviour
{
    /// <summary>
    /// 最初に非表示
    /// </summary>
    private void Awake()
    {
        gameObject.SetActive(false);
    }
}
