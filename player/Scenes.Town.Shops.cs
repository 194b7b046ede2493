using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
    // The town's shops: each has its shop area (ShoppingTrigger: the buy button and the goods with their prices), its
    // door (ShopEnterTrigger, the clerk greets again on the way in), its clerk (one of StudentManager's Clerks) and its
    // building (ShopDestroyTrigger: hitting it turns the clerk against the attacker). Also the talk menu's choice
    // buttons, and a nurse who heals for money (the talk menu's "other" choice).
    public static partial class Scenes
    {
        static partial void TownShops()
        {
            GameObject shops = Kit.Obj("Shops");
            Shop(shops, "Conveni", new Vector3(200, 0, -300), TownStudents.Clerks[0], false,
                Goods("Onigiri", "Onigiri", ItemSub.Type.Eat, 150, 20),
                Goods("Cola", "Cola", ItemSub.Type.Drink, 120, 10),
                Goods("LovePotion", "Love Potion", ItemSub.Type.Medicine, 1000, 0));
            Shop(shops, "GunShop", new Vector3(240, 0, -300), TownStudents.Clerks[1], true,
                Goods("PistolBullet", "Pistol Bullet", ItemSub.Type.PistolBullet, 300, 0, 30),
                Goods("ShotGunBullet", "ShotGun Bullet", ItemSub.Type.ShotGunBullet, 500, 0, 10));

            // The talk menu's choices: hello, come on, give, apologize, wait, talk, kiss, status (1..8); "other" is 9.
            GameObject talk = TownCanvas.transform.Find("TalkCanvas").gameObject;
            ButtonSentakuSi press = talk.AddComponent<ButtonSentakuSi>();
            string[] choices = { "Hello", "Come on", "Give", "Apologize", "Wait", "Talk", "Kiss", "Status" };
            for (int i = 0; i < choices.Length; i++)
            {
                int n = i + 1;
                Kit.Button("Talk" + n, talk, () => press.OnSentakuPress(n), choices[i]);
            }

            GameObject nurse = TownStudents.Clerks[3];
            nurse.transform.position = new Vector3(280, 0, -300);
            nurse.GetComponent<ChatEvent>().TalkOther = "HEAL ￥3000";
        }

        // A shop at position: the clerk behind the counter, the area selling the goods, the door and the building.
        static void Shop(GameObject parent, string name, Vector3 position, GameObject clerk, bool revenge, params ItemSub[] goods)
        {
            GameObject shop = Kit.Obj(name, parent);
            shop.transform.position = position;
            foreach (ItemSub item in goods) item.transform.SetParent(shop.transform, false);
            ItemManager items = Core<ItemManager>();
            items.itemsubs = items.itemsubs.Concat(goods).ToArray();

            ShoppingTrigger area = Kit.Trigger<ShoppingTrigger>("ShopArea", shop, position);
            area.itemsub = new List<ItemSub>(goods);
            area.ShopCharacter = clerk;
            ShopEnterTrigger door = Kit.Trigger<ShopEnterTrigger>("ShopEnter", shop, position + new Vector3(0, 0, -5));

            clerk.transform.position = position + new Vector3(0, 0, 3);
            clerk.GetComponent<CharacterStatus>().Revenge = revenge;
            ChatEvent chat = clerk.GetComponent<ChatEvent>();
            chat.ShopMember = true;
            chat.ComeNearTalk = true;
            chat.ShopEnterINPoint = door;
            chat.str_Aisatu = "いらっしゃいませ！";
            chat.str_Thankyou = "ありがとうございました！";
            Kit.Set(chat, "m_EventExitShop", new EventExitShop());

            GameObject building = Kit.Obj("Building", shop);
            building.transform.position = position;
            building.AddComponent<BoxCollider>();
            Kit.Set(building.AddComponent<ShopDestroyTrigger>(), "Clerk", new[] { clerk });
        }

        // Goods on sale, kept hidden until bought and used.
        static ItemSub Goods(string obj, string name, ItemSub.Type type, int price, int recovery, int amount = 0)
        {
            ItemSub item = Kit.Obj<ItemSub>(obj, null, false);
            item.gameObject.AddComponent<BoxCollider>();
            item.Name = name;
            item.type = type;
            item.value = price;
            item.Recovery = recovery;
            item.Amount = amount;
            return item;
        }
    }
}
