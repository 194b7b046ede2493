/*
 * Makes an object fall once its health runs out by lifting all rigidbody constraints. Damage and
 * collisions both re-check health, and every collision plays a sound.
 */
using Opsive.ThirdPersonController;
using UnityEngine;

public class ChapelBellFallTriger : CharacterHealth
{
    private bool Fall;

    public override void Damage(float amount, Vector3 position, Vector3 force, float radius, GameObject attacker, GameObject hitGameObject)
    {
        base.Damage(amount, position, force, radius, attacker, hitGameObject);
        FallStart();
    }

    void FallStart()
    {
        if (CurrentHealth <= 0)
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            Fall = true;
        }
    }
    /// <summary>
    /// The sound plays on every collision, before the fall check; once the object is falling, the
    /// check is skipped.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        SoundPlay();
        if (Fall)
        {
            return;
        }
        FallStart();
    }
}
