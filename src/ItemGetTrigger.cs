/*
 * Collects a pickup when a non-trigger collider enters it. Money pays amount through
 * SystemManager. Any other item is added to the CharacterStatus items of the entering object, then
 * either charged at its value or announced with a sound and a localized message. The pickup then
 * sets Got and deactivates itself, so it fires only once.
 */
using UnityEngine;


public class ItemGetTrigger : MonoBehaviour
{
    public bool ON = true;
    public ItemSub.Type type = ItemSub.Type.None;
    public bool TagPlayer = true;
    public bool TagCharacter1 = false;
    public bool TagEnemy = false;
    public bool Got = false;
    public int amount;
    public bool Pickup;

    void OnTriggerEnter(Collider col)
    {
        // With TagPlayer false, any non-trigger collider can collect; with it true, only a
        // Player-tagged one can.
        if (col.isTrigger || !this.enabled || (TagPlayer && col.tag != "Player"))
        {
            return;
        }
        if (type == ItemSub.Type.Money)
        {
            SystemManager.Instance.MoneyAddPay(amount, true, col.gameObject);
        }
        else
        {
            ItemSub i = GetComponent<ItemSub>();
            CharacterStatus status = col.gameObject.GetComponent<CharacterStatus>();
            // The entering object must carry a CharacterStatus, and this object must carry an
            // ItemSub.
            status.items.Add(i);
            if (i.value > 0 && !Pickup)
            {
                SystemManager.Instance.MoneyAddPay(-i.value, true, col.gameObject);
            }
            else
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySe("itemg_pop1");//音
                SystemManager.Instance.MessageAdd(SingletonMonoBehaviour<Localize>.Instance.FindKey("IGot1") + SingletonMonoBehaviour<Localize>.Instance.FindKey(GetComponent<ItemSub>().Name) + SingletonMonoBehaviour<Localize>.Instance.FindKey("IGot2"));
            }
        }
        Got = true;
        this.gameObject.SetActive(false);
    }
}
