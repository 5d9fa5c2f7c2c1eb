// Stand-in for the game's creatures and players: Character, Humanoid, Player, their status
// effects, hits and skills. Health, deaths, blocks and equipment do plain real work on the
// values the host sets.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Character : MonoBehaviour
{
    public enum Faction { Players, AnimalsVeg, ForestMonsters, Undead, Demon, MountainMonsters, SeaMonsters, PlainsMonsters, Boss }

    private static readonly List<Character> s_characters = new List<Character>();

    public string m_name = "";
    public float m_health = 100f;          // base (max) health of the creature
    public Faction m_faction;
    public bool m_boss;
    public bool m_tamed;
    public bool m_onGround = true;         // used when there is no ZoneSystem
    public bool m_staggering;
    public bool m_inAttack;
    public HitData.DamageModifiers m_damageModifiers;

    private float m_currentHealth;
    private bool m_dead;
    private HitData m_lastHit;
    private SEMan m_seman;

    public static List<Character> GetAllCharacters() { return s_characters; }

    protected virtual void Awake()
    {
        m_currentHealth = m_health;
        m_seman = new SEMan();
        s_characters.Add(this);
    }

    protected virtual void OnDestroy() { s_characters.Remove(this); }

    public float GetHealth() { return m_currentHealth; }
    public float GetMaxHealth() { return m_health; }
    public void SetHealth(float health) { m_currentHealth = Mathf.Clamp(health, 0f, m_health); }
    public Faction GetFaction() { return m_faction; }
    public bool IsBoss() { return m_boss; }
    public bool IsTamed() { return m_tamed; }
    public bool IsDead() { return m_dead; }
    public bool IsStaggering() { return m_staggering; }
    public bool InAttack() { return m_inAttack; }
    public SEMan GetSEMan() { return m_seman; }

    public bool IsOnGround()
    {
        if (ZoneSystem.instance == null) return m_onGround;
        Vector3 p = transform.position;
        return p.y <= ZoneSystem.instance.GetGroundHeight(p) + 0.05f;
    }

    public bool IsSwimming()
    {
        return ZoneSystem.instance != null && transform.position.y < ZoneSystem.instance.m_waterLevel;
    }

    public void Damage(HitData hit)
    {
        if (m_dead || hit == null) return;
        Humanoid h = this as Humanoid;
        if (h != null && h.BlockAttack(hit, hit.GetAttacker())) return;
        m_lastHit = hit;
        // The raw total is subtracted with no damage modifiers, armour or resistances; the game
        // scales each damage type by the creature's modifiers first.
        m_currentHealth -= hit.GetTotalDamage();
        if (m_currentHealth <= 0f)
        {
            m_currentHealth = 0f;
            OnDeath();
            // Destroyed only after OnDeath (and its patches) ran: this stand-in's Destroy is
            // immediate, and a destroyed object already equals null. Players stay.
            if (!(this is Player)) UnityEngine.Object.Destroy(gameObject);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void OnDeath()
    {
        m_dead = true;
    }

    // Brings a dead player (or creature not yet destroyed) back at full health.
    public void Respawn()
    {
        m_dead = false;
        m_currentHealth = m_health;
    }
}

public class Humanoid : Character
{
    public Inventory m_inventory;
    public bool m_blocking;

    private ItemDrop.ItemData m_rightItem;
    private ItemDrop.ItemData m_leftItem;

    protected override void Awake()
    {
        base.Awake();
        if (m_inventory == null) m_inventory = new Inventory();
    }

    public Inventory GetInventory() { return m_inventory; }
    private ItemDrop.ItemData GetRightItem() { return m_rightItem; }
    private ItemDrop.ItemData GetLeftItem() { return m_leftItem; }

    // Weapons, tools and torches go to the right hand, shields and bows to the left; armour and
    // trinkets are just marked equipped, replacing an equipped item of the same type.
    public bool EquipItem(ItemDrop.ItemData item)
    {
        if (item == null) return false;
        ItemDrop.ItemData.ItemType t = item.m_shared.m_itemType;
        if (t == ItemDrop.ItemData.ItemType.Shield || t == ItemDrop.ItemData.ItemType.Bow || t == ItemDrop.ItemData.ItemType.TwoHandedWeaponLeft)
        {
            UnequipItem(m_leftItem);
            m_leftItem = item;
        }
        else if (IsHandItem(t))
        {
            UnequipItem(m_rightItem);
            m_rightItem = item;
        }
        else
        {
            foreach (ItemDrop.ItemData other in m_inventory.GetEquippedItems())
                if (other != item && other.m_shared.m_itemType == t) UnequipItem(other);
        }
        item.m_equipped = true;
        return true;
    }

    public void UnequipItem(ItemDrop.ItemData item)
    {
        if (item == null) return;
        if (item == m_rightItem) m_rightItem = null;
        if (item == m_leftItem) m_leftItem = null;
        item.m_equipped = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool BlockAttack(HitData hit, Character attacker)
    {
        // Any hit is blocked whole while m_blocking is set and a hand holds an item; in the game a
        // block weighs the item's block power and the player's stamina and can let damage through.
        return m_blocking && (m_leftItem != null || m_rightItem != null);
    }

    private static bool IsHandItem(ItemDrop.ItemData.ItemType t)
    {
        switch (t)
        {
            case ItemDrop.ItemData.ItemType.OneHandedWeapon:
            case ItemDrop.ItemData.ItemType.TwoHandedWeapon:
            case ItemDrop.ItemData.ItemType.Tool:
            case ItemDrop.ItemData.ItemType.Torch:
            case ItemDrop.ItemData.ItemType.Attach_Atgeir:
                return true;
        }
        return false;
    }
}

public class Player : Humanoid
{
    public static Player m_localPlayer;
    private static readonly List<Player> s_players = new List<Player>();

    public string m_playerName = "";
    public CraftingStation m_currentStation;
    public Skills m_skills = new Skills();
    public Ship m_standingOnShip;
    public Ship m_controlledShip;
    public bool m_inBed;
    public bool m_sleeping;
    public bool m_sitting;
    public bool m_inInterior;
    public float m_stamina = 100f;
    public float m_maxStamina = 100f;
    public float m_maxCarryWeight = 300f;

    public static List<Player> GetAllPlayers() { return s_players; }

    protected override void Awake()
    {
        base.Awake();
        s_players.Add(this);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        s_players.Remove(this);
        if (m_localPlayer == this) m_localPlayer = null;
    }

    public string GetPlayerName() { return m_playerName; }
    public CraftingStation GetCurrentCraftingStation() { return m_currentStation; }
    public Skills GetSkills() { return m_skills; }
    public Ship GetStandingOnShip() { return m_standingOnShip; }
    public Ship GetControlledShip() { return m_controlledShip; }
    public bool InBed() { return m_inBed; }
    public bool IsSleeping() { return m_sleeping; }
    public bool IsSitting() { return m_sitting; }
    public bool InInterior() { return m_inInterior; }
    public float GetStamina() { return m_stamina; }
    public float GetMaxStamina() { return m_maxStamina; }
    public float GetMaxCarryWeight() { return m_maxCarryWeight; }

    public BiomeSector GetCurrentBiome()
    {
        return WorldGenerator.instance != null ? WorldGenerator.instance.GetBiomeSector(transform.position, false) : BiomeSector.Meadows;
    }
}

public class SEMan
{
    private readonly List<StatusEffect> m_statusEffects = new List<StatusEffect>();

    public List<StatusEffect> GetStatusEffects() { return m_statusEffects; }

    /// <summary>
    /// Makes a blank effect named after the string and adds it even when one of that name exists,
    /// so a repeated call leaves two entries; the game looks the effect up by name and refreshes
    /// one that is already active.
    /// </summary>
    public StatusEffect AddStatusEffect(string name)
    {
        StatusEffect se = new StatusEffect();
        se.name = name;
        se.m_name = name;
        m_statusEffects.Add(se);
        return se;
    }

    public void RemoveStatusEffect(string name) { m_statusEffects.RemoveAll(s => s.m_name == name); }
}

public class StatusEffect : UnityEngine.Object
{
    public string m_name = "";
}

public class HitData
{
    public enum HitType
    {
        Undefined, EnemyHit, PlayerHit, Fall, Drowning, Burning, Freezing, Poisoned, Water, Smoke, EdgeOfWorld,
        Impact, Cart, Tree, Self, Structural, Turret, Boat, Stalagtite, Catapult, CinderFire, AshlandsOcean
    }

    public enum DamageModifier { Normal, Resistant, Weak, Immune, Ignore, VeryResistant, VeryWeak, SlightlyResistant, SlightlyWeak }

    [Serializable]
    public struct DamageTypes
    {
        public float m_damage, m_blunt, m_slash, m_pierce, m_chop, m_pickaxe, m_fire, m_frost, m_lightning, m_poison, m_spirit;

        public float GetTotalDamage()
        {
            return m_damage + m_blunt + m_slash + m_pierce + m_chop + m_pickaxe + m_fire + m_frost + m_lightning + m_poison + m_spirit;
        }
    }

    [Serializable]
    public struct DamageModifiers
    {
        public DamageModifier m_blunt, m_slash, m_pierce, m_chop, m_pickaxe, m_fire, m_frost, m_lightning, m_poison, m_spirit;
    }

    public DamageTypes m_damage;
    public HitType m_hitType;
    public Character m_attacker;

    public Character GetAttacker() { return m_attacker; }
    public float GetTotalDamage() { return m_damage.GetTotalDamage(); }
}

[Serializable]
public class Skills
{
    public enum SkillType
    {
        None, Swords, Knives, Clubs, Polearms, Spears, Blocking, Axes, Bows, ElementalMagic, BloodMagic, Unarmed,
        Pickaxes, WoodCutting, Crossbows, Jump, Sneak, Run, Swim, Fishing, Cooking, Farming, Crafting, Ride
    }

    [Serializable]
    public class SkillDef
    {
        public SkillType m_skill;
    }

    [Serializable]
    public class Skill
    {
        public SkillDef m_info;
        public float m_level;
    }

    public List<Skill> m_skills = new List<Skill>();

    public List<Skill> GetSkillList() { return m_skills; }
}
