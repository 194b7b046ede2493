/*
 * Enter is true while a Player-tagged collider is inside this trigger. Any Player-tagged collider
 * leaving clears it, even if another is still inside.
 */
using UnityEngine;

public class ShopEnterTrigger : MonoBehaviour
{
    public bool Enter;
    // Use this for initialization
    void Start()
    {
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            Enter = true;
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
        {
            Enter = false;
        }
    }
}
