using System.Linq;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.UI;
using UnityEngine;
using Xunit;
using static Player.Commands;

namespace Game.Tests
{
    // B8 shops, B9 items, B11 a shop attacked.
    public class ShopTests : Play
    {
        CharacterStatus Player { get { return SystemManager.Instance.m_CharacterStatus; } }
        static string Message { get { return SystemManager.Instance.m_MessageText.text; } }

        static string Said(GameObject who)
        {
            ChatHP_UI ui = SystemManager.Instance.ChatUI.FirstOrDefault(u => u.m_Character == who);
            return ui == null ? null : ui.ChatText.text;
        }

        // Walks into the shop, presses the buy button and chooses goods number n.
        string Buy(string shop, int n)
        {
            return Type("enter Shops/" + shop + "/ShopArea PlayerBoy", "call SystemManager SystemManager OnClickBuy",
                "call ShoppingCanvas ButtonSentakuSi OnSentakuPress " + n, "run 0.1");
        }

        // B8: entering shows the buy button; the list shows names and prices; buying pays and adds the item and
        // the clerk thanks; leaving hides the button.
        [Fact]
        public void BuyingInAShopPaysAndAddsTheItem()
        {
            Start("wsimulator");
            Assert.False(Find("CF2_ButtonBuy").activeSelf);
            Type("enter Shops/Conveni/ShopArea PlayerBoy", "call SystemManager SystemManager OnClickBuy");
            Assert.True(Find("CF2_ButtonBuy").activeSelf);
            Assert.Contains("text = Onigiri ￥150", Type("get Canvas/ShoppingCanvas/Sentakusi1/Text Text text"));
            Assert.Contains("text = Love Potion ￥1000", Type("get Canvas/ShoppingCanvas/Sentakusi3/Text Text text"));
            Assert.False(Find("Canvas/ShoppingCanvas/Sentakusi4").activeSelf);

            Type("call ShoppingCanvas ButtonSentakuSi OnSentakuPress 2", "run 0.1");
            Assert.Equal(380, Player.Money);
            Assert.Equal("Cola", Player.items.Single().Name);
            Assert.Equal("ありがとうございました！", Said(Find("Clerk0")));
            Assert.False(Find("Canvas/ShoppingCanvas").activeSelf);

            Type("exit Shops/Conveni/ShopArea PlayerBoy");
            Assert.False(Find("CF2_ButtonBuy").activeSelf);
            Assert.Null(SystemManager.Instance.m_ShoppingTrigger);
        }

        // B8 rules: too little money is refused with its message; a full item box takes nothing and charges nothing.
        [Fact]
        public void TooLittleMoneyOrAFullItemBoxBuysNothing()
        {
            Start("wsimulator");
            Buy("Conveni", 3);
            Assert.Contains("You dont have enough money", Message);
            Assert.Equal(500, Player.Money);
            Assert.Empty(Player.items);
            Assert.False(SystemManager.Instance.isWaitingSentaku);

            for (int i = 0; i < 10; i++) Player.items.Add(Find("Cola").GetComponent<ItemSub>());
            Buy("Conveni", 1);
            Assert.Contains("Itembox is full.", Message);
            Assert.Equal(500, Player.Money);
            Assert.Equal(10, Player.items.Count);
        }

        // B8 ammo: bullets are offered only for a weapon the player holds (none: the clerk says so and no list
        // opens); buying adds the amount to that weapon and no item.
        [Fact]
        public void BulletsAreSoldOnlyForAHeldWeapon()
        {
            Start("wsimulator");
            Buy("GunShop", 1);
            Assert.Equal("装填できる武器を持ってないぞ。", Said(Find("Clerk1")));
            Assert.Equal(500, Player.Money);

            Inventory inventory = Player.GetComponent<Inventory>();
            inventory.PickupItem(1, 1);
            Buy("GunShop", 1);
            Assert.Equal("", Type("get Canvas/ShoppingCanvas/Sentakusi2/Text Text text").Replace("text = ", "").Trim());
            ItemType pistol = WeaponManager.Instance.Pistol;
            Assert.Equal(31, inventory.GetItemCount(pistol, false));
            Assert.Equal(200, Player.Money);
            Assert.Empty(Player.items);
        }

        // B9: using food from the item list (the item button) heals, puts it in the hand, says so and takes it from the items.
        [Fact]
        public void UsingFoodHealsAndUsesItUp()
        {
            Start("wsimulator");
            Buy("Conveni", 1);
            CharacterHealth health = Player.GetComponent<CharacterHealth>();
            health.Damage(50, Vector3.zero, Vector3.zero, 0, null, null);
            Type("call SystemManager SystemManager OnClickItem");
            Assert.Contains("text = Onigiri", Type("get Canvas/ItemListCanvas/Sentakusi1/Text Text text"));
            Assert.Equal(0f, Time.timeScale);

            Type("call ItemListCanvas ButtonSentakuSi OnSentakuPress 1", "run 0.1");
            Assert.Equal(70f, health.CurrentHealth);
            Assert.Empty(Player.items);
            Assert.Equal(Player.HandRtrm, Find("Onigiri").transform.parent);
            Assert.Equal("Munch munch... Delicious!", Said(Player.gameObject));
            Assert.Equal(1f, Time.timeScale);
            Type("call SystemManager SystemManager OnClickItem");
            Assert.Contains("没物品", Message);
        }
        // B9 give, from the talk menu: a full partner refuses food, a nameless one (ID -1) takes nothing, and the
        // player keeps it; a hungry one takes it, thanks, and both like each other more by (price + hunger / 2) / 50.
        [Fact]
        public void GivingFoodRaisesLikingUnlessThePartnerIsFull()
        {
            Start("wsimulator");
            Buy("Conveni", 1);
            CharacterStatus partner = The<CharacterStatus>("Clerk2");
            partner.Hungry = 4;
            TalkManager.Instance.ShowTalk(partner.gameObject);
            Type("run 0.1", "call TalkCanvas ButtonSentakuSi OnSentakuPress 3", "run 0.1", "call ItemListCanvas ButtonSentakuSi OnSentakuPress 1", "run 0.1");
            Assert.Equal("ハラいっぱいだ！", Said(partner.gameObject));
            Assert.Single(Player.items);

            partner.Hungry = 50;
            int id = partner.ID;
            partner.ID = -1;
            TalkManager.Instance.ShowTalk(partner.gameObject);
            Type("run 0.1", "call TalkCanvas ButtonSentakuSi OnSentakuPress 3", "run 0.1", "call ItemListCanvas ButtonSentakuSi OnSentakuPress 1", "run 0.1");
            Assert.Equal("Items are full.", Said(partner.gameObject));
            Assert.Single(Player.items);
            Assert.Empty(partner.items);
            partner.ID = id;

            partner.Hungry = 50;
            TalkManager.Instance.ShowTalk(partner.gameObject);
            Type("run 0.1", "call TalkCanvas ButtonSentakuSi OnSentakuPress 3", "run 0.1", "call ItemListCanvas ButtonSentakuSi OnSentakuPress 1", "run 0.1");
            Assert.Equal("Thank you!", Said(partner.gameObject));
            Assert.Empty(Player.items);
            Assert.Equal("Onigiri", partner.items.Single().Name);
            Assert.Equal(3, partner.Likability[Player.ID]);
            Assert.Equal(3, Player.Likability[partner.ID]);
            Assert.Equal(3, partner.isMood);
        }

        // B9: an NPC eats food it holds when hungry, even before the player ever opened the item list.
        [Fact]
        public void AnNpcEatsItsFood()
        {
            Start("wsimulator");
            CharacterStatus npc = The<CharacterStatus>("Clerk2");
            ItemSub onigiri = Find("Onigiri").GetComponent<ItemSub>();
            npc.items.Add(onigiri);
            Engine.Run(4f);
            Assert.Empty(npc.items);
            Assert.Equal(npc.HandRtrm, onigiri.transform.parent);
            Assert.Equal("Munch munch... Delicious!", Said(npc.gameObject));
        }

        // B11: the first hit on a shop turns its clerk against the attacker (one who takes revenge attacks), and the
        // police near are called and chase; later hits do nothing more.
        [Fact]
        public void AttackingAShopTurnsTheClerkAndCallsThePolice()
        {
            Start("wsimulator");
            ShopDestroyTrigger shop = The<ShopDestroyTrigger>("Shops/GunShop/Building");
            shop.Damage(10, Vector3.zero, Vector3.zero, 0, Player.gameObject, shop.gameObject);
            Engine.Run(0.1f);
            CharacterStatus clerk = The<CharacterStatus>("Clerk1");
            CharacterAI ai = clerk.GetComponent<CharacterAI>();
            Assert.Equal(-100, clerk.Likability[Player.ID]);
            Assert.Same(Player.gameObject, ai.GetAttacker());
            Assert.Equal(CharacterAI.MoveMode.Attack, ai.isMoveMode);
            Assert.Contains("警察に通報された！注意！", Message);
            Assert.Equal(CharacterAI.MoveMode.Attack, The<CharacterAI>("Police0").isMoveMode);
            Assert.Same(Player.gameObject, The<CharacterAI>("Police1").GetAttacker());

            shop.Damage(10, Vector3.zero, Vector3.zero, 0, Player.gameObject, shop.gameObject);
            Assert.Equal(-100, clerk.Likability[Player.ID]);
            Assert.False(shop.enabled);
        }

        // B11 backup: with no police alive, an attack brings a policeman and then a policewoman; the pool gives
        // backup twice and then no more.
        [Fact]
        public void WithNoPoliceLeftBackupComesTwice()
        {
            Start("wsimulator");
            The<Health>("Police0").InstantDeath();
            The<Health>("Police1").InstantDeath();
            ShopDestroyTrigger shop = The<ShopDestroyTrigger>("Shops/Conveni/Building");
            GameObject parent = Find("PoliceParent");
            for (int i = 1; i <= 3; i++)
            {
                shop.enabled = true;
                shop.Damage(10, Vector3.zero, Vector3.zero, 0, Player.gameObject, shop.gameObject);
                SystemManager.Instance.m_MessageText.text = "";
                Engine.Run(2f);
                Assert.Equal(i < 3, Message.Contains("警察の増援が来た！注意！"));
                Assert.Equal(2 * System.Math.Min(i, 2), parent.transform.childCount);
            }
            CharacterAI backup = parent.transform.GetChild(0).GetComponent<CharacterAI>();
            Assert.Contains(backup.isMoveMode, new[] { CharacterAI.MoveMode.Attack, CharacterAI.MoveMode.Chase });
            Assert.Same(Player.gameObject, backup.GetAttacker());
        }
    }
}
