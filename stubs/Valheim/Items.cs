// Stand-in for the game's items: ItemDrop with its item data and shared data, and the
// slot-limited, stacking Inventory.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
    [Serializable]
    public class ItemData
    {
        public enum ItemType
        {
            None, Material, Consumable, OneHandedWeapon, Bow, Shield, Helmet, Chest, Ammo, Customization, Legs, Hands,
            Trophy, TwoHandedWeapon, Torch, Misc, Shoulder, Utility, Tool, Attach_Atgeir, Fish, TwoHandedWeaponLeft,
            AmmoNonEquipable, Trinket
        }

        [Serializable]
        public class SharedData
        {
            public string m_name = "";
            public string m_description = "";
            public ItemType m_itemType;
            public Skills.SkillType m_skillType;
            public int m_maxStackSize = 1;
            public int m_maxQuality = 1;
            public float m_weight = 1f;
            public float m_food;
            public float m_foodStamina;
            public float m_foodBurnTime;
            public float m_armor;
            public HitData.DamageTypes m_damages;
            public Sprite[] m_icons = new Sprite[0];

            internal SharedData Copy() { return (SharedData)MemberwiseClone(); }
        }

        public SharedData m_shared = new SharedData();
        public int m_stack = 1;
        public int m_quality = 1;
        public bool m_equipped;
        public GameObject m_dropPrefab;

        // A deep copy: only the drop prefab (and the icon sprites) are shared with the original.
        public ItemData Clone()
        {
            ItemData c = (ItemData)MemberwiseClone();
            // The shared data is copied too, unlike the game, where a clone keeps the same
            // SharedData as the original; here, editing the copy's m_shared leaves the original as
            // it was.
            c.m_shared = m_shared.Copy();
            if (m_shared.m_icons != null) c.m_shared.m_icons = (Sprite[])m_shared.m_icons.Clone();
            return c;
        }
    }

    public ItemData m_itemData = new ItemData();
}

[Serializable]
public class Inventory
{
    public int m_width = 8;
    public int m_height = 4;
    public List<ItemDrop.ItemData> m_inventory = new List<ItemDrop.ItemData>();

    // Tops up stacks of the same name first, then takes a free slot. When the inventory is full
    // it returns false and the item keeps the part that did not fit.
    public bool AddItem(ItemDrop.ItemData item)
    {
        if (item == null) return false;
        foreach (ItemDrop.ItemData s in m_inventory)
        {
            if (item.m_stack <= 0) break;
            if (s == item || s.m_shared.m_name != item.m_shared.m_name) continue;
            int move = Math.Min(s.m_shared.m_maxStackSize - s.m_stack, item.m_stack);
            if (move <= 0) continue;
            s.m_stack += move;
            item.m_stack -= move;
        }
        if (item.m_stack <= 0) return true;
        // Only the number of entries is capped at width times height, and items get no grid
        // position, unlike the game's grid inventory.
        if (m_inventory.Count >= m_width * m_height || m_inventory.Contains(item)) return false;
        m_inventory.Add(item);
        return true;
    }

    public bool RemoveItem(ItemDrop.ItemData item) { return m_inventory.Remove(item); }

    public int CountItems(string name, int quality = -1, bool matchWorldLevel = true)
    {
        int n = 0;
        foreach (ItemDrop.ItemData it in m_inventory)
            if (it.m_shared.m_name == name && (quality < 0 || it.m_quality == quality)) n += it.m_stack;
        return n;
    }

    public List<ItemDrop.ItemData> GetAllItems() { return m_inventory; }

    public List<ItemDrop.ItemData> GetEquippedItems() { return m_inventory.FindAll(it => it.m_equipped); }

    public float GetTotalWeight()
    {
        float w = 0f;
        foreach (ItemDrop.ItemData it in m_inventory) w += it.m_shared.m_weight * it.m_stack;
        return w;
    }
}
