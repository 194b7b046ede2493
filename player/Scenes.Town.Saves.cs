using UnityEngine;
using UnityEngine.UI;
using Opsive.ThirdPersonController;

namespace Player
{
    // The town's saves part: the save button, the pickups (items, money, hidden money) with the managers that keep
    // them taken, the weapons' item types with the debug kit, and the trophy screens.
    public static partial class Scenes
    {
        // The weapons' item types are assets: made once, shared by every build of the town.
        static readonly ItemType[] WeaponTypes =
        {
            Weapon<PrimaryItemType>("Pistol", 1), Weapon<PrimaryItemType>("Shotgun", 2),
            Weapon<PrimaryItemType>("AssaultRifle", 3), Weapon<PrimaryItemType>("SniperRifle", 4),
            Weapon<PrimaryItemType>("RocketLauncher", 5), Weapon<PrimaryItemType>("Katana", 6),
            Weapon<PrimaryItemType>("SlingShot", 7),
            Weapon<ItemType>("PistolBullet", 11), Weapon<ItemType>("ShotgunBullet", 12),
            Weapon<ItemType>("AssaultRifleBullet", 13), Weapon<ItemType>("SniperRifleBullet", 14),
            Weapon<ItemType>("RocketLauncherBullet", 15)
        };

        // The IDs a loaded save gives back its statuses by (SaveGameManager.Load): the teachers' and clerks' own
        // numbers; the police take numbers the load passes over.
        static readonly string[] SavedTeachers = { "Teacher_Kyoto", "Teacher_Kokugo", "Teacher_Eigo", "Teacher_Sugaku", "Teacher_Rika", "Teacher_Kateika", "Teacher_PC", "Teacher_Ongaku", "Teacher_TaiikuMan1", "Teacher_TaiikuWoMan1", "Teacher_Kokugo2" };
        static readonly int[] SavedTeacherIDs = { 111, 112, 113, 114, 115, 116, 118, 119, 120, 122, 124 };
        static readonly int[] SavedClerkIDs = { 146, 147, 145, 138, 139 };
        static readonly int[] SavedPoliceIDs = { 125, 126 };

        static partial void TownSaves()
        {
            for (int i = 0; i < SavedTeachers.Length; i++)
            {
                ((GameObject)typeof(StudentManager).GetField(SavedTeachers[i]).GetValue(TownStudents)).GetComponent<CharacterStatus>().ID = SavedTeacherIDs[i];
            }
            for (int i = 0; i < TownStudents.Clerks.Length; i++) TownStudents.Clerks[i].GetComponent<CharacterStatus>().ID = SavedClerkIDs[i];
            for (int i = 0; i < TownStudents.Polices.Length; i++) TownStudents.Polices[i].GetComponent<CharacterStatus>().ID = SavedPoliceIDs[i];

            Button save = Kit.Button("ButtonSave", TownGameSetting, null, "Save");
            save.onClick.AddListener(save.gameObject.AddComponent<ButtonSetting>().ButtonSave1Game);

            // Pickups: money, free items and an item that is paid for on taking.
            GameObject pickups = Kit.Obj("Pickups");
            GameObject money500 = Pickup("Money500", pickups, ItemSub.Type.Money, 500);
            GameObject money1000 = Pickup("Money1000", pickups, ItemSub.Type.Money, 1000);
            GameObject onigiri = Pickup("PickupOnigiri", pickups, ItemSub.Type.Eat, 0, 120, true);
            GameObject juice = Pickup("PickupJuice", pickups, ItemSub.Type.Drink, 0, 150, true);
            GameObject magazine = Pickup("PickupMagazine", pickups, ItemSub.Type.Treasures, 0, 300, false);
            Words("word", Row("IGot1", "You got ", ""), Row("IGot2", ".", "を手に入れた"));
            // The templates loaded items are made again from, by name (ItemManager.itemsubs): the pickups' juice and
            // magazine here; the shops add their goods, the onigiri among them.
            ItemManager items = Core<ItemManager>();
            items.itemsubs = new[] { Goods("Juice", "Juice", ItemSub.Type.Drink, 150, 0), Goods("Magazine", "Magazine", ItemSub.Type.Treasures, 300, 0) };
            foreach (ItemSub item in items.itemsubs) item.transform.SetParent(items.transform, false);

            // Hidden money: a trigger shows a hidden pile; the one on the school roof only for a car.
            GameObject hidden = Kit.Obj("HiddenMoney", pickups, false);
            GameObject hidden3000 = Pickup("HiddenMoney3000", hidden, ItemSub.Type.Money, 3000);
            Kit.Set(Kit.Trigger<MoneyActiveTrigger>("HiddenMoneyTrigger", pickups, new Vector3(-30, 0, 30)), "MoneyObj", hidden);
            GameObject roof = Kit.Obj("SchoolRoofMoney", pickups, false);
            GameObject roof10000 = Pickup("SchoolRoofMoney10000", roof, ItemSub.Type.Money, 10000);
            MoneyActiveTrigger roofTrigger = Kit.Trigger<MoneyActiveTrigger>("SchoolRoofMoneyTrigger", pickups, new Vector3(30, 20, 90));
            Kit.Set(roofTrigger, "MoneyObj", roof);
            Kit.Set(roofTrigger, "CarOnly", true);

            Kit.Set(Core<MoneyActiveManager>(), "Moneys", new[] { money500, money1000, hidden3000, roof10000 });
            Kit.Set(Core<PickupItemActiveManager>(), "Items", new[] { onigiri, juice, magazine });

            // The weapons and the debug kit (the core's "WeaponTest"), shown for the player named "デバッグモード".
            WeaponManager weapons = Core<WeaponManager>();
            weapons.Pistol = WeaponTypes[0];
            weapons.Shotgun = WeaponTypes[1];
            weapons.AssaultRifle = WeaponTypes[2];
            weapons.SniperRifle = WeaponTypes[3];
            weapons.RocketLauncher = WeaponTypes[4];
            weapons.Katana = WeaponTypes[5];
            weapons.SlingShot = WeaponTypes[6];
            weapons.PistolBullet = WeaponTypes[7];
            weapons.ShotgunBullet = WeaponTypes[8];
            weapons.AssaultRifleBullet = WeaponTypes[9];
            weapons.SniperRifleBullet = WeaponTypes[10];
            weapons.RocketLauncherBullet = WeaponTypes[11];
            GameObject test = TownManagers.transform.Find("WeaponTest").gameObject;
            test.AddComponent<BoxCollider>().isTrigger = true;
            ItemPickup kit = test.AddComponent<ItemPickup>();
            foreach (ItemType type in WeaponTypes)
            {
                kit.ItemList.Add(new ItemPickup.ItemAmount { ItemType = type, Amount = type is PrimaryItemType ? 1 : 30 });
            }

            // The trophy list: a row a trophy, its name and its clear mark. "None" is no trophy; the torture ones
            // keep their names secret until cleared.
            Trophy[] trophys = TownTrophies.trophys;
            trophys[0].Skip = true;
            foreach (Trophy t in trophys) t.Secret = t.tID.ToString().StartsWith("Goumon");
            GameObject list = TownCanvas.transform.Find("CanvasTrophy").gameObject;
            for (int i = 0; i < trophys.Length; i++)
            {
                GameObject row = Kit.Panel("Row" + i, list);
                Kit.Label("Name", row).gameObject.AddComponent<TrophyMissionNameGetScript>();
                Kit.Panel("Clear", row).AddComponent<TrophyMissionClearGetScript>();
            }
        }

        // One of the core's managers, under "Managers".
        static T Core<T>() where T : Component
        {
            return TownManagers.transform.Find(typeof(T).Name).GetComponent<T>();
        }

        static T Weapon<T>(string name, int id) where T : ItemType, new()
        {
            return new T { name = name, ID = id };
        }

        // A pickup the player takes by walking into it: money (amount) or an item (its ItemSub, with its price).
        static GameObject Pickup(string name, GameObject parent, ItemSub.Type type, int amount, int value = 0, bool free = true)
        {
            ItemGetTrigger get = Kit.Obj<ItemGetTrigger>(name, parent);
            get.type = type;
            get.amount = amount;
            get.Pickup = free;
            if (type != ItemSub.Type.Money)
            {
                ItemSub item = get.gameObject.AddComponent<ItemSub>();
                item.Name = name.Replace("Pickup", "");
                item.type = type;
                item.value = value;
            }
            return get.gameObject;
        }
    }
}
