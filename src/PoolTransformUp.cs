/*
 * Lifts any collider tagged "Character 1" or "Enemy" that enters this trigger below height py up
 * to py, keeping its x and z. Colliders that are themselves triggers are ignored.
 */
using UnityEngine;

/// <summary>
/// 触れたキャラクターを指定の高さより下に落とさない
/// </summary>
public class PoolTransformUp : MonoBehaviour
{
    [SerializeField]
    private float py = 1.919f;

    private void OnTriggerEnter(Collider col)
    {
        if (col.isTrigger)
        {
            return;
        }
        if (col.tag == "Character 1" || col.tag == "Enemy")
        {
            var p = col.gameObject.transform.position;
            if (p.y < py)
            {
                col.gameObject.transform.position = new Vector3(p.x, py, p.z);
            }
        }
    }
}
