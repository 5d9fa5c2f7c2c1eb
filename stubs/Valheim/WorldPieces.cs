// Stand-in for the game's world pieces and their data: recipes, build pieces, stations and
// converters, pickables, traders, drop tables, trees and rocks, creature AI and taming, ships.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Recipe : UnityEngine.Object
{
    public ItemDrop m_item;
    public bool m_enabled = true;
    public CraftingStation m_craftingStation;
    public int m_minStationLevel = 1;
    public Piece.Requirement[] m_resources = new Piece.Requirement[0];
}

public class Piece : MonoBehaviour
{
    [Serializable]
    public class Requirement
    {
        public ItemDrop m_resItem;
        public int m_amount = 1;
    }

    public string m_name = "";
    public string m_description = "";
    public CraftingStation m_craftingStation;
    public Requirement[] m_resources = new Requirement[0];
}

public class CraftingStation : MonoBehaviour
{
    public string m_name = "";
}

/// <summary>One input and output of a fermenter, cooking station or smelter.</summary>
[Serializable]
public class ItemConversion
{
    public ItemDrop m_from;
    public ItemDrop m_to;
}

public class Fermenter : MonoBehaviour
{
    public string m_name = "";
    public List<ItemConversion> m_conversion = new List<ItemConversion>();
}

public class CookingStation : MonoBehaviour
{
    public string m_name = "";
    public List<ItemConversion> m_conversion = new List<ItemConversion>();
}

public class Smelter : MonoBehaviour
{
    public string m_name = "";
    public List<ItemConversion> m_conversion = new List<ItemConversion>();
}

public class Pickable : MonoBehaviour
{
    public GameObject m_itemPrefab;
}

public class Beehive : MonoBehaviour
{
    public ItemDrop m_honeyItem;
}

public class Trader : MonoBehaviour
{
    [Serializable]
    public class TradeItem
    {
        public ItemDrop m_prefab;
    }

    public string m_name = "";
    public List<TradeItem> m_items = new List<TradeItem>();
}

public class CharacterDrop : MonoBehaviour
{
    [Serializable]
    public class Drop
    {
        public GameObject m_prefab;
    }

    public List<Drop> m_drops = new List<Drop>();
}

[Serializable]
public class DropTable
{
    [Serializable]
    public class DropData
    {
        public GameObject m_item;
    }

    public List<DropData> m_drops = new List<DropData>();
}

public class TreeBase : MonoBehaviour
{
    public DropTable m_dropWhenDestroyed = new DropTable();
}

public class TreeLog : MonoBehaviour
{
    public DropTable m_dropWhenDestroyed = new DropTable();
}

public class DropOnDestroyed : MonoBehaviour
{
    public DropTable m_dropWhenDestroyed = new DropTable();
}

public class MineRock : MonoBehaviour
{
    public DropTable m_dropItems = new DropTable();
}

public class MineRock5 : MonoBehaviour
{
    public DropTable m_dropItems = new DropTable();
}

/// <summary>
/// Plant has an empty body here, while the game's plants grow into their grown prefabs over time.
/// </summary>
public class Plant : MonoBehaviour
{
}

public class ItemStand : MonoBehaviour
{
}

public class Tameable : MonoBehaviour
{
    public float m_tamingTime = 1800f;
}

public class BaseAI : MonoBehaviour
{
    public bool m_alerted;

    public bool IsAlerted() { return m_alerted; }
}

public class MonsterAI : BaseAI
{
    public List<ItemDrop> m_consumeItems = new List<ItemDrop>();
}

/// <summary>
/// Ship has an empty body here, with none of the game's sailing, steering or buoyancy.
/// </summary>
public class Ship : MonoBehaviour
{
}
