/*
 * Turns what happens around the local player into spoken remarks and plays a voice sound while
 * each remark types out. Reactions runs on each call but does most of its work at most once every
 * 0.4 s. It compares the current state with flags kept from the previous pass, such as airborne,
 * wasInterior, lastWeapon and equippedSeen, so each remark fires on a change and not on every
 * pass. RecordDeath only stores a cause and a killer, and Reactions speaks them after the respawn.
 * CombatCheck scans nearby enemies and hands the toughest one to EnemyRemark. PlayBlip builds its
 * audio source once, loads the wav files on its first call, and is driven by TickBlip from
 * UpdateBlips.
 */
using BepInEx;
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public partial class BelviniaPlugin : BaseUnityPlugin
{
    // Reacts to what happens around the local player: falls, heavy hits, staggers, deaths,
    // dungeons, boats, tools and whatever gear he just put on.
    private void Reactions()
    {
        // The fall tracking below runs before the 0.4 s limit, so the peak height is checked on
        // every call and short hops are not missed between passes.
        if (!reactTalk.Value || !use3D) return;
        Player player = Player.m_localPlayer;
        if (player == null) return;

        // Track the highest point while in the air, then remark on a long drop when he lands.
        if (!player.IsOnGround())
        {
            if (!airborne)
            {
                airborne = true;
                // The takeoff height is the first peak, and it only rises while airborne, so
                // jumping off a ledge measures from the top of the jump.
                airTop = player.transform.position.y;
            }
            else if (player.transform.position.y > airTop)
            {
                airTop = player.transform.position.y;
            }
        }
        else if (airborne)
        {
            airborne = false;
            float drop = airTop - player.transform.position.y;
            // A drop of 60 m or more gets no remark, and neither does one under 5 m. Here the name
            // comes straight from Addr, without the "friend" fallback used further down.
            if (drop >= 5f && drop < 60f && !Speaking()) Say("fall", Pick(FallLines, Addr(player.GetPlayerName())), 20f);
        }

        // Everything below is limited to one pass every 0.4 s. Each edge check compares with state
        // saved on the previous pass, not the previous frame.
        if (Time.time < nextReact) return;
        nextReact = Time.time + 0.4f;

        string playerName = player.GetPlayerName();
        if (string.IsNullOrEmpty(playerName)) playerName = "friend";
        playerName = Addr(playerName);

        // A big jump in position means a portal or teleport, so gear and health are learned again quietly.
        if ((player.transform.position - lastReactPos).sqrMagnitude > 6400f)
        {
            // Clearing equipInit makes the next equipment pass learn the gear without remarking on
            // it. A lastHp of -1 stops the health difference across the jump from counting as a
            // big hit.
            equipInit = false;
            lastHp = -1f;
        }
        lastReactPos = player.transform.position;

        float hp = CallF(player, "GetHealth");
        float maxHp = CallF(player, "GetMaxHealth");
        if (hp >= 0f && maxHp > 0f)
        {
            // A hit counts as big when it removes at least a quarter of max health, the player
            // survives it, and the last big hit was over 3 s ago. For example, with max 100, going
            // from 80 to 50 loses 30, which is at least 25, so it fires.
            if (lastHp >= 0f && lastHp - hp >= maxHp * 0.25f && hp > 0f && Time.time - lastHpTime > 3f)
            {
                lastHpTime = Time.time;
                if (!Speaking()) Say("bighit", Pick(BigHitLines, playerName), 20f);
            }
            lastHp = hp;
        }

        bool staggering = CallB(player, "IsStaggering");
        // Only the change from not staggering to staggering speaks, so a long stagger gives one
        // remark.
        if (staggering && !wasStagger) Say("stagger", Pick(StaggerLines, playerName), 15f);
        wasStagger = staggering;

        // The death remark waits a few seconds after respawn and is dropped after twenty minutes.
        if (pendingDeath != null)
        {
            if (Time.time - deathTime > 1200f)
            {
                pendingDeath = null;
            }
            else if (Time.time - deathTime > 3f && !Speaking())
            {
                string level = rudeLevel.Value;
                // Any level other than "Off" counts as rude. "Ribbing" picks from the milder list
                // further down and every other level picks from the harsher one.
                bool rude = level != "Off";
                string[] entry = null;
                for (int i = 0; i < DeathTalk.Length; i++)
                {
                    if (DeathTalk[i][0] == pendingDeath)
                    {
                        entry = DeathTalk[i];
                        break;
                    }
                }
                // If no DeathTalk row has the stored cause as its key, the last row is used as a
                // catch-all.
                if (entry == null) entry = DeathTalk[DeathTalk.Length - 1];
                // Slots 1 and 2 are the clean lines, 3 and 4 the rude ones.
                string line = entry[(rude ? 3 : 1) + random.Next(2)].Replace("{name}", playerName).Replace("{killer}", pendingKiller ?? "that thing");
                if (rude)
                {
                    string[] insults = level == "Ribbing"
                        ? new string[] { "numbskull", "muppet", "genius", "champ", "clown" }
                        : new string[] { "dipshit", "dipshit", "dumbass", "dumbass", "shit for brains", "fucker", "numbskull", "muppet" };
                    string insult = insults[random.Next(insults.Length)];
                    // The placeholder word in the line is replaced in both its capitalised and
                    // lowercase forms, and the insult keeps the capital where the placeholder had
                    // one.
                    line = line.Replace("Dipshit", char.ToUpper(insult[0]) + insult.Substring(1)).Replace("dipshit", insult);
                }
                Say("deathcause", line, 0f);
                pendingDeath = null;
                // Returning here stops any other remark in the same pass after the death line is
                // queued.
                return;
            }
        }

        // This return also skips the flag updates below. A change that happens while something is
        // being said is therefore still noticed on the first silent pass, as long as it still
        // holds.
        if (Speaking()) return;

        bool interior = CallB(player, "InInterior");
        if (interior && !wasInterior)
        {
            // The biome name both picks the line set and becomes part of the key, so each biome's
            // dungeon remark is tracked apart.
            string biome = player.GetCurrentBiome().ToString();
            string[] dungeonLines = DungeonLines;
            if (biome == "Swamp") dungeonLines = CryptLines;
            else if (biome == "Mountain") dungeonLines = FrostCaveLines;
            else if (biome == "BlackForest") dungeonLines = ForestDungeonLines;
            else if (biome == "Mistlands") dungeonLines = MineLines;
            else if (biome == "DeepNorth") dungeonLines = NorthDungeonLines;
            else if (biome == "AshLands") dungeonLines = PutridLines;
            Say("dungeon_" + biome, Pick(dungeonLines, playerName), 240f);
        }
        wasInterior = interior;

        bool onShip = false;
        // If either ship lookup throws, onShip stays false for this pass.
        try
        {
            onShip = player.GetStandingOnShip() != null || player.GetControlledShip() != null;
        }
        catch
        {
        }
        if (onShip && !wasOnShip) Say("ship", Pick(ShipLines, playerName), 600f);
        // Boiling only applies while on a ship in the AshLands. Its flag is updated alongside the
        // ship flag so each edge fires once.
        bool boiling = onShip && player.GetCurrentBiome().ToString() == "AshLands";
        if (boiling && !wasBoil) Say("boil", Pick(BoilLines, playerName), 400f);
        wasBoil = boiling;
        wasOnShip = onShip;

        string rightName = "";
        // The right-hand item is fetched through Traverse by method name, and its lowercased
        // shared name is the only source for the fishing rod test.
        ItemDrop.ItemData right = Traverse.Create(player).Method("GetRightItem").GetValue<ItemDrop.ItemData>();
        if (right != null && right.m_shared != null && right.m_shared.m_name != null) rightName = right.m_shared.m_name.ToLower();
        bool rod = rightName.Contains("fishingrod");
        if (rod && !rodWas) Say("rod", Pick(FishLines, playerName), 600f);
        rodWas = rod;

        ItemDrop.ItemData left = null;
        try
        {
            left = Traverse.Create(player).Method("GetLeftItem").GetValue<ItemDrop.ItemData>();
        }
        catch
        {
        }

        string allNames = rightName;      // every name of both hands, for spotting a grapple
        string itemType = "";
        string skill = "";
        string weaponName = rightName;
        ItemDrop.ItemData weapon = right;
        // All of the name and kind gathering sits in one try. If it throws partway, the values
        // gathered up to that point are the ones used for the rest of the pass.
        try
        {
            // Bows and crossbows sit in the left hand, so they count as the weapon.
            if (left != null && left.m_shared != null)
            {
                string leftType = left.m_shared.m_itemType.ToString();
                string leftSkill = left.m_shared.m_skillType.ToString();
                if (leftType.Contains("Bow") || leftSkill == "Bows" || leftSkill == "Crossbows") weapon = left;
            }
            if (left != null && left.m_shared != null && left.m_shared.m_name != null) allNames += " " + left.m_shared.m_name.ToLower();
            if (right != null && right.m_dropPrefab != null) allNames += " " + right.m_dropPrefab.name.ToLower();
            // Adding the localised display name next to the token and the prefab name lets the
            // substring tests below match whichever of the three carries the word.
            if (right != null && right.m_shared != null) allNames += " " + LocalizeToken(right.m_shared.m_name).ToLower();
            if (left != null && left.m_dropPrefab != null) allNames += " " + left.m_dropPrefab.name.ToLower();
            if (weapon != null && weapon.m_shared != null)
            {
                weaponName = weapon.m_shared.m_name != null ? weapon.m_shared.m_name.ToLower() : "";
                itemType = weapon.m_shared.m_itemType.ToString();
                skill = weapon.m_shared.m_skillType.ToString();
                if (weapon.m_dropPrefab != null) weaponName += " " + weapon.m_dropPrefab.name.ToLower();
                weaponName += " " + LocalizeToken(weapon.m_shared.m_name).ToLower();
            }
        }
        catch
        {
        }

        // "hook" on its own would also match a fishing hook, so any name containing "fishing" is
        // excluded from counting as a grapple.
        bool grapple = (allNames.Contains("grapp") || allNames.Contains("hookshot") || allNames.Contains("hook")) && !allNames.Contains("fishing");
        string[] equipLines = null;
        string[] useLines = null;
        string category = "";
        // The skill type decides the category first. Grapples and fishing rods never get a weapon
        // category.
        if (!grapple && !rod && weapon != null)
        {
            if (skill == "Bows")
            {
                equipLines = BowLines;
                useLines = BowUseLines;
                category = "bow";
            }
            else if (skill == "Crossbows")
            {
                equipLines = CrossbowLines;
                useLines = BowUseLines;
                category = "xbow";
            }
            else if (skill == "ElementalMagic")
            {
                equipLines = MagicLines;
                useLines = MagicUseLines;
                category = "magic";
            }
            else if (skill == "BloodMagic")
            {
                equipLines = BloodLines;
                useLines = MagicUseLines;
                category = "blood";
            }
            else if (skill == "Swords")
            {
                equipLines = SwordLines;
                category = "sword";
            }
            else if (skill == "Axes")
            {
                equipLines = AxeLines;
                category = "axe";
            }
            else if (skill == "Clubs")
            {
                equipLines = MaceLines;
                category = "club";
            }
            else if (skill == "Spears")
            {
                equipLines = SpearLines;
                category = "spear";
            }
            else if (skill == "Polearms")
            {
                equipLines = PoleLines;
                category = "pole";
            }
            else if (skill == "Knives")
            {
                equipLines = KnifeLines;
                category = "knife";
            }
            else if (skill == "Unarmed" && itemType.Contains("Weapon"))
            {
                equipLines = FistLines;
                category = "fist";
            }
            else if (skill == "Pickaxes")
            {
                equipLines = PickLines;
                category = "pick";
            }

            // Modded weapons often carry an odd skill, so fall back on the name.
            if (category.Length == 0 && !itemType.Contains("Tool"))
            {
                if (weaponName.Contains("crossbow") || weaponName.Contains("arbalest") || weaponName.Contains("arbalist"))
                {
                    equipLines = CrossbowLines;
                    useLines = BowUseLines;
                    category = "xbow";
                }
                else if (weaponName.Contains("dead raiser") || weaponName.Contains("deadraiser") || weaponName.Contains("staffskeleton") || weaponName.Contains("staff_skeleton"))
                {
                    equipLines = BloodLines;
                    useLines = MagicUseLines;
                    category = "blood";
                }
                else if (weaponName.Contains("staff"))
                {
                    equipLines = MagicLines;
                    useLines = MagicUseLines;
                    category = "magic";
                }
                else if (weaponName.Contains("bow"))
                {
                    equipLines = BowLines;
                    useLines = BowUseLines;
                    category = "bow";
                }
            }
        }
        // This is the last fallback: any weapon or bow type still without a category gets the
        // generic lines under "other".
        if (!grapple && !rod && weapon != null && category.Length == 0 && (itemType.Contains("Weapon") || itemType.Contains("Bow")))
        {
            equipLines = GenericWeaponLines;
            category = "other";
        }

        // With no category the key is empty. Holding a tool or nothing clears lastWeapon, so
        // taking the same weapon back out later counts as a change again.
        string weaponKey = category.Length > 0 ? weaponName : "";
        // The info log is written once for each distinct weapon name, not on every pass.
        if (weapon != null && weapon.m_shared != null && weaponName != lastLoggedWeapon)
        {
            lastLoggedWeapon = weaponName;
            Logger.LogInfo("Belvinia weapon: name=" + weaponName + " itemType=" + itemType + " skill=" + skill + " category=" + (category.Length > 0 ? category : "none") + " damage=" + weapon.m_shared.m_damages.GetTotalDamage().ToString("F0"));
        }

        // A new weapon in hand: a named special first, else a line for its damage tier or its kind.
        if (weaponInit && weaponKey.Length > 0 && weaponKey != lastWeapon)
        {
            string[] weaponLines = null;
            // Each row of SpecialWeaponLines holds a substring to match at index 0 and its lines
            // after that. The first matching row wins, and its lines are copied without the key.
            for (int i = 0; i < SpecialWeaponLines.Length && weaponLines == null; i++)
            {
                if (weaponName.Contains(SpecialWeaponLines[i][0]))
                {
                    string[] special = SpecialWeaponLines[i];
                    weaponLines = new string[special.Length - 1];
                    for (int j = 1; j < special.Length; j++) weaponLines[j - 1] = special[j];
                }
            }
            if (weaponLines == null)
            {
                float damage = weapon.m_shared.m_damages.GetTotalDamage();
                // For example, a total damage of 60 is not under 55 but is under 75, so it gives
                // tier 2. A damage under 1 gives -1.
                int tier = damage < 1f ? -1 : damage < 30f ? 0 : damage < 55f ? 1 : damage < 75f ? 2 : damage < 100f ? 3 : damage < 135f ? 4 : damage < 170f ? 5 : 6;
                // Tiers 4 to 6 always use the tier lines. Tiers 0 to 3 use them 60 times in 100
                // and otherwise use the kind's lines. Tier -1 always uses the kind's lines.
                if (tier >= 4 || (tier >= 0 && random.Next(100) < 60)) weaponLines = TierWeaponLines[tier];
                else weaponLines = equipLines;
            }
            // spokenWeapon is only updated when Say returns true.
            if (Say("wpn_" + category, Pick(weaponLines, playerName), 90f)) spokenWeapon = weaponName;
        }
        lastWeapon = weaponKey;
        weaponInit = true;

        if (grapple && !grappleWas) Say("grapple_eq", Pick(GrappleEquipLines, playerName), 600f);
        grappleWas = grapple;
        bool attacking = CallB(player, "InAttack");
        // Attacks are detected on the change from not attacking to attacking, shared by the
        // grapple, ranged and melee remarks, with wasAttack updated once after all three.
        if (grapple && attacking && !wasAttack) Say("grapple_use", Pick(GrappleUseLines, playerName), 25f);
        if (useLines != null && attacking && !wasAttack) Say("wuse_" + category, Pick(useLines, playerName), 120f);
        else if (useLines == null && category.Length > 0 && attacking && !wasAttack && random.Next(100) < 8) Say("wuse_any", Pick(MeleeUseLines, playerName), 240f);
        wasAttack = attacking;

        // These watchers run on every pass that gets this far. They get the name from Addr without
        // the "friend" fallback.
        ForgeWatch(player, Addr(player.GetPlayerName()));
        BedWatch(player, Addr(player.GetPlayerName()));
        IdleWatch(player, Addr(player.GetPlayerName()));
        TamedWatch(player, Addr(player.GetPlayerName()));

        // Remarks on gear that was just put on. The first pass after a load or teleport only learns it.
        List<ItemDrop.ItemData> equipped = player.GetInventory().GetEquippedItems();
        // Items are tracked by lowercased shared name, so two equipped items with the same name
        // count as one.
        HashSet<string> nowEquipped = new HashSet<string>();
        if (equipped != null)
        {
            for (int i = 0; i < equipped.Count; i++)
            {
                ItemDrop.ItemData item = equipped[i];
                if (item == null || item.m_shared == null || item.m_shared.m_name == null) continue;
                string itemName = item.m_shared.m_name.ToLower();
                nowEquipped.Add(itemName);
                // The name is added to nowEquipped before this skip, so the seen set always
                // matches what is worn even on passes that only learn.
                if (!equipInit || equippedSeen.Contains(itemName)) continue;

                string type = item.m_shared.m_itemType.ToString();
                // The name checks for wisps and the strength belt come before the type checks, so
                // those items get their own lines whatever their type.
                if (itemName.Contains("demister") || itemName.Contains("wisp"))
                {
                    Say("eq_wisp", Pick(WispLines, playerName), 300f);
                }
                else if (itemName.Contains("beltstrength"))
                {
                    Say("eq_belt", Pick(BeltLines, playerName), 300f);
                }
                else if (type == "Trinket")
                {
                    Say("eq_trinket", Pick(TrinketLines, playerName), 300f);
                }
                else if (!grapple && !rod && (type.Contains("Weapon") || type.Contains("Bow") || itemName.Contains("skeleton") || itemName.Contains("deadraiser")))
                {
                    // Weapons put on, and items whose names match the dead raiser staff, are
                    // handed to WeaponRemarkFor instead of the tier lines used here; a rod or
                    // grapple in hand keeps its own line said above.
                    WeaponRemarkFor(item, playerName);
                }
                else if (item.m_shared.m_armor > 0.5f && (type == "Helmet" || type == "Chest" || type == "Legs" || type == "Shoulder"))
                {
                    string[] armorLines = null;
                    for (int j = 0; j < SpecialArmorLines.Length && armorLines == null; j++)
                    {
                        if (itemName.Contains(SpecialArmorLines[j][0]))
                        {
                            string[] special = SpecialArmorLines[j];
                            armorLines = new string[special.Length - 1];
                            for (int k = 1; k < special.Length; k++) armorLines[k - 1] = special[k];
                        }
                    }
                    if (armorLines == null)
                    {
                        float armor = item.m_shared.m_armor;
                        // For example, armour 10 is not under 9 but is under 12, so it gives tier
                        // 3. Armour of 22 or more gives tier 6.
                        int tier = armor < 3f ? 0 : armor < 6f ? 1 : armor < 9f ? 2 : armor < 12f ? 3 : armor < 16f ? 4 : armor < 22f ? 5 : 6;
                        armorLines = TierArmorLines[tier];
                    }
                    Say("eq_arm_" + type, Pick(armorLines, playerName), 120f);
                }
            }
        }
        // Replacing the set, rather than adding to it, drops items that were taken off. Putting
        // one back on later counts as new and is remarked on again.
        equippedSeen.Clear();
        foreach (string seen in nowEquipped) equippedSeen.Add(seen);
        equipInit = true;
    }

    /// <summary>
    /// Receives whichever humanoid blocked and ignores everyone but the local player. It also stays
    /// quiet when reactions are off, when Owned is false or while something is already being said.
    /// </summary>
    public void OnBlocked(Humanoid h)
    {
        Player player = Player.m_localPlayer;
        if (player == null || h != player || !reactTalk.Value || !Owned || Speaking()) return;
        string playerName = player.GetPlayerName();
        if (string.IsNullOrEmpty(playerName)) playerName = "friend";
        Say("block", Pick(BlockLines, Addr(playerName)), 30f);
    }

    // Works out what killed the player so the remark after respawn can name it.
    private void RecordDeath(Player lp)
    {
        // Everything here is in one try. If anything throws, pendingDeath, pendingKiller and
        // deathTime keep their earlier values.
        try
        {
            string cause = null;
            string killer = null;
            HitData hit = Traverse.Create(lp).Field("m_lastHit").GetValue<HitData>();
            if (hit != null)
            {
                Character attacker = hit.GetAttacker();
                string hitType = hit.m_hitType.ToString();
                // An attacker other than the player himself always wins over the hit type and is
                // the only case that sets a killer name. Self-inflicted or attacker-less hits fall
                // through to the hit-type mapping.
                if (attacker != null && attacker != lp)
                {
                    cause = attacker.m_boss ? "boss" : "creature";
                    killer = Pretty(attacker.m_name);
                }
                else if (hitType == "Freezing") cause = "cold";
                else if (hitType == "Smoke") cause = "smoke";
                else if (hitType == "Burning") cause = "fire";
                else if (hitType == "Fall") cause = "fall";
                else if (hitType == "Drowning") cause = "drown";
                else if (hitType == "Poisoned") cause = "poison";
                else if (hitType == "Water") cause = "hotwater";
                else if (hitType == "EdgeOfWorld") cause = "edge";
                else if (hitType == "Tree") cause = "tree";
            }

            // No clear hit, so look at what was ailing him.
            if (cause == null)
            {
                SEMan effectsMan = lp.GetSEMan();
                if (effectsMan != null)
                {
                    List<StatusEffect> effects = effectsMan.GetStatusEffects();
                    // A smoke effect stops the scan at once. A cold effect overrides any earlier
                    // burn or poison, and burn or poison only apply when nothing was found yet.
                    // For example, burning then frost gives "cold".
                    for (int i = 0; effects != null && i < effects.Count; i++)
                    {
                        string effect = (effects[i].name + " " + effects[i].m_name).ToLower();
                        if (effect.Contains("smoke"))
                        {
                            cause = "smoke";
                            break;
                        }
                        if (effect.Contains("freez") || effect.Contains("cold") || effect.Contains("frost")) cause = "cold";
                        else if (cause == null && effect.Contains("burn")) cause = "fire";
                        else if (cause == null && effect.Contains("poison")) cause = "poison";
                    }
                }
            }
            // When neither the hit nor the effects give a cause, "other" is stored. The remark
            // then uses the DeathTalk row keyed "other" if there is one, else the last row.
            pendingDeath = cause ?? "other";
            pendingKiller = killer;
            deathTime = Time.time;
        }
        catch
        {
        }
    }

    private void EnemyRemark(Character top, string nm)
    {
        // nextEnemyLine is only pushed forward when Say returns true, so a refused line does not
        // start the shared enemy cooldown.
        if (Time.time < nextEnemyLine || Speaking()) return;
        string prefab = top.gameObject.name.ToLower();
        // When the level is "Rude", 7 in 10 calls try the rude table first. If no rude row matches
        // the prefab, the loop ends and the plain table below is tried.
        if (rudeLevel.Value == "Rude" && random.Next(10) < 7)
        {
            for (int i = 0; i < EnemyTalkRude.Length; i++)
            {
                string[] entry = EnemyTalkRude[i];
                if (prefab.Contains(entry[0]))
                {
                    // Each row holds a prefab substring at index 0 and its lines after it. One of
                    // those lines is picked at random, and the first matching row ends the method
                    // whether or not Say returned true.
                    if (Say("enemy_" + entry[0], entry[1 + random.Next(entry.Length - 1)].Replace("{name}", nm), 150f)) nextEnemyLine = Time.time + 20f * CoolScale();
                    return;
                }
            }
        }
        for (int i = 0; i < EnemyTalk.Length; i++)
        {
            string[] entry = EnemyTalk[i];
            if (prefab.Contains(entry[0]))
            {
                if (Say("enemy_" + entry[0], entry[1 + random.Next(entry.Length - 1)].Replace("{name}", nm), 150f)) nextEnemyLine = Time.time + 20f * CoolScale();
                return;
            }
        }

        // Anything unknown but big or a boss still gets a warning.
        if (top.m_health >= 600f || top.m_boss)
        {
            string creature = Pretty(top.m_name);
            // If the rude Say returns false, the else branch tries the plain warning under the
            // same key.
            if (rudeLevel.Value == "Rude" && Say("enemy_big_" + prefab, "Holy shit, that's a big bastard of a " + creature + ". Keep your distance, " + nm + ".", 150f))
            {
                nextEnemyLine = Time.time + 20f * CoolScale();
            }
            else if (Say("enemy_big_" + prefab, "That's a " + creature + ", and it looks tough. I've heard those hit hard. Keep your distance and your shield up, " + nm + ".", 150f))
            {
                nextEnemyLine = Time.time + 20f * CoolScale();
            }
        }
    }

    /// <summary>
    /// Compares both the prefab name and the localised display name against the dummy words. Any
    /// exception counts as not a dummy.
    /// </summary>
    private static bool IsDummy(Character c)
    {
        try
        {
            string prefab = c.gameObject.name.ToLower();
            if (prefab.Contains("dummy") || prefab.Contains("twig") || prefab.Contains("training")) return true;
            string shown = LocalizeToken(c.m_name).ToLower();
            return shown.Contains("dummy") || shown.Contains("t.w.i.g") || shown.Contains("twig") || shown.Contains("training");
        }
        catch
        {
            return false;
        }
    }

    // Looks for alerted enemies within 15 m: remarks on the toughest one, on swarms, and when a fight starts.
    private void CombatCheck(Player lp)
    {
        // Runs only when battle talk is on and Owned is true.
        if (!battleTalk.Value || !Owned) return;
        bool alerted = false;
        int alertedCount = 0;
        Character toughest = null;
        List<Character> characters = Character.GetAllCharacters();
        if (characters != null)
        {
            Vector3 here = lp.transform.position;
            for (int i = 0; i < characters.Count; i++)
            {
                Character other = characters[i];
                if (other == null || other == lp || other.IsDead() || other.IsTamed()) continue;
                if (IsDummy(other))
                {
                    // Practice swings at a training dummy get their own remark.
                    if ((other.transform.position - here).sqrMagnitude < 64f && CallB(lp, "InAttack"))
                    {
                        string who = lp.GetPlayerName();
                        if (string.IsNullOrEmpty(who)) who = "friend";
                        if (!Speaking()) Say("dummy", Pick(DummyLines, Addr(who)), 300f);
                    }
                    continue;
                }
                Character.Faction faction = other.GetFaction();
                // Players and the AnimalsVeg faction are never counted. 225 is 15 squared, the 15
                // m radius.
                if (faction == Character.Faction.Players || faction == Character.Faction.AnimalsVeg) continue;
                if ((other.transform.position - here).sqrMagnitude > 225f) continue;
                BaseAI ai = other.GetComponent<BaseAI>();
                if (ai != null && ai.IsAlerted())
                {
                    alerted = true;
                    alertedCount++;
                    // Only creatures whose AI is alerted count. The toughest is the one with the
                    // highest m_health value, and the first one seen wins a tie.
                    if (toughest == null || other.m_health > toughest.m_health) toughest = other;
                }
            }
        }

        if (toughest != null)
        {
            string who = lp.GetPlayerName();
            if (string.IsNullOrEmpty(who)) who = "friend";
            // EnemyRemark is called on every check while an alerted enemy is near, and its own
            // nextEnemyLine and speaking checks stop repeats.
            EnemyRemark(toughest, Addr(who));
        }
        if (alertedCount >= 4)
        {
            string who = lp.GetPlayerName();
            if (string.IsNullOrEmpty(who)) who = "friend";
            // SwarmLines use an uppercase {NAME} placeholder, which is filled with the name in
            // capitals.
            string line = SwarmLines[random.Next(SwarmLines.Length)].Replace("{NAME}", Addr(who).ToUpper());
            Say("swarm", line, 40f);
        }
        if (alerted)
        {
            lastCombatSeen = Time.time;
            // inCombat makes the battle line fire once per fight, and only when nothing is being
            // said and nextBattleLine has passed.
            if (!inCombat)
            {
                inCombat = true;
                if (!Speaking() && Time.time >= nextBattleLine)
                {
                    nextBattleLine = Time.time + 60f * CoolScale();
                    string who = lp.GetPlayerName();
                    if (string.IsNullOrEmpty(who)) who = "friend";
                    AddSched(1, null, null, BattleLines[random.Next(BattleLines.Length)].Replace("{name}", Addr(who)), 0.2f);
                }
            }
        }
        else if (inCombat && Time.time - lastCombatSeen > 8f)
        {
            inCombat = false;
        }
    }

    // The real voice: wav files in a BelviniaVoice folder beside the plugin, decoded by hand to mono.
    // Anything longer than five seconds is skipped.
    private void LoadVoiceFiles()
    {
        // The flag is set before anything else, so the folder is read at most once even if reading
        // fails.
        voiceLoaded = true;
        try
        {
            string folder = Path.Combine(Path.GetDirectoryName(Info.Location), "BelviniaVoice");
            if (!Directory.Exists(folder)) return;
            string[] files = Directory.GetFiles(folder, "*.wav");
            for (int f = 0; f < files.Length; f++)
            {
                try
                {
                    byte[] data = File.ReadAllBytes(files[f]);
                    // Files shorter than 44 bytes, or not starting with the RIFF tag, are skipped.
                    if (data.Length < 44 || data[0] != 'R' || data[1] != 'I' || data[2] != 'F' || data[3] != 'F') continue;

                    // Chunks start at offset 12, after the RIFF tag, the size field and the form
                    // type. The defaults apply if no fmt chunk comes before the data chunk.
                    int pos = 12;
                    int channels = 1;
                    int rate = 22050;
                    int bits = 16;
                    int format = 1;
                    int dataStart = -1;
                    int dataLength = 0;
                    while (pos + 8 <= data.Length)
                    {
                        string chunk = new string(new char[] { (char)data[pos], (char)data[pos + 1], (char)data[pos + 2], (char)data[pos + 3] });
                        int size = BitConverter.ToInt32(data, pos + 4);
                        if (chunk == "fmt ")
                        {
                            // These offsets follow the standard wav fmt layout: format code at +8,
                            // channels at +10, sample rate at +12 and bits per sample at +22,
                            // counted from the chunk tag.
                            format = BitConverter.ToInt16(data, pos + 8);
                            channels = BitConverter.ToInt16(data, pos + 10);
                            rate = BitConverter.ToInt32(data, pos + 12);
                            bits = BitConverter.ToInt16(data, pos + 22);
                        }
                        else if (chunk == "data")
                        {
                            dataStart = pos + 8;
                            // The data length is clamped to what is left in the file, so a header
                            // that claims more bytes than were written does not read past the end.
                            dataLength = Mathf.Min(size, data.Length - dataStart);
                            break;
                        }
                        // Chunks of odd size are followed by one pad byte, hence the added size %
                        // 2.
                        pos += 8 + size + size % 2;
                    }
                    if (dataStart < 0 || channels < 1) continue;
                    int bytesPerSample = bits / 8;
                    if (bytesPerSample < 1) continue;
                    int frames = dataLength / bytesPerSample / channels;
                    // rate * 5 is five seconds of frames. At 22050 Hz that is 110250 frames, and
                    // anything longer is skipped.
                    if (frames < 1 || frames > rate * 5) continue;

                    float[] samples = new float[frames];
                    for (int i = 0; i < frames; i++)
                    {
                        float sum = 0f;
                        for (int ch = 0; ch < channels; ch++)
                        {
                            int at = dataStart + (i * channels + ch) * bytesPerSample;
                            float sample;
                            // 8-bit samples are unsigned around 128. 24-bit samples are packed
                            // into the top three bytes of an int and shifted right by 8 to keep
                            // the sign. Format 3 is IEEE float. Any other 32-bit data is read as
                            // signed integers.
                            if (bits == 8) sample = (data[at] - 128) / 128f;
                            else if (bits == 16) sample = BitConverter.ToInt16(data, at) / 32768f;
                            else if (bits == 24) sample = ((data[at] << 8 | data[at + 1] << 16 | data[at + 2] << 24) >> 8) / 8388608f;
                            else if (bits == 32 && format == 3) sample = BitConverter.ToSingle(data, at);
                            else sample = BitConverter.ToInt32(data, at) / 2147483648f;
                            sum += sample;
                        }
                        // Averaging the channels mixes any layout down to mono, which is why every
                        // clip is created with one channel.
                        samples[i] = sum / channels;
                    }

                    Type clipType = Type.GetType("UnityEngine.AudioClip, UnityEngine.AudioModule");
                    // Without the audio module type, this return ends the whole load, not just
                    // this file.
                    if (clipType == null) return;
                    MethodInfo create = clipType.GetMethod("Create", new Type[] { typeof(string), typeof(int), typeof(int), typeof(int), typeof(bool) });
                    // AudioClip.Create is called through reflection with the name, the frame
                    // count, one channel, the file's rate and no streaming, then SetData fills it
                    // from offset 0.
                    object clip = create.Invoke(null, new object[] { Path.GetFileName(files[f]), frames, 1, rate, false });
                    clipType.GetMethod("SetData", new Type[] { typeof(float[]), typeof(int) }).Invoke(clip, new object[] { samples, 0 });
                    voiceClips.Add(clip);
                }
                catch (Exception ex)
                {
                    // A bad file is logged and skipped, and the remaining files are still read.
                    Logger.LogWarning("Belvinia could not read " + files[f] + ": " + ex.Message);
                }
            }
            if (voiceClips.Count > 0) Logger.LogInfo("Belvinia voice: loaded " + voiceClips.Count + " wav file(s) from BelviniaVoice");
        }
        catch (Exception ex)
        {
            Logger.LogWarning("Belvinia voice folder failed: " + ex.Message);
        }
    }

    private void PlayBlip(float vol)
    {
        // audioFailed is never cleared in this code, so after one failure no blip is played again.
        if (audioFailed) return;
        if (!voiceLoaded) LoadVoiceFiles();
        try
        {
            // The clip and the audio source are built once on first use. Later calls only set the
            // pitch and play.
            if (blipSrc == null)
            {
                Type clipType = Type.GetType("UnityEngine.AudioClip, UnityEngine.AudioModule");
                Type sourceType = Type.GetType("UnityEngine.AudioSource, UnityEngine.AudioModule");
                if (clipType == null || sourceType == null)
                {
                    audioFailed = true;
                    Logger.LogWarning("Belvinia: audio module not found, voice blips are off");
                    return;
                }

                // A 60 ms chirp: a 520 Hz tone plus its octave, fading out.
                int rate = 22050;
                // 22050 × 0.06 gives 1323 samples.
                int length = (int)(rate * 0.06f);
                float[] samples = new float[length];
                for (int i = 0; i < length; i++)
                {
                    float t = (float)i / rate;
                    float fade = 1f - (float)i / length;
                    // Squaring the fade makes the volume drop quickly at the start and then tail
                    // off.
                    fade *= fade;
                    // The two constants are angular frequencies, the second twice the first, so
                    // the second sine is the octave. Peak amplitude after the 0.5 scale is at most
                    // 0.425.
                    float wave = Mathf.Sin(3267.264f * t) * 0.6f + Mathf.Sin(6534.528f * t) * 0.25f;
                    samples[i] = wave * fade * 0.5f;
                }
                MethodInfo create = clipType.GetMethod("Create", new Type[] { typeof(string), typeof(int), typeof(int), typeof(int), typeof(bool) });
                blipClip = create.Invoke(null, new object[] { "mimirblip", length, 1, rate, false });
                clipType.GetMethod("SetData", new Type[] { typeof(float[]), typeof(int) }).Invoke(blipClip, new object[] { samples, 0 });

                Component source = gameObject.AddComponent(sourceType);
                // A spatialBlend of 0 makes the source plain 2D, so the blip has the same loudness
                // wherever the player stands.
                sourceType.GetProperty("spatialBlend").SetValue(source, 0f, null);
                sourceType.GetProperty("playOnAwake").SetValue(source, false, null);
                blipPitch = sourceType.GetProperty("pitch");
                blipPlay = sourceType.GetMethod("PlayOneShot", new Type[] { clipType, typeof(float) });
                blipSrc = source;
            }

            // Real voice clips only waver a little in pitch, the synthesized blip a lot.
            blipPitch.SetValue(blipSrc, voiceClips.Count > 0 ? 0.92f + (float)random.NextDouble() * 0.16f : 0.8f + (float)random.NextDouble() * 0.7f, null);
            object clip = blipClip;
            if (voiceClips.Count > 0) clip = voiceClips[random.Next(voiceClips.Count)];
            // PlayOneShot lets blips overlap on the one source. The volume is clamped to the range
            // 0 to 1.
            blipPlay.Invoke(blipSrc, new object[] { clip, Mathf.Clamp01(vol) });
        }
        catch (Exception ex)
        {
            // Any exception while building or playing turns blips off from then on.
            audioFailed = true;
            Logger.LogWarning("Belvinia voice blips failed: " + ex.Message);
        }
    }

    // Text types out at 38 characters a second; a blip plays on letters at every third position.
    private void TickBlip(BlipState b, string text, float start, float vol)
    {
        if (text.Length == 0) return;
        // A different start time means a new line, so the count of shown characters starts over at
        // zero.
        if (b.start != start)
        {
            b.start = start;
            b.shown = 0;
        }
        float elapsed = Time.time - start;
        // Blips stop once the whole text would have typed out, which is text length divided by 38
        // seconds.
        if (elapsed < 0f || elapsed >= text.Length / 38f) return;
        int typed = Mathf.Min(text.Length, (int)(elapsed * 38f));
        if (typed > b.shown)
        {
            bool letter = false;
            // Only characters typed since the last tick are checked. For example, if 15 were shown
            // and 19 are typed now, positions 15 to 18 are checked, and only 15 and 18 can blip.
            for (int i = b.shown; i < typed; i++)
            {
                if (char.IsLetter(text[i]) && i % 3 == 0) letter = true;
            }
            b.shown = typed;
            // At most one blip plays per tick however many letters were typed, and the volume is
            // scaled by the sound volume setting.
            if (letter) PlayBlip(vol * soundVol.Value);
        }
    }

    private void UpdateBlips()
    {
        // Nothing plays when sound is off or its volume is about zero.
        if (!soundOn.Value || soundVol.Value <= 0.001f) return;
        // The player's own head plays at full volume, while other heads and remote players play at
        // half.
        if (Speaking()) TickBlip(hintBlip, hintText, hintStart, 1f);
        for (int i = 0; i < heads.Count; i++)
        {
            if (heads[i].t != null && heads[i].Speaking()) TickBlip(heads[i].blip, heads[i].text, heads[i].start, 0.5f);
        }
        foreach (KeyValuePair<string, RemoteRec> remote in remotes)
        {
            // A remote line keeps blipping only while it has text and its duration has not run
            // out.
            if (remote.Value.text.Length > 0 && Time.time - remote.Value.start < remote.Value.dur) TickBlip(remote.Value.blip, remote.Value.text, remote.Value.start, 0.5f);
        }
    }
}
