/*
 * Holds one item's inspector-set data: amount, recovery, display name, category and price, which
 * the menus read to heal, give, price and filter items. It can also destroy an optional cover
 * object.
 */
using UnityEngine;

public partial class ItemSub : MonoBehaviour
{
    [SerializeField] public int Amount = 0;
    public enum Type
    {
        Money = 0,
        None,
        Recovery,
        Treasures,
        Eat,
        Drink,
        Key,
        HairAcce,
        RocketBullet,
        PistolBullet,
        AssaultRifleBullet,
        SniperRifleBullet,
        ShotGunBullet,
        Medicine,
    };
    [SerializeField] public int Recovery = 0;
    [SerializeField] public string Name = "";
    [SerializeField] public Type type = Type.None;
    [SerializeField] public int value = 100;

    public void RemoveCover() {
        if (CoverObj != null) {
            Destroy(CoverObj);
        }
    }

}
