/*
 * On Awake, disables physics collisions between every layer set in layer and every layer set in
 * ignores, globally.
 */
using UnityEngine;
using RootMotion;

public class LayerCollisionIgnores: MonoBehaviour {

    public LayerMask layer;
    public LayerMask ignores;

    void Awake() {
        int[] layers = layer.MaskToNumbers();
        int[] ignoreLayers = ignores.MaskToNumbers();

        foreach (int l1 in layers) {
            foreach (int l2 in ignoreLayers) {
                Physics.IgnoreLayerCollision(l1, l2);
            }
        }
    }
}
