/*
 * Saves and restores game state per save slot through ES2 keys that end in "_Slot" plus the slot
 * number. Start takes the slot and load flag from LoadGameManager, runs Load when that flag is
 * set, and runs LoadSystem in either case. Save runs as a coroutine that writes each queued
 * CharacterStatus with its item list, the slot's list of saved IDs, other managers' state, the
 * controlled character's weapon counts, settings and the day. Load reads that ID list back and
 * maps each ID onto a live scene character, copying the saved fields onto it. The Has and Equip
 * arrays are shared by the weapon save, load and check methods, with -1 meaning a weapon is not
 * held.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Opsive.ThirdPersonController;
using System;

public class SaveGameManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so other scripts reading Instance before this Awake runs see null.
	/// </summary>
	public static SaveGameManager Instance;
	public int SaveDataVerNow = 1;//Save Data Ver
	[NonSerialized]
	public int SaveDataVer;//Load Data Ver
	public bool[] Unlock_Chara = new bool[]{ true, true , false , false , false, false }; //Natsumi ok
	[SerializeField]
	Opsive.ThirdPersonController.ItemType[] itemtypes;
	[SerializeField]
	Opsive.ThirdPersonController.ItemType[] itemtypesConsumable;
	
	
	
	public bool Unlock_MyCar1WhiteRepair;
	public bool Unlock_MyCar2SportsRepair;
	public StudentManager.HowMany NumStudent;
	public float ViewDistance = 140;
	public int KillCnt;

	//Daily
	public int Day = 1;
	
	public bool LoadFlag;
	/// <summary>
	/// One flag per slot, indexed by Slot in SaveStart, so Slot has to be 0 or 1 there; the whole
	/// array is stored under the single key "Saved" that every slot shares.
	/// </summary>
	public bool[] Saved = new bool[2];
	//RealLongPlay
	public int Slot;//0~1
	
	/// <summary>
	/// Weapon counts indexed by character number; Awake sizes each of these to five and fills them
	/// with -1, the value that means not held.
	/// </summary>
	public int[] HasAssaultRifle;
	public int[] HasPistol;
	public int[] HasKatana;
	public int[] HasShotGun;
	public int[] HasSniperRifle;
	public int[] HasRocketLauncher;
	/// <summary>
	/// Set true by CheckHasWeapon when the inventory holds a matching item type; these flags are
	/// not written to the save.
	/// </summary>
	public bool[] EquipAssaultRifle;
	public bool[] EquipPistol;
	public bool[] EquipKatana;
	public bool[] EquipShotGun;
	public bool[] EquipSniperRifle;
	public bool[] EquipRocketLauncher;

	/// <summary>
	/// Statuses queued for saving; Load appends each NPC it restores so the next save writes it
	/// again, and AddWaitSaveStatus skips IDs already present.
	/// </summary>
	List<CharacterStatus> CStatusList = new List<CharacterStatus>();

	public void Awake()
	{
		Instance = this;

		HasAssaultRifle = new int[5];
		HasPistol = new int[5];
		HasKatana = new int[5];
		HasShotGun = new int[5];
		HasSniperRifle = new int[5];
		HasRocketLauncher = new int[5];

		EquipAssaultRifle = new bool[5];
		EquipPistol = new bool[5];
		EquipKatana = new bool[5];
		EquipShotGun = new bool[5];
		EquipSniperRifle = new bool[5];
		EquipRocketLauncher = new bool[5];

		// All twelve arrays have length five, so one loop bound covers them all.
		for(int i = 0; i <HasAssaultRifle.GetLength(0); i++)
		{
			HasAssaultRifle[i] = -1;
			HasPistol[i] = -1;
			HasKatana[i] = -1;
			HasShotGun[i] = -1;
			HasSniperRifle[i] = -1;
			HasRocketLauncher[i] = -1;

			EquipAssaultRifle[i] = false;
			EquipPistol[i] = false;
			EquipKatana[i] = false;
			EquipShotGun[i] = false;
			EquipSniperRifle[i] = false;
			EquipRocketLauncher[i] = false;

		}

		AMenu.CreateInstance();
		// CreateInstance runs first because checkRelock is reached through AMenu.mInstance.
		AMenu.mInstance.checkRelock(); //ロック/アンロックを切り替え
	}

	


	// Use this for initialization
	void Start () {
		LoadFlag = LoadGameManager.Instance.LoadFlag;
		// A negative LoadSlot keeps whatever Slot already holds.
		if (LoadGameManager.Instance.LoadSlot >= 0) Slot = LoadGameManager.Instance.LoadSlot;
		if(LoadFlag) Load();
		// Runs whether or not a save is loaded, so settings and unlocks for the chosen slot are
		// read on every start.
		LoadSystem();
		// Unity's Invoke finds the method by its string name one second later, so renaming the
		// method stops the call without any compile error.
		Invoke("MesWeaponHimawariInvoke",1);
	}

	/// <summary>
	/// Shows a hint for three extra seconds when WeaponShopCheck reports no weapon and the player's
	/// PickupItem ability is enabled.
	/// </summary>
	void MesWeaponHimawariInvoke()
	{
		if (StudentManager.Instance != null) {
			bool hasWeapon = StudentManager.Instance.WeaponShopCheck ();
			if (!hasWeapon) {

				//アイテムを持っていない場合メッセージを出す
				if (SystemManager.Instance.m_Character.GetComponent<Opsive.ThirdPersonController.Abilities.PickupItem> ().enabled == true) {
					if (SystemManager.Instance != null) {
						SystemManager.Instance.MessageAdd (Localize.Instance.FindKey ("武器が必要なら【ひまわり組】に行こう！  『鉄工所』のすぐ近くにある。"));
						SystemManager.Instance.MessageTimePlus (3);
					}
				}
			}
		}
	}

	/// <summary>
	/// When TimeReturn is true, Time.timeScale is reset to 1, but only after every write in the
	/// coroutine has finished.
	/// </summary>
	public void Save(bool TimeReturn = false)
	{
		StartCoroutine (SaveStart(TimeReturn));
	}

	IEnumerator SaveStart(bool TimeReturn = false)
	{

		CanvasSystemMassageManager.Instance.Show(Localize.Instance.FindKey("セーブ中"), 10);
		
		// Waits one frame so the saving message can appear before the synchronous writes below.
		yield return null;

		Saved [Slot] = true;

		// Both playable characters are queued on every save; AddWaitSaveStatus ignores ID -1 and
		// IDs already queued.
		AddWaitSaveStatus(SystemManager.Instance.ChangeCharacter[0].GetComponent<CharacterStatus>());
		AddWaitSaveStatus(SystemManager.Instance.ChangeCharacter[1].GetComponent<CharacterStatus>());

		// Sized after queueing, so it holds one ID per queued status; for example, two players
		// plus three NPCs restored by Load give five IDs.
		int[] CStatusID = new int[CStatusList.Count];

		string Logs = "SavedStatus Log ";
		if (CStatusList != null) {
			if(CStatusList.Count>0)
			{
				for (int i = 0; i < CStatusList.Count; i++) {
					SaveStatus (CStatusList[i]);
					CStatusID [i] = CStatusList [i].ID ;
					Logs += CStatusID [i] + "  ";
				}
			}
		}

		Debug.Log (Logs);

		// The ID list is stored per slot, and Load uses it to know which NPC statuses to restore.
		ES2.Save (Saved, "Saved");
		ES2.Save (CStatusID, "SavedStatus" + SlotStr ());

		//イベント起こした状態のPickupItemやMoneyItemをセーブ


		MoneyActiveManager.Instance.Save ();
		PickupItemActiveManager.Instance.Save ();
		TrophyManager.Instance.Save ();
		// Only the currently controlled character's weapons are written, under its player number.
		SaveHasWeapon (SystemManager.Instance.m_Character.GetComponent<Inventory> (),SystemManager.Instance.GetPlayerNum(SystemManager.Instance.m_Character));
		CanvasSystemMassageManager.Instance.Show (Localize.Instance.FindKey("セーブ完了"), 1);

		// SaveSystem also writes the Unlock_Chara array.
		SaveSystem ();
		SaveGameStatus ();


        if (TimeReturn)
        {
            Time.timeScale = 1;
        }
    }

	/// <summary>
	/// Restores player statuses first, then the NPCs listed in the slot's SavedStatus array, then
	/// trophies and the day; settings come from LoadSystem in Start instead.
	/// </summary>
	public void Load()
	{
		Debug.Log ("セーブデータロード");

		string key = "Saved"; 
		if(ES2.Exists(key)) Saved= ES2.LoadArray<bool>(key);


		//メイン生徒ステータス
		for (int i = 0; i < SystemManager.Instance.ChangeCharacter.GetLength (0); i++) {
			if (SystemManager.Instance.ChangeCharacter [i] == null)
				continue;
			
			CharacterStatus cs = SystemManager.Instance.ChangeCharacter [i].GetComponent<CharacterStatus> ();
			CharacterStatus cls = LoadStatus (cs.ID);
			if (cls != null)
				cs.DeepCopy (cls);
			List<ItemSub> Item1 = LoadStatusItems (cs.ID);
			if (Item1 != null)
				cs.items = Item1;
			if (cls != null)
				Destroy (cls.gameObject);

		}


		int[] SavedStatus = null;
		key = "SavedStatus" + SlotStr ();
		if(ES2.Exists(key)) SavedStatus = ES2.LoadArray<int>(key);
		
		// IDs of the first two playable characters, which the loop above already restored, so they
		// are skipped in the list below.
		int[] ID_ns = new int[] { SystemManager.Instance.ChangeCharacter [0].GetComponent<CharacterStatus> ().ID, SystemManager.Instance.ChangeCharacter [1].GetComponent<CharacterStatus> ().ID };
		bool ns = false;
		if (SavedStatus != null) {
			for (int i = 0; i < SavedStatus.GetLength (0); i++) {
				Debug.Log ("0 SavedStatus[" + i + "]=" + SavedStatus [i]);
				CharacterStatus nPCCharacterStatus = null;

				// IDs under 100 are students; each class code covers a block of 16 IDs, so the
				// index is ID - 1 - 16 * block. For example, if ID 20 maps to class 12, it becomes
				// Students1_2[3].
				if (SavedStatus [i] < 100) {

					for (int j = 0; j < ID_ns.GetLength (0); j++) {
						if (SavedStatus [i] == ID_ns [j]) {
							ns = true;
							break;
						}
					}



					if (ns) {
						// ns is declared outside the loop, so it has to be reset before moving on
						// or every later ID would be skipped.
						ns = false;
						continue;
					}
					// If GetClassroomFromID returns a code not listed below, nPCCharacterStatus
					// stays null and the ID is only logged.
					int classnum = 11;
					classnum = StudentManager.Instance.GetClassroomFromID (SavedStatus [i]);//生徒のステータスから該当クラスを探すメソッド
					if (classnum == 11) {
						nPCCharacterStatus = StudentManager.Instance.Students1_1 [SavedStatus [i] - 1].GetComponent<CharacterStatus> ();
					}
					if (classnum == 12) {
						nPCCharacterStatus = StudentManager.Instance.Students1_2 [(SavedStatus [i] - 1) - 16].GetComponent<CharacterStatus> ();
					}
					if (classnum == 21) {
						nPCCharacterStatus = StudentManager.Instance.Students2_1 [(SavedStatus [i] - 1) - 32].GetComponent<CharacterStatus> ();
					}
					if (classnum == 22) {
						nPCCharacterStatus = StudentManager.Instance.Students2_2 [(SavedStatus [i] - 1) - 48].GetComponent<CharacterStatus> ();
					}
					if (classnum == 31) {
						nPCCharacterStatus = StudentManager.Instance.Students3_1 [(SavedStatus [i] - 1) - 64].GetComponent<CharacterStatus> ();
					}
					if (classnum == 32) {
						nPCCharacterStatus = StudentManager.Instance.Students3_2 [(SavedStatus [i] - 1) - 80].GetComponent<CharacterStatus> ();
					}

				} else {

					//先生
					if (SavedStatus [i] == 100) {
						// IDs of 100 and above are matched one by one to fixed objects; an
						// unlisted ID leaves the status null, so it is only logged below.
						nPCCharacterStatus = SystemManager.Instance.ChangeCharacter [2].GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 101) {
						nPCCharacterStatus = StudentManager.Instance.MobOthers [3].GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 105) {
						nPCCharacterStatus = StudentManager.Instance.MobOthers [4].GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 111) {
						nPCCharacterStatus = StudentManager.Instance.Teacher_Kyoto.GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 112) {
						nPCCharacterStatus = StudentManager.Instance.Teacher_Kokugo.GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 113) {
						nPCCharacterStatus = StudentManager.Instance.Teacher_Eigo.GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 114) {
						nPCCharacterStatus = StudentManager.Instance.Teacher_Sugaku.GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 115) {
						nPCCharacterStatus = StudentManager.Instance.Teacher_Rika.GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 116) {
						nPCCharacterStatus = StudentManager.Instance.Teacher_Kateika.GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 118) {
						nPCCharacterStatus = StudentManager.Instance.Teacher_PC.GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 119) {
						nPCCharacterStatus = StudentManager.Instance.Teacher_Ongaku.GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 120) {
						nPCCharacterStatus = StudentManager.Instance.Teacher_TaiikuMan1.GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 122) {
						nPCCharacterStatus = StudentManager.Instance.Teacher_TaiikuWoMan1.GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 124) {
						nPCCharacterStatus = StudentManager.Instance.Teacher_Kokugo2.GetComponent<CharacterStatus> ();
					}
					
					//その他
					else if (SavedStatus [i] == 130) {
						nPCCharacterStatus = StudentManager.Instance.MobOthers [0].GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 131) {
						nPCCharacterStatus = StudentManager.Instance.MobOthers [1].GetComponent<CharacterStatus> ();
						// Sex is set here, before the saved fields are copied onto this status
						// further down.
						nPCCharacterStatus.Sex = 1;
						
					}
					
					//ホーム
					else if (SavedStatus [i] == 138) {
						nPCCharacterStatus = StudentManager.Instance.Clerks [3].GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 141) {
						nPCCharacterStatus = StudentManager.Instance.Clerks [7].GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 143) {
						nPCCharacterStatus = StudentManager.Instance.Clerks [6].GetComponent<CharacterStatus> ();
					}
					
					//ハニー
					else if (SavedStatus [i] == 144) {
						nPCCharacterStatus = SystemManager.Instance.ChangeCharacter [4].GetComponent<CharacterStatus> ();
					}
					
					//モブ店員
					else if (SavedStatus [i] == 145) {
						nPCCharacterStatus = StudentManager.Instance.Clerks [2].GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 146) {
						nPCCharacterStatus = StudentManager.Instance.Clerks [0].GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 147) {
						nPCCharacterStatus = StudentManager.Instance.Clerks [1].GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 148) {
						nPCCharacterStatus = StudentManager.Instance.Clerks [5].GetComponent<CharacterStatus> ();
					} else if (SavedStatus [i] == 149) {
						nPCCharacterStatus = StudentManager.Instance.Clerks [8].GetComponent<CharacterStatus> ();
					}
				}

				// Restored NPCs are added to CStatusList, which is where SaveStart builds the ID
				// list from, so they stay in the next save.
				if (nPCCharacterStatus == null) {
					Debug.Log ("SaveGameManager Load Status該当がありません");
				} else {
					Debug.Log ("SavedStatus[" + i + "]=" + SavedStatus [i] +  nPCCharacterStatus.Name);
					CharacterStatus cls = LoadStatus (nPCCharacterStatus.ID);
					if (cls != null)
						nPCCharacterStatus.DeepCopy (cls );
					List<ItemSub> Item1 = LoadStatusItems (nPCCharacterStatus.ID);
					if (Item1 != null)
						nPCCharacterStatus.items = Item1;
					CStatusList.Add (nPCCharacterStatus);
					if (cls != null)
						Destroy (cls.gameObject);
				}

			}
			
		}
		
		//ステータスでセーブしていないデータのロード

		//GoldなどはSystemManagerのStart LoadStudio->LoadLockerの方で行っている
		TrophyManager.Instance.Load();
	

		// The day is read last, and only when SystemManager exists.
		LoadGameStatus ();
	}

	/// <summary>
	/// Suffix for every per-slot key; for example, Slot 1 gives "_Slot1".
	/// </summary>
	public string SlotStr()
	{
		return "_Slot" + Slot;
	}

	/// <summary>
	/// Puts the character number before the slot suffix; for example, Cnum 0 with Slot 1 gives
	/// "_Chara0_Slot1".
	/// </summary>
	string GetKeyOption(int Cnum)
	{
		return "_Chara" + Cnum + SlotStr ();
	}

	/// <summary>
	/// Refreshes the arrays from the inventory first, so the stored counts match what the character
	/// holds now; one int is stored per weapon, character and slot.
	/// </summary>
	public void SaveHasWeapon(Inventory inv,int CharaNum)
	{
		string option = GetKeyOption (CharaNum); 

		CheckHasWeapon (inv, CharaNum);

		ES2.Save (HasAssaultRifle  [CharaNum], "HasAssaultRifle" + option);
		ES2.Save (HasPistol  [CharaNum], "HasPistol" + option);
		ES2.Save (HasKatana  [CharaNum], "HasKatana" + option);
		ES2.Save (HasShotGun  [CharaNum], "HasShotGun" + option);
		ES2.Save (HasSniperRifle  [CharaNum], "HasSniperRifle" + option);
		ES2.Save (HasRocketLauncher  [CharaNum], "HasRocketLauncher" + option);
		Debug.Log ("HasAssaultRifle[" + CharaNum + "]" + HasAssaultRifle [CharaNum] + " SaveName=HasAssaultRifle" + option);
	}

	/// <summary>
	/// Resets this character's entries to -1 and false, then matches each available item type by a
	/// substring of its name; a name containing two of the words sets both entries.
	/// </summary>
	public void CheckHasWeapon (Inventory inv,int CharaNum)
	{
		List<ItemType> itemtypes_holding = new List<ItemType>();
		
		inv.GetAvailableItems (ref itemtypes_holding);
		HasAssaultRifle [CharaNum] = HasPistol [CharaNum] = HasKatana [CharaNum] = HasShotGun [CharaNum] = HasSniperRifle [CharaNum] = HasRocketLauncher [CharaNum] = -1;
		EquipAssaultRifle [CharaNum] = EquipPistol [CharaNum] = EquipKatana [CharaNum] = EquipShotGun [CharaNum] = EquipSniperRifle [CharaNum] = EquipRocketLauncher [CharaNum] = false;
		for (int i = 0; i < itemtypes_holding.Count; i++) {
			
			if (inv.GetItemCount (itemtypes_holding [i]) >= 0) {
				if (itemtypes_holding [i].name.IndexOf ("AssaultRifle") >= 0) {
					EquipAssaultRifle [CharaNum] = true;
					// The count is the sum of the two GetItemCount calls; for example, 30 and 60
					// store 90.
					HasAssaultRifle [CharaNum] = inv.GetItemCount (itemtypes_holding [i], false) + inv.GetItemCount (itemtypes_holding [i], true);
				}
				if (itemtypes_holding [i].name.IndexOf ("Pistol") >= 0) {
					EquipPistol [CharaNum] = true;
					HasPistol [CharaNum] = inv.GetItemCount (itemtypes_holding [i], false) + inv.GetItemCount (itemtypes_holding [i], true);
				}
				if (itemtypes_holding [i].name.IndexOf ("Katana") >= 0) {
					EquipKatana [CharaNum] = true;
					HasKatana [CharaNum] = inv.GetItemCount (itemtypes_holding [i], false) + inv.GetItemCount (itemtypes_holding [i], true);
				}
				// The item name is matched with a lower-case g in "Shotgun", while the arrays are
				// spelled ShotGun.
				if (itemtypes_holding [i].name.IndexOf ("Shotgun") >= 0) {
					EquipShotGun [CharaNum] = true;
					HasShotGun [CharaNum] = inv.GetItemCount (itemtypes_holding [i], false) + inv.GetItemCount (itemtypes_holding [i], true);
				}
				if (itemtypes_holding [i].name.IndexOf ("SniperRifle") >= 0) {
					EquipSniperRifle [CharaNum] = true;
					HasSniperRifle [CharaNum] = inv.GetItemCount (itemtypes_holding [i], false) + inv.GetItemCount (itemtypes_holding [i], true);
				}
				if (itemtypes_holding [i].name.IndexOf ("RocketLauncher") >= 0) {
					EquipRocketLauncher [CharaNum] = true;
					HasRocketLauncher [CharaNum] = inv.GetItemCount (itemtypes_holding [i], false) + inv.GetItemCount (itemtypes_holding [i], true);
				}
				
			}
			
		}
	}

	/// <summary>
	/// Returns true as soon as any character has a non-negative count in the five arrays checked
	/// here; katana is not among them, so a katana alone returns false.
	/// </summary>
	public bool CheckWeaponShop()
	{
		for(int i = 0;i<HasAssaultRifle.GetLength(0);i++)
		{
			if(HasAssaultRifle[i]>=0|| HasPistol[i]>=0 || HasShotGun[i]>=0 || HasSniperRifle[i]>=0 || HasRocketLauncher[i]>=0) return true;
		}

		return false;
	}

	/// <summary>
	/// Reads the stored counts, keeping the current value wherever a key is missing, then gives
	/// each held weapon and the same amount of its bullet item to that character's inventory.
	/// </summary>
	public void LoadHasWeapon(int CharaNum)
	{
		string key;

		string option = GetKeyOption (CharaNum); 
		key = "HasAssaultRifle" + option;
		if (ES2.Exists (key))
			HasAssaultRifle [CharaNum] = ES2.Load<int> (key);
		key = "HasPistol" + option;
		if (ES2.Exists (key))
			HasPistol [CharaNum] = ES2.Load<int> (key);
		key = "HasKatana" + option;
		if (ES2.Exists (key))
			HasKatana [CharaNum] = ES2.Load<int> (key);
		key = "HasShotGun" + option;
		if (ES2.Exists (key))
			HasShotGun [CharaNum] = ES2.Load<int> (key);
		key = "HasSniperRifle" + option;
		if (ES2.Exists (key))
			HasSniperRifle [CharaNum] = ES2.Load<int> (key);
		key = "HasRocketLauncher" + option;
		if (ES2.Exists (key))
			HasRocketLauncher  [CharaNum]  = ES2.Load<int> (key);
		
		
		Inventory inv = SystemManager.Instance.ChangeCharacter[CharaNum].GetComponent<Inventory>();
		int amount = HasPistol [CharaNum];
		// A count of 0 still passes this test, so both pickup calls still run; only -1 skips them.
		if (amount >= 0) {
			inv.PickupItem (WeaponManager.Instance.Pistol.ID, amount);
			inv.PickupItem (WeaponManager.Instance.PistolBullet.ID, amount);
		}
		amount = HasAssaultRifle [CharaNum];
		if (amount >= 0) {
			inv.PickupItem (WeaponManager.Instance.AssaultRifle.ID, amount);
			inv.PickupItem (WeaponManager.Instance.AssaultRifleBullet.ID, amount);
		}
		amount = HasShotGun [CharaNum];
		if (amount >= 0) {
			inv.PickupItem (WeaponManager.Instance.Shotgun.ID, amount);
			inv.PickupItem (WeaponManager.Instance.ShotgunBullet.ID, amount);
		}
		amount = HasSniperRifle [CharaNum];
		if (amount >= 0) {
			inv.PickupItem (WeaponManager.Instance.SniperRifle.ID, amount);
			inv.PickupItem (WeaponManager.Instance.SniperRifleBullet.ID, amount);
		}
		amount = HasRocketLauncher [CharaNum];
		if (amount >= 0) {
			inv.PickupItem (WeaponManager.Instance.RocketLauncher.ID, amount);
			inv.PickupItem (WeaponManager.Instance.RocketLauncherBullet.ID, amount);
		}
		amount = HasKatana [CharaNum];
		if (amount >= 0) {
			// The katana gets no bullet item.
			inv.PickupItem (WeaponManager.Instance.Katana.ID, amount);
		}

		// Recomputing after the pickups makes the arrays reflect the inventory's own counts.
		CheckHasWeapon (inv, CharaNum);
	}

	/// <summary>
	/// For each pickup object, matches its first item type's name, sets the amount from this
	/// character's count, or deactivates the object when the count is -1; each object needs an
	/// ItemPickup with at least one item.
	/// </summary>
	void HomeWeaponSet(GameObject[] obj,int CharaNum)
	{
		//武器を持っているかをセットする
		for (int i = 0; i < obj.GetLength(0); i++) {
			ItemPickup itempickup = obj[i].GetComponent<ItemPickup>();
			
			// 文字列を名前で判定
			if (itempickup.ItemList[0].ItemType.name.IndexOf("AssaultRifle") >= 0) {
				Debug.Log ("HasAssaultRifle[" + CharaNum +"]=" + HasAssaultRifle [CharaNum]);
				if(HasAssaultRifle[CharaNum]>=0)
				{
					itempickup.SetAmount(HasAssaultRifle[CharaNum]);
				}else
				{
					obj[i].SetActive(false);
					Debug.Log ("HasAssaultRifle false " + CharaNum);
				}
			}
			
			if (itempickup.ItemList[0].ItemType.name.IndexOf("Pistol") >= 0) {
				Debug.Log ("HasPistol[" + CharaNum +"]=" + HasPistol [CharaNum]);
				if(HasPistol[CharaNum]>=0)
				{
					itempickup.SetAmount(HasPistol[CharaNum]);
				}else
				{
					obj[i].SetActive(false);
				}
			}
			
			if (itempickup.ItemList[0].ItemType.name.IndexOf("Shotgun") >= 0) {
				if(HasShotGun[CharaNum]>=0)
				{
					itempickup.SetAmount(HasShotGun[CharaNum]);
				}else
				{
					obj[i].SetActive(false);
				}
			}
			
			if (itempickup.ItemList[0].ItemType.name.IndexOf("SniperRifle") >= 0) {
				if(HasSniperRifle[CharaNum]>=0)
				{
					itempickup.SetAmount(HasSniperRifle[CharaNum]);
				}else
				{
					obj[i].SetActive(false);
				}
			}
			
			if (itempickup.ItemList[0].ItemType.name.IndexOf("RocketLauncher") >= 0) {
				if(HasRocketLauncher[CharaNum]>=0)
				{
					itempickup.SetAmount(HasRocketLauncher[CharaNum]);
				}else
				{
					obj[i].SetActive(false);
				}
			}
			
			// The katana only toggles whether the object is active; no amount is set.
			if (itempickup.ItemList[0].ItemType.name.IndexOf("Katana") >= 0) {
				if(HasKatana[CharaNum]>=0)
				{
				}else
				{
					obj[i].SetActive(false);
				}
			}
		}
		
		
		
	}

	/// <summary>
	/// ID -1 cannot form a save key, so such statuses are never queued.
	/// </summary>
	public void AddWaitSaveStatus(CharacterStatus cst)
	{
		//リストにすでに格納されていたら何もせず終了
		if (cst.ID == -1)
			return;

		for (int i = 0; i < CStatusList.Count; i++) {
			if (CStatusList [i].ID == cst.ID)
				return;
		}

		CStatusList.Add (cst);
	}


	/// <summary>
	/// Writes the status and its items under two keys; for example, ID 12 in slot 0 gives
	/// "CharacterStatus12_Slot0" and "CharacterStatus_items12_Slot0".
	/// </summary>
	public void SaveStatus(CharacterStatus cstatus)
	{
		if (cstatus.ID == -1) {
			Debug.LogError("ID=-1 キーの判別ができなくなるからセーブしません" );
			return;
		}

		ES2.Save (cstatus,"CharacterStatus" + cstatus.ID + SlotStr());
		ES2.Save (cstatus.items,"CharacterStatus_items" + cstatus.ID + SlotStr());
		Debug.Log ("EasySave2 Save CharacterStatus_items" + cstatus.ID + SlotStr() + " " + cstatus.Name);
	}

	/// <summary>
	/// Returns null for ID -1 or a missing key; Load treats null as nothing saved and skips the
	/// copy.
	/// </summary>
	public CharacterStatus LoadStatus(int cID)
	{
		if (cID == -1) {
			Debug.LogError("ID=-1 はセーブしてません" );
			return null;
		}
		
		// 配列が保存されていれば読み込み
		string key = "CharacterStatus" + cID + SlotStr();
		Debug.Log("EasySave2 Load " + key );
		if (ES2.Exists (key)) 
			return ES2.Load<CharacterStatus> (key);
			

		return null;
	}

	/// <summary>
	/// Returns null for ID -1 or when nothing is stored, so callers keep the current items; a
	/// stored empty list returns empty and replaces them.
	/// </summary>
	public List<ItemSub> LoadStatusItems(int cID)
	{
		if (cID == -1) {
			Debug.LogError("ID=-1 はセーブしてません" );
			return null;
		}
		
		// 配列が保存されていれば読み込み
		string key = "CharacterStatus_items" + cID + SlotStr();
		Debug.Log("EasySave2 Load " + key );
		List<ItemSub> its= new List<ItemSub>();
		if (ES2.Exists (key)) 
			its =  ES2.LoadList<ItemSub> (key);
		else
			return null;
		
		//Item1コピーをAssetにして同じにする
		for (int i = 0; i < its.Count; i++) {
			for (int j = 0; j < ItemManager.Instance.itemsubs.GetLength(0); j++) {
				if(its [i].Name == ItemManager.Instance.itemsubs[j].Name)
				{
					its [i] = Instantiate (ItemManager.Instance.itemsubs [j]);
				}
			}
		}
		
		return its;
	}

	//システムの内容をセーブする
	public void SaveSystem()
	{
		// Settings are written only when SystemManager exists, but the unlock array is written in
		// either case.
		if (SystemManager.Instance != null) {
			ES2.Save (SystemManager.DisplayDistance, "DisplayDistance" + SlotStr());
			ES2.Save (StudentManager.Instance.NumberOfStudents, "NumberOfStudents" + SlotStr());
			ES2.Save (SystemManager.Instance.CF2_LookJoyStickON, "CF2_LookJoyStickON" + SlotStr());
			Debug.Log("Save CF2_LookJoyStickON"+ SystemManager.Instance.CF2_LookJoyStickON );
		}

		SaveUnlockChara ();

	}

	//システムの内容をロードする
	public void LoadSystem()
	{
		// The far clip and joystick settings are applied even when no key exists, using the values
		// already held.
		if (SystemManager.Instance != null) {
			string key = "DisplayDistance" + SlotStr();
			if (ES2.Exists (key))
				SystemManager.DisplayDistance = ES2.Load<float> (key);
			key = "NumberOfStudents" + SlotStr();
			if (ES2.Exists (key))
				StudentManager.Instance.NumberOfStudents = ES2.Load<StudentManager.HowMany> (key);
			SystemSettingManager.Instance.SetFarClip(SystemManager.DisplayDistance);
			key = "CF2_LookJoyStickON" + SlotStr();
			if (ES2.Exists (key))
				SystemManager.Instance.CF2_LookJoyStickON = ES2.Load<bool> (key);
			SystemManager.Instance.CF2_LookJoySickONOFF(SystemManager.Instance.CF2_LookJoyStickON);
			SystemSettingManager.Instance.SetLookJoyStick(SystemManager.Instance.CF2_LookJoyStickON);
			Debug.Log("Load CF2_LookJoyStickON"+ SystemManager.Instance.CF2_LookJoyStickON );
		} 
		
		LoadUnlockChara ();
	}

	public void SaveGameStatus()
	{
		if (SystemManager.Instance != null) {
			ES2.Save (SystemManager.Instance.day, "day" + SlotStr());
		} 
	}


/// <summary>
/// Leaves the day unchanged when the slot has no saved day.
/// </summary>
public void LoadGameStatus()
{
	if (SystemManager.Instance != null) {
		string key = "day"+ SlotStr();
		if (ES2.Exists (key))
			SystemManager.Instance.day = ES2.Load<int> (key);

		   }
	}

	public void SaveUnlockChara()
	{
		ES2.Save (Unlock_Chara, "Unlock_Chara"+ SlotStr());
	}

	public void LoadUnlockChara()
	{
		string key = "Unlock_Chara"+ SlotStr();
		// The loaded array replaces the field, so its length follows the saved data rather than
		// the six defaults.
		if(ES2.Exists(key)) Unlock_Chara= ES2.LoadArray<bool>(key);
	}
	

}
