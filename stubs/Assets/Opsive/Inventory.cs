// Stand-in for the Opsive TPC inventory and items: item types, the counts a character holds per type (loaded and unloaded), the equipped primary item, pickups and the weapons the scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public class ItemType : UnityEngine.Object
    {
        private static List<ItemType> s_ItemTypes = new List<ItemType>();

        public int ID;

        public ItemType()
        {
            s_ItemTypes.Add(this);
        }

        internal static ItemType Find(int id)
        {
            foreach (var itemType in s_ItemTypes)
            {
                if (itemType.ID == id && itemType != null)
                {
                    return itemType;
                }
            }
            return null;
        }
    }

    public class PrimaryItemType : ItemType
    {
    }

    public class Item : MonoBehaviour
    {
        public ItemType ItemType;
        public string ItemName;
        public Transform HandTransform;
    }

    // Holds the types picked up, in pickup order, with their loaded and unloaded counts.
    public class Inventory : MonoBehaviour
    {
        private List<ItemType> m_Held = new List<ItemType>();
        private Dictionary<ItemType, int[]> m_Counts = new Dictionary<ItemType, int[]>();
        private PrimaryItemType m_CurrentPrimary;

        public void PickupItem(int itemID, int amount)
        {
            var itemType = ItemType.Find(itemID);
            if (itemType != null)
            {
                SetItemCount(itemType, GetItemCount(itemType, true), GetItemCount(itemType, false) + amount);
            }
        }

        public void SetItemCount(ItemType itemType, int loadedCount, int unloadedCount)
        {
            if (!m_Counts.ContainsKey(itemType))
            {
                m_Held.Add(itemType);
            }
            m_Counts[itemType] = new int[] { loadedCount, unloadedCount };
        }

        public int GetItemCount(ItemType itemType, bool loadedCount = false)
        {
            int[] counts;
            if (itemType == null || !m_Counts.TryGetValue(itemType, out counts))
            {
                return 0;
            }
            return loadedCount ? counts[0] : counts[1];
        }

        // The primary (weapon) types the character holds.
        public void GetAvailableItems(ref List<ItemType> itemTypes)
        {
            itemTypes.Clear();
            foreach (var itemType in m_Held)
            {
                if (itemType is PrimaryItemType)
                {
                    itemTypes.Add(itemType);
                }
            }
        }

        public Item GetItem(ItemType itemType)
        {
            foreach (var item in GetComponentsInChildren<Item>(true))
            {
                if (item.ItemType == itemType)
                {
                    return item;
                }
            }
            return null;
        }

        // The equipped primary item, null when none is equipped.
        public Item CurrentPrimaryItem
        {
            get { return m_CurrentPrimary != null ? GetItem(m_CurrentPrimary) : null; }
        }

        public Item GetCurrentItem(Type itemBaseType)
        {
            if (m_CurrentPrimary == null || !itemBaseType.IsInstanceOfType(m_CurrentPrimary))
            {
                return null;
            }
            return GetItem(m_CurrentPrimary);
        }

        public void EquipItem(PrimaryItemType itemType)
        {
            if (itemType == null || !m_Counts.ContainsKey(itemType))
            {
                return;
            }
            m_CurrentPrimary = itemType;
            EventHandler.ExecuteEvent(gameObject, "OnInventoryPrimaryItemChange", GetItem(itemType));
        }

        // Equips the next held primary type after the current one.
        public void SwitchItem()
        {
            var primaries = new List<ItemType>();
            GetAvailableItems(ref primaries);
            if (primaries.Count == 0)
            {
                return;
            }
            EquipItem((PrimaryItemType)primaries[(primaries.IndexOf(m_CurrentPrimary) + 1) % primaries.Count]);
        }
    }

    public class ItemHandler : MonoBehaviour
    {
        // Uses the equipped item of that type: a melee weapon swings; any other held item counts as used.
        public bool TryUseItem(Type itemType)
        {
            var item = GetComponent<Inventory>().GetCurrentItem(itemType);
            var meleeWeapon = item as MeleeWeapon;
            return meleeWeapon != null ? meleeWeapon.TryUse() : item != null;
        }
    }

    public class ItemPickup : MonoBehaviour
    {
        [Serializable]
        public class ItemAmount
        {
            public ItemType ItemType;
            public int Amount;
        }

        public List<ItemAmount> ItemList = new List<ItemAmount>();

        public void SetAmount(int amount)
        {
            foreach (var itemAmount in ItemList)
            {
                itemAmount.Amount = amount;
            }
        }

        // A character walking into the pickup takes what it holds.
        private void OnTriggerEnter(Collider other)
        {
            var inventory = other.GetComponentInParent<Inventory>();
            if (inventory == null)
            {
                return;
            }
            foreach (var itemAmount in ItemList)
            {
                inventory.PickupItem(itemAmount.ItemType.ID, itemAmount.Amount);
            }
            gameObject.SetActive(false);
        }
    }

    // A melee weapon: a hit deals m_DamageAmount to the Health of what it hits, on behalf of the character holding it.
    public class MeleeWeapon : Item
    {
        [SerializeField] protected float m_DamageAmount = 10f;

        public bool TryUse()
        {
            return enabled;
        }

        public void HitboxCollision(Collision collision)
        {
            var health = collision.gameObject.GetComponentInParent<Health>();
            var owner = GetComponentInParent<RigidbodyCharacterController>();
            if (health == null || (owner != null && health.gameObject == owner.gameObject))
            {
                return;
            }
            var point = collision.contacts.Length > 0 ? collision.contacts[0].point : collision.transform.position;
            health.Damage(m_DamageAmount, point, collision.relativeVelocity, 0, owner != null ? owner.gameObject : gameObject, collision.gameObject);
        }
    }

    // A thrown explosive: the throw sets its rigidbody moving and remembers who threw it; at the end of its lifespan
    // it explodes, damaging and pushing what is within its radius, and goes back to the pool.
    public class Grenade : MonoBehaviour
    {
        [SerializeField] protected float m_Lifespan = 5f;
        [SerializeField] protected float m_Radius = 5f;
        [SerializeField] protected float m_DamageAmount = 10f;
        [SerializeField] protected float m_ImpactForce = 10f;
        private GameObject m_Originator;

        public void ApplyThrowForce(GameObject originator, Vector3 velocity, Vector3 torque)
        {
            m_Originator = originator;
            var rigidbody = GetComponent<Rigidbody>();
            if (rigidbody != null)
            {
                rigidbody.velocity = velocity;
                rigidbody.angularVelocity = torque;
            }
            Invoke("Explode", m_Lifespan);
        }

        private void Explode()
        {
            var hits = new Collider[256];
            var damaged = new List<Health>();
            int count = Physics.OverlapSphereNonAlloc(transform.position, m_Radius, hits, -1);
            for (int i = 0; i < count; i++)
            {
                var force = (hits[i].transform.position - transform.position).normalized * m_ImpactForce;
                var health = hits[i].GetComponentInParent<Health>();
                if (health != null && !damaged.Contains(health))
                {
                    damaged.Add(health);
                    health.Damage(m_DamageAmount, transform.position, force, m_Radius, m_Originator, hits[i].gameObject);
                }
                var rigidbody = hits[i].GetComponent<Rigidbody>();
                if (rigidbody != null)
                {
                    rigidbody.AddForce(force, ForceMode.Impulse);
                }
            }
            ObjectPool.Destroy(gameObject);
        }
    }
}
