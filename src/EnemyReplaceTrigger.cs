/*
 * Swaps this trigger for ReplaceEnemy when the player enters, but only while ON is set. Reset
 * disarms it, hides the enemy, shows the trigger again and moves the enemy to the trigger's
 * position and local rotation.
 */
using UnityEngine;

public partial class EnemyReplaceTrigger : MonoBehaviour
{
    public bool ON;
    public bool RigidbodyReset;
    
    void OnTriggerEnter(Collider other)
    {
        if (!ON)
        {
            return;
        }
        if (other.tag == "Player")
        {
            gameObject.SetActive(false);
            ReplaceEnemy.SetActive(true);
        }
    }
    public void Reset()
    {
        ON = false;
        ReplaceEnemy.SetActive(false);
        gameObject.SetActive(true);
        ReplaceEnemy.transform.position = gameObject.transform.position;
        ReplaceEnemy.transform.localRotation = gameObject.transform.localRotation;
    }
}
