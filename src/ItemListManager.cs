/*
 * Shows the controlled character's items as a choice menu, then uses or gives away the item
 * picked. ShowCharacterItem caches the character, stores the action and fills the menu through
 * UpdateSentakusiCanvas, which also activates this object and sets SystemManager's wait flag.
 * Update then polls SystemManager.ChoiceSentakusi each frame and applies the stored action to the
 * matching itemsub entry. It closes the menu once the wait flag is cleared. GetItemHandPosition
 * places an item that is already parented to a hand, using per-model offsets, either for this
 * menu's character or for a character passed in.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Abilities;
using Opsive.ThirdPersonController.Input;


public class ItemListManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; if several instances wake, the last one to wake is kept.
	/// </summary>
	public static ItemListManager Instance;

    /// <summary>
    /// Cached by ShowCharacterItem and read by Update, so ShowCharacterItem must run first.
    /// GetItemHandPosition falls back to it when no character is passed.
    /// </summary>
    private CharacterStatus m_CharacterStatus;
    /// <summary>
    /// Kept from ShowCharacterItem until Update handles the pick.
    /// </summary>
    public ItemAction itemAction;


	public enum ItemAction {
		Use,
		Equip,
		Give,
	};

	/// <summary>
	/// Snapshot of the character's items as shown in the menu. Menu entry n maps to itemsub[n-1],
	/// so removing an item from the character's own list afterward does not shift the indexes
	/// Update uses.
	/// </summary>
	[SerializeField]public List<ItemSub> itemsub  = new List<ItemSub>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Opens the menu for the given action. With a null or empty item list it only posts a message
    /// and returns, leaving the menu closed and the time scale unchanged. Otherwise the time scale
    /// is set to 0 after the menu is built.
    /// </summary>
    public void ShowCharacterItem(ItemAction action)
    {
        AMenu.mInstance.showRateCenter(3);
        m_CharacterStatus = SystemManager.Instance.m_Character.GetComponent<CharacterStatus>();
        itemAction = action;
        if (m_CharacterStatus.items == null || m_CharacterStatus.items.Count <= 0)
        {
            SystemManager.Instance.MessageAdd(SingletonMonoBehaviour<Localize>.Instance.FindKey("没物品"));
            return;
        }
        UpdateSentakusiCanvas(m_CharacterStatus.items);
        Time.timeScale = 0;

    }
    /// <summary>
    /// Sets the local pose of an item already under a hand. With cstatus null the pose is chosen
    /// for m_CharacterStatus. Checks run in priority order: Mixamo model, then a name containing
    /// TeddyBearSS (only for a passed character), then cat butler, then child, then a default.
    /// </summary>
    public void GetItemHandPosition(ItemSub itemsub, CharacterStatus cstatus=null)
    {
        Transform item = itemsub.transform;
        CharacterStatus holder = cstatus != null ? cstatus : m_CharacterStatus;
        bool isMixamo = false;
        if (cstatus == null)
        {
            isMixamo = SystemManager.Instance.isMixamoModel(m_CharacterStatus.gameObject);
        }
        else
        {
            isMixamo= SystemManager.Instance.isMixamoModel(cstatus.gameObject);
        }
        // Eat items get an eating pose; every other type uses the held-object poses in the else
        // branch.
        if (itemsub.type == ItemSub.Type.Eat)
        {
            if (isMixamo == true)
            {
                item.localPosition = new Vector3(-0.1212f, 0.0558f, 0.0568f);
                item.localRotation = Quaternion.Euler(0, 0, 0);
            }
            else if (cstatus != null && cstatus.gameObject.name.IndexOf("TeddyBearSS") >= 0)
            {
                item.localPosition = new Vector3(0.021f, -0.126f, -0.063f);
                item.localRotation = Quaternion.Euler(0.0f, 0.0f, -12.1f);
            }
            else if (SystemManager.Instance.isCatButler(holder.gameObject))
            {
                item.localPosition = new Vector3(0.0821f, -0.10539f, -0.2213f);
                item.localRotation = Quaternion.Euler(11.28f, 6.061f, -61.502f);
            }
            else if (SystemManager.Instance.isChild(holder.gameObject))
            {
                item.localPosition = new Vector3(0.0082f, -0.0761f, -0.09f);
                item.localRotation = Quaternion.Euler(7, 11.365f, -64.96f);
            }
            else
            {
                item.localPosition = new Vector3(0.047f, -0.073f, -0.0317f);
                item.localRotation = Quaternion.Euler(0.0f, 0.0f, -12.1f);
            }
            // These named overrides run after the general Eat pose and replace it. A Mixamo Pop
            // corn therefore ends at its own offset, and a child holder falls to the plain
            // override.
            if (itemsub.Name == "Pop corn")
            {
                if (isMixamo == true)
                {
                    item.localPosition = new Vector3(0.1361f, -0.063f, 0.054f);
                    item.localRotation = Quaternion.Euler(23.8f, -69.04f, 25);
                }
                else if (SystemManager.Instance.isCatButler(holder.gameObject))
                {
                    item.localPosition = new Vector3(0.14f, 0.049f, -0.483f);
                    item.localRotation = Quaternion.Euler(23.8f, -69.04f, -96.122f);
                }
                else
                {
                    item.localPosition = new Vector3(0.0756f, 0.0196f, -0.1453f);
                    item.localRotation = Quaternion.Euler(23.8f, -69.04f, -96.122f);
                }
            }
            if (itemsub.Name == "Ice cream")
            {
                if (isMixamo == true)
                {
                    item.localPosition = new Vector3(0.1361f, -0.0414f, -0.0951f);
                    item.transform.localRotation = Quaternion.Euler(26.0f, -69.04f, 27.5f);
                }
                else if (SystemManager.Instance.isCatButler(holder.gameObject))
                {
                    item.transform.localPosition = new Vector3(0.1388f, -0.042f, -0.088f);
                    item.transform.localRotation = Quaternion.Euler(31.046f, -25.876f, -157.022f);
                }
                else
                {
                    item.transform.localPosition = new Vector3(0.0756f, 0.0196f, -0.1453f);
                    item.transform.localRotation = Quaternion.Euler(23.8f, -69.04f, -96.122f);
                }
            }
        }
        else
        {
            if (isMixamo == true)
            {
                item.localPosition = new Vector3(-0.026f, -0.043f, 0.109f);
                item.localRotation = Quaternion.Euler(-33.331f, 1.574f, 49.007f);
            }
            else if (SystemManager.Instance.isCatButler(holder.gameObject))
            {
                item.localPosition = new Vector3(0.04f, -0.039f, -0.246f);
                item.localRotation = Quaternion.Euler(70.79f, -37.971f, -60.615f);
            }
            else if (SystemManager.Instance.isChild(holder.gameObject))
            {
                item.localPosition = new Vector3(0.0172f, 0.0219f, -0.0824f);
                item.localRotation = Quaternion.Euler(61.165f, -69.723f, -88.69601f);
            }
            else
            {
                item.localPosition = new Vector3(0.0631f, 0.0036f, -0.0696f);
                item.localRotation = Quaternion.Euler(74.829f, -125.85f, -124.196f);
            }
        }
    }
    /// <summary>
    /// Polls for a pick each frame while the menu is active. ChoiceSentakusi is -1 while waiting; a
    /// value of 1 or more is a 1-based menu index, so 3 selects itemsub[2].
    /// </summary>
    void Update()
    {
        if (SystemManager.Instance.ChoiceSentakusi >= 1)
        {
            int choice = SystemManager.Instance.ChoiceSentakusi - 1;
            bool isMixamo = SystemManager.Instance.isMixamoModel(m_CharacterStatus.gameObject);
            Debug.Log("isMixamo " + isMixamo + " name=" + (m_CharacterStatus.gameObject).name);
            if (itemAction == ItemAction.Use)
            {
                Debug.Log("ItemAction.Use");
                if (itemsub[choice].type == ItemSub.Type.Eat)
                {
                    m_CharacterStatus.GetComponent<RigidbodyCharacterController>().TryStartGenericAnime("", "eat_stand", false, false);
                    // Parenting comes first because GetItemHandPosition writes local position and
                    // rotation, which are relative to HandRtrm.
                    itemsub[choice].transform.SetParent(m_CharacterStatus.HandRtrm);
                    GetItemHandPosition(itemsub[choice]);

                    itemsub[choice].gameObject.SetActive(true);
                    m_CharacterStatus.SetDeleteItem(itemsub[choice].gameObject);
                    m_CharacterStatus.GetComponent<Health>().Heal(itemsub[choice].Recovery);
                    m_CharacterStatus.GetComponent<ChatEvent>().Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("Munch munch... Delicious!"), 4.0f);
                    m_CharacterStatus.SetShapeSmile(20);
                }
                if (itemsub[choice].type == ItemSub.Type.Drink || itemsub[choice].type == ItemSub.Type.Medicine)
                {
                    m_CharacterStatus.GetComponent<RigidbodyCharacterController>().TryStartGenericAnime("", "drink_stand", false, false);
                    itemsub[choice].transform.SetParent(m_CharacterStatus.HandRtrm);
                    // Resets the item to the default pose and shows it. GetItemHandPosition,
                    // called right after, overwrites the pose for this holder.
                    itemsubResetAndVisible(choice);
                    GetItemHandPosition(itemsub[choice]);
                    m_CharacterStatus.SetDeleteItem(itemsub[choice].gameObject);
                    if (itemsub[choice].type == ItemSub.Type.Drink || itemsub[choice].type == ItemSub.Type.Medicine)
                    {
                        m_CharacterStatus.GetComponent<Health>().Heal(itemsub[choice].Recovery);
                        m_CharacterStatus.GetComponent<ChatEvent>().Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("Gulp gulp...Delicious!"), 4.0f);
                        m_CharacterStatus.SetShapeSmile(20);
                    }
                }
                // Runs for every Use pick, including types with no branch above, so the item
                // leaves the character's list in each case.
                m_CharacterStatus.items.Remove(itemsub[choice]);
            }


            // Give needs a target in GiveChara; without one the pick does nothing here.
            if (itemAction == ItemAction.Give)
            {
                if (m_CharacterStatus.GiveChara != null)
                {
                    CharacterStatus give = m_CharacterStatus.GiveChara.GetComponent<CharacterStatus>();
					PlayerInput pi = give.GetComponent<PlayerInput>();
                    // Food, drink and medicine are refused when the receiver's Hungry is below 8;
                    // other types skip this check.
                    if ((itemsub[choice].type == ItemSub.Type.Medicine || itemsub[choice].type == ItemSub.Type.Eat || itemsub[choice].type == ItemSub.Type.Drink) && give.Hungry < 8)
                    {
                        if (give.Sex == 0)
                        {
                            give.GetComponent<ChatEvent>().Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("ハラいっぱいだ！"), 4.0f);
                        }
                        else
                        {
                            give.GetComponent<ChatEvent>().Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("おなかいっぱい！"), 4.0f);
                        }
                        give.GetComponent<RigidbodyCharacterController>().TryStartGenericAnime("", "talk_deney", false, false);
                        give.GetComponent<CharacterAI>().DanceRotateRestartInvoke();
                    }
                    else if (((!pi) && give.items.Count >= 2 && give.items[0].type == ItemSub.Type.Eat) || give.ID == -1 || !give.AddItem(itemsub[choice]))
                    {
                        give.GetComponent<ChatEvent>().Chat(SingletonMonoBehaviour<Localize>.Instance.FindKey("Items are full."), 4.0f);
                    }
                    else
                    {
                        // The item leaves the giver's list only after the receiver accepted it, so
                        // a refused gift leaves it in place.
                        m_CharacterStatus.items.Remove(itemsub[choice]);
                        m_CharacterStatus.GiveItem = itemsub[choice];
                        m_CharacterStatus.GetComponent<RigidbodyCharacterController>().TryStartGenericAnime("", "Give01", false, false);
                        m_CharacterStatus.transform.LookAt(new Vector3(give.transform.position.x, m_CharacterStatus.transform.position.y, give.transform.position.z));
                        Sit gsit = give.GetComponent<Sit>();
                        // The receiver turns to face the giver only when it has a Sit component
                        // that is not active; without Sit it keeps its facing.
                        if (gsit != null && gsit.IsActive == false)
                        {
                            give.transform.LookAt(new Vector3(m_CharacterStatus.transform.position.x, give.transform.position.y, m_CharacterStatus.transform.position.z));
                        }
                        CharacterAI ai = give.GetComponent<CharacterAI>();
                        ai.StopTalkWait = 3.0f;
                        // likeGain is (value + hungry) / 50 in integer division. Here hungry is
                        // half the receiver's Hungry for consumables and 0 otherwise. Example:
                        // value 100 with Hungry 40 gives (100 + 20) / 50 = 2; value 49 on a
                        // non-consumable gives 0. Both sides gain this amount, and mood rises by
                        // the same figure.
                        int likeGain = 0;
                        int hungry = 0;
                        if (itemsub[choice].type == ItemSub.Type.Medicine || itemsub[choice].type == ItemSub.Type.Eat || itemsub[choice].type == ItemSub.Type.Drink)
                        {
                            if (give.Hungry > 0) hungry = give.Hungry / 2;
                        }
                        likeGain = (itemsub[choice].value + hungry) / 50;
                        give.AddLike(m_CharacterStatus.ID, likeGain);
                        m_CharacterStatus.AddLike(give.ID, likeGain);
                        give.AddMood((itemsub[choice].value + hungry) / 50);

                        // Likability is read after AddLike, so this gift counts toward the
                        // thank-you test.
                        if (give.Likability[m_CharacterStatus.ID] > 0)
                        {
                            give.GetComponent<ChatEvent>().Chat(SingletonMonoBehaviour<Localize>.Instance.FindKey("Thank you!"), 4.0f);
                        }
                        else
                        {
                            give.GetComponent<ChatEvent>().Chat(SingletonMonoBehaviour<Localize>.Instance.FindChat("こんな物で ごまかされないぞ！"), 4.0f);
                        }
                        // A chasing or attacking receiver drops to Idle only if its likability
                        // toward the giver is now positive.
                        if (ai.isMoveMode == CharacterAI.MoveMode.Chase || ai.isMoveMode == CharacterAI.MoveMode.Attack)
                        {
                            if (give.Likability[m_CharacterStatus.ID] > 0)
                            {
                                ai.ChangeMoveMode(CharacterAI.MoveMode.Idle);
                            }
                        }
                    }
                }
            }
        }

        // Checked every frame, whether or not a pick came in. Once the wait flag is cleared, the
        // menu hides itself and restores the camera and control canvas; SetActive(false) does not
        // stop the rest of this call.
        if (!SystemManager.Instance.isWaitingSentaku)
        {
            this.gameObject.SetActive(false);
            SentakuClose();
        }
    }


	/// <summary>
	/// Uses the same pose as GetItemHandPosition's default Eat pose, then makes the item visible.
	/// </summary>
	void itemsubResetAndVisible(int choice)
	{
        itemsub[choice].transform.localPosition = new Vector3(0.047f, -0.073f, -0.0317f);
        itemsub[choice].transform.localRotation = Quaternion.Euler(0.0f,0.0f, -12.1f);
        itemsub[choice].gameObject.SetActive(true);
	}

    /// <summary>
    /// Copies the list so itemsub keeps its order while the character's list changes. It then
    /// builds one localized label per item in the same order, so menu indexes match itemsub.
    /// Setting ChoiceSentakusi to -1 and the wait flag makes Update wait for a fresh pick; the
    /// control canvas is hidden meanwhile.
    /// </summary>
    void UpdateSentakusiCanvas(List<ItemSub> isubs)
    {
        itemsub.Clear();
        itemsub.AddRange(isubs);

        SentakusiCommandManager com = this.GetComponent<SentakusiCommandManager>();
        List<string> buf = new List<string>();
        for (int i = 0; i < itemsub.Count; i++) {
			buf.Add(SingletonMonoBehaviour<Localize>.Instance.FindKey(itemsub[i].Name));
        }
        com.SetText("", buf.ToArray());

        
        this.gameObject.SetActive(true);
        SystemManager.Instance.ChoiceSentakusi = -1;
        SystemManager.Instance.isWaitingSentaku = true;
        SystemManager.Instance.SousaCanvasActive(false);
    }
    /// <summary>
    /// Undoes the canvas hiding done in UpdateSentakusiCanvas and resets the camera.
    /// </summary>
    void SentakuClose()
    {
        SystemManager.Instance.CameraReset();
        SystemManager.Instance.SousaCanvasActive(true);
    }
}
