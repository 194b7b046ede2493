/*
 * Runs the shop menu: it lists priced items, hides ammunition for weapon kinds that are not
 * equipped, and buys the entry picked. UpdateSentakusiCanvas copies the offered items into
 * itemsub, writes one label per item and opens the menu by setting SystemManager's wait flag.
 * Update then polls ChoiceSentakusi, checks money, and either raises inventory ammunition counts
 * or adds the item to the character before charging the price. The menu closes itself once the
 * wait flag is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Opsive.ThirdPersonController;

public class ShoppingSentakuManager : MonoBehaviour
{

	public static ShoppingSentakuManager Instance;



	[SerializeField]public List<ItemSub> itemsub  = new List<ItemSub>();

    void Awake()
    {
        Instance = this;
    }

	/// <summary>
	/// ChoiceSentakusi is a 1-based index into itemsub; -1 means no pick yet.
	/// </summary>
	void Update ()
	{
		if (SystemManager.Instance.ChoiceSentakusi >= 1) {
			int choice = SystemManager.Instance.ChoiceSentakusi - 1;

			CharacterStatus cstatus = SystemManager.Instance.m_Character.GetComponent<CharacterStatus>();
			Debug.Log ("Shop itemsub[" + choice + "]=" + itemsub [choice].Name);

            // Too little money resets ChoiceSentakusi to 0, so the same pick is not handled again
            // next frame. The return also skips this frame's close check.
            if (cstatus.Money < itemsub [choice].value) {
				SystemManager.Instance.MessageAdd (SingletonMonoBehaviour<Localize>.Instance.FindKey ("You dont have enough money"));
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySe ("buis");
				SystemManager.Instance.ChoiceSentakusi = 0;
				return;
			}
            bool itemadd=false;
            // Ammunition is recognised by its GameObject name containing Bullet, and the weapon
            // kind by the item's Name. A kind adds ammunition only when this player's matching Has
            // value is 0 or more.
            if ( itemsub[choice].gameObject.name.IndexOf("Bullet") >= 0)
            {
                int pnum = SystemManager.Instance.GetPlayerNum(SystemManager.Instance.m_Character);
                Inventory inventory = SystemManager.Instance.m_Character.GetComponent<Inventory>();
                var itemTypes = new List<ItemType>();
                inventory.GetAvailableItems(ref itemTypes);
                Debug.Log("Shop itemTypes.Count=" + itemTypes.Count);
                if (itemsub[choice].Name.IndexOf("Rocket") >= 0 && SaveGameManager.Instance.HasRocketLauncher[pnum]>=0)
                {
                    for (int i = 0; i < itemTypes.Count; i++)
                    {
                        if (itemTypes[i].ToString().IndexOf("Rocket") >= 0)
                        {
                            // Keeps the first count (GetItemCount with true) and adds Amount to
                            // the second. Every available item type whose name contains the kind
                            // gets topped up.
                            inventory.SetItemCount(itemTypes[i], inventory.GetItemCount(itemTypes[i], true), inventory.GetItemCount(itemTypes[i], false) + itemsub[choice].Amount);
                        }
                    }
                }
                if (itemsub[choice].Name.IndexOf("Pistol") >= 0 && SaveGameManager.Instance.HasPistol[pnum]>=0)
                {
                    for (int i = 0; i < itemTypes.Count; i++)
                    {
                        if (itemTypes[i].ToString().IndexOf("Pistol") >= 0)
                        {
                            inventory.SetItemCount(itemTypes[i], inventory.GetItemCount(itemTypes[i], true), inventory.GetItemCount(itemTypes[i], false) + itemsub[choice].Amount);
                        }
                    }
                }
                if (itemsub[choice].Name.IndexOf("Assault") >= 0 && SaveGameManager.Instance.HasAssaultRifle[pnum] >= 0)
                {
                    for (int i = 0; i < itemTypes.Count; i++)
                    {
                        if (itemTypes[i].ToString().IndexOf("Assault") >= 0)
                        {
                            inventory.SetItemCount(itemTypes[i], inventory.GetItemCount(itemTypes[i], true), inventory.GetItemCount(itemTypes[i], false) + itemsub[choice].Amount);
                        }
                    }
                }
                if (itemsub[choice].Name.IndexOf("ShotGun") >= 0 && SaveGameManager.Instance.HasShotGun[pnum] >= 0)
                {
                    for (int i = 0; i < itemTypes.Count; i++)
                    {
                        if (itemTypes[i].ToString().IndexOf("Shotgun") >= 0)
                        {
                            inventory.SetItemCount(itemTypes[i], inventory.GetItemCount(itemTypes[i], true), inventory.GetItemCount(itemTypes[i], false) + itemsub[choice].Amount);
                        }
                    }
                }
                if (itemsub[choice].Name.IndexOf("Sniper") >= 0 && SaveGameManager.Instance.HasSniperRifle[pnum] >= 0)
                {
                    for (int i = 0; i < itemTypes.Count; i++)
                    {
                        if (itemTypes[i].ToString().IndexOf("Sniper") >= 0)
                        {
                            inventory.SetItemCount(itemTypes[i], inventory.GetItemCount(itemTypes[i], true), inventory.GetItemCount(itemTypes[i], false) + itemsub[choice].Amount);
                        }
                    }
                }
                SaveGameManager.Instance.CheckHasWeapon(inventory, SystemManager.Instance.GetPlayerNum());
                // Set whether or not any count changed, so every ammunition pick that gets this
                // far is charged.
                itemadd = true;
            }
            else
            {
                 // Other items are bought only if AddItem accepts them; a false result skips the
                 // message and the payment.
                 itemadd = SystemManager.Instance.m_Character.GetComponent<CharacterStatus>().AddItem(itemsub[choice]);
            }
            if (itemadd)
            {
                SystemManager.Instance.MessageAdd(SingletonMonoBehaviour<Localize>.Instance.FindKey(itemsub[choice].Name) + "\n-￥" + itemsub[choice].value);
                // The price is passed as a negative amount so that it is deducted.
                SystemManager.Instance.MoneyAddPay(-itemsub[choice].value, true);
                if (SystemManager.Instance.m_ShoppingTrigger.ShopCharacter != null)
                {
                    ChatEvent talk = SystemManager.Instance.m_ShoppingTrigger.ShopCharacter.GetComponent<ChatEvent>();
                    talk.Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat(talk.str_Thankyou), 4.0f);
                }
            }
		}
		if (!SystemManager.Instance.isWaitingSentaku) {
			this.gameObject.SetActive (false);
			SentakuClose ();
		}
	}

	/// <summary>
	/// CheckHasWeapon runs before the Equip flags below are read. Filtered ammunition gets an empty
	/// label instead of being dropped, so each label's position stays equal to its itemsub index.
	/// </summary>
	public void UpdateSentakusiCanvas (List<ItemSub> isubs)
	{
		itemsub.Clear();
        itemsub.AddRange(isubs);

		SentakusiCommandManager com = this.GetComponent<SentakusiCommandManager>();
        List<string> buf = new List<string>();
        int pnum = SystemManager.Instance.GetPlayerNum(SystemManager.Instance.m_Character);
        SaveGameManager.Instance.CheckHasWeapon(SystemManager.Instance.m_Character.GetComponent<Inventory>(), pnum);
		for (int i = 0; i < itemsub.Count; i++) {
            if (itemsub[i].gameObject.name.IndexOf("Bullet") >= 0)
            {
                Debug.Log("itemsub[" + i + "].name " + itemsub[i].gameObject.name + " Name=" +itemsub[i].Name+" SaveGameManager.Instance.EquipRocketLauncher[" + pnum + "] " + SaveGameManager.Instance.EquipRocketLauncher[pnum]);
                // Here the weapon kind is read from the GameObject name, not from Name as in
                // Update.
                if (itemsub[i].gameObject.name.IndexOf("Rocket") >= 0 && SaveGameManager.Instance.EquipRocketLauncher[pnum] == false)
                {
                    buf.Add("");
                    continue;
                }
                if (itemsub[i].gameObject.name.IndexOf("Pistol") >= 0 && SaveGameManager.Instance.EquipPistol[pnum] == false)
                {
                    buf.Add("");
                    continue;
                }
                if (itemsub[i].gameObject.name.IndexOf("Assault") >= 0 && SaveGameManager.Instance.EquipAssaultRifle[pnum] == false)
                {
                    buf.Add("");
                    continue;
                }
                if (itemsub[i].gameObject.name.IndexOf("ShotGun") >= 0 && SaveGameManager.Instance.EquipShotGun[pnum] == false)
                {
                    buf.Add("");
                    continue;
                }
                if (itemsub[i].gameObject.name.IndexOf("Sniper") >= 0 && SaveGameManager.Instance.EquipSniperRifle[pnum] == false)
                {
                    buf.Add("");
                    continue;
                }
            }
            buf.Add(SingletonMonoBehaviour<Localize>.Instance.FindKey(itemsub[i].Name) + " ￥" + itemsub[i].value);
        }
        // An empty item list leaves AllEmpty true as well.
        bool AllEmpty = true;
        for (int i = 0; i < buf.Count; i++)
        {
            if (buf[i].Length>0)
            {
                AllEmpty = false;
                break;
            }
        }
        // With nothing to sell, it plays a buzz and lets the shop character say so if one is
        // present. It then returns without opening the menu or setting the wait flag.
        if (AllEmpty)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySe("buis");
            if (SystemManager.Instance.m_ShoppingTrigger.ShopCharacter != null)
            {
                ChatEvent talk = SystemManager.Instance.m_ShoppingTrigger.ShopCharacter.GetComponent<ChatEvent>();
                talk.Chat(SingletonMonoBehaviour<Localize>.Instance.FindShop("装填できる武器を持ってないぞ。"), 5.0f);
            }
            return;
        }
        com.SetText("", buf.ToArray());

		this.gameObject.SetActive (true);
		SystemManager.Instance.ChoiceSentakusi = -1;
		SystemManager.Instance.isWaitingSentaku = true;
		SystemManager.Instance.SousaCanvasActive (false);
	}
	/// <summary>
	/// Undoes the canvas hiding done when the menu opened and resets the camera.
	/// </summary>
	void SentakuClose ()
	{
		SystemManager.Instance.CameraReset ();
		SystemManager.Instance.SousaCanvasActive (true);
	}
}
