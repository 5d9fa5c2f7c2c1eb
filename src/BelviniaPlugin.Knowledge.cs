/*
 * Answers player questions from the game's own data, and produces occasional remarks about what
 * the player is doing. BuildKnowledge fills the shared lists kItems, kCreatures, kPieces and kConv
 * once the game's databases are loaded. BestMatch, Lookup, KillAnswer, TameAnswer and
 * ConversionAnswer then search those lists for names that appear in the question. Every name is
 * lowercased and passed through LocalizeToken, so a question matches only if it is already
 * lowercase. ActivityComment scans the scene at most every eight seconds and caches the result
 * between calls. Lookup failures are logged once through the shared lookupWarned flag.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public partial class BelviniaPlugin : BaseUnityPlugin
{
    /// <summary>
    /// Each BiomeInfo entry holds pipe-separated keys in slot 0 and replies after it. A key
    /// starting with "!" counts only for informational questions, and a trailing "$" makes it a
    /// whole word. The first key that matches, in table order, picks a random reply from slots 1 to
    /// Length-1, with {name} replaced by nm.
    /// </summary>
    string BiomeAnswer(string q, string nm)
    {
        if (Has(q, "weather", "rain", "snow", "storm", "wind", "recipe", "craft", "ingredient")) return null; // those are for real lookups
        // Has matches plain substrings, so "about" also fires inside longer words that contain it.
        bool info = Has(q, "who", "lore", "story", "tell me", "about", "what is", "what's", "whats", "what are", "why", "where", "know", "explain", "describe", "history");
        for (int b = 0; b < BiomeInfo.Length; b++)
        {
            var set = BiomeInfo[b];
            string[] keys = set[0].Split('|');
            for (int k = 0; k < keys.Length; k++)
            {
                string key = keys[k];
                // A "!" key is skipped unless the question reads as a request for information, for
                // example "what is the swamp" rather than "swamp wood".
                if (key.StartsWith("!")) { if (!info) continue; key = key.Substring(1); }
                // A key ending in "$" gets a closing word boundary. Without one, "mount" would
                // also match "mountains".
                bool whole = key.EndsWith("$"); if (whole) key = key.Substring(0, key.Length - 1);
                // A key left empty after stripping is skipped, because the pattern "\b" alone
                // would match almost any question.
                if (key.Length == 0) continue;
                // Escape keeps punctuation in a key literal. The pattern always needs a word
                // start, so a key never matches in the middle of a word.
                string pat = "\\b" + System.Text.RegularExpressions.Regex.Escape(key) + (whole ? "\\b" : "");
                if (System.Text.RegularExpressions.Regex.IsMatch(q, pat))
                    return set[1 + random.Next(set.Length - 1)].Replace("{name}", nm);
            }
        }
        return null;
    }

    /// <summary>
    /// This is a case-sensitive substring test that returns true on the first word found. It does
    /// not respect word boundaries, so "rain" also hits "train".
    /// </summary>
    bool Has(string q, params string[] words)
    {
        for (int i = 0; i < words.Length; i++) if (q.IndexOf(words[i]) >= 0) return true;
        return false;
    }

    /// <summary>
    /// Checks run in priority order: cooking station, nearby smelter, any other crafting station,
    /// then farming. The result is true only when a Say call returns true. Each kind of comment
    /// passes its own key to Say.
    /// </summary>
    bool ActivityComment(Player p)
    {
        try
        {
            // FindObjectsOfType walks the whole scene, so it is throttled to once every eight
            // seconds. The two flags carry the last result between scans.
            if (Time.time >= nextActivityScan)
            {
                nextActivityScan = Time.time + 8f;
                // Both flags are cleared before rescanning, so leaving an area drops them at the
                // next scan.
                nearSmelter = false;
                nearCrop = false;
                Vector3 here = p.transform.position;
                Smelter[] sm = UnityEngine.Object.FindObjectsOfType<Smelter>();
                for (int i = 0; i < sm.Length; i++)
                    if (sm[i] != null && (sm[i].transform.position - here).sqrMagnitude < 16f) { nearSmelter = true; break; }
                Plant[] plants = UnityEngine.Object.FindObjectsOfType<Plant>();
                int near = 0;
                for (int i = 0; i < plants.Length; i++)
                    if (plants[i] != null && (plants[i].transform.position - here).sqrMagnitude < 36f) near++;
                // Plants are counted within 6 units (36 squared). At least two are needed, so a
                // single plant nearby is not treated as farming.
                nearCrop = near >= 2;
            }

            // When the player is at no station this stays empty, so the Contains tests fail and
            // the Length test sends control on to the farming check.
            string station = "";
            var cs = p.GetCurrentCraftingStation();
            if (cs != null && cs.m_name != null) station = cs.m_name.ToLower();
            if (station.Contains("cauldron") || station.Contains("cooking")) return Say("act_cook", CookLines[random.Next(CookLines.Length)], 420);
            if (nearSmelter) return Say("act_smelt", SmeltLines[random.Next(SmeltLines.Length)], 420);
            // Any station that is not a cooking one counts as crafting.
            if (station.Length > 0)
            {
                // a craft: once in a while, offer his skill records instead, as someone who tracks these things
                if (random.Next(3) == 0)
                {
                    string summary = SkillSummary(p);
                    if (summary != null && Say("act_skill", summary, 900)) return true;
                }
                return Say("act_craft", CraftLines[random.Next(CraftLines.Length)], 420);
            }
            bool farming = false;
            // GetRightItem is called by name through Harmony's Traverse, which gives the item in
            // the right hand or null.
            var right = Traverse.Create(p).Method("GetRightItem").GetValue<ItemDrop.ItemData>();
            if (right != null && right.m_shared != null && right.m_shared.m_name != null)
            {
                string rn = right.m_shared.m_name.ToLower();
                farming = rn.Contains("cultivator") || rn.Contains("hoe");
            }
            if (nearCrop || farming) return Say("act_farm", FarmLines[random.Next(FarmLines.Length)], 420);
        }
        catch (Exception ex)
        {
            // Only the first failure is logged. activityWarned stays set, so later failures stay
            // silent.
            if (!activityWarned) { activityWarned = true; Logger.LogWarning("Belvinia activity comments failed: " + ex.Message); }
        }
        return false;
    }

    // Reads the player's own skills and says how they're coming on.
    string SkillSummary(Player p)
    {
        // The highest m_level wins, and a tie keeps the earlier skill. Any exception returns null
        // so the caller falls back to a craft line.
        try
        {
            List<Skills.Skill> skills = p.GetSkills().GetSkillList();
            if (skills == null || skills.Count == 0) return null;
            Skills.Skill best = null;
            for (int i = 0; i < skills.Count; i++) if (best == null || skills[i].m_level > best.m_level) best = skills[i];
            // A best level under 1 means nothing has really been trained yet, so a stock line
            // replaces the summary.
            if (best == null || best.m_level < 1f) return "You have no skill worth bragging about yet. Everyone starts somewhere. Usually below it.";
            // The skill enum name is lowercased and prefixed with "$skill_" to form the
            // localization token.
            string name = LocalizeToken("$skill_" + best.m_info.m_skill.ToString().ToLower());
            // The level is floored, so 49.9 reads as 49 and misses the 50 needed for the "almost
            // impressed" line.
            int lvl = Mathf.FloorToInt(best.m_level);
            return "Your best skill is " + name + " at level " + lvl + ". " + (lvl >= 50 ? "I am almost impressed." : "Keep at it. You'll get there, or you'll die trying.");
        }
        catch { return null; }
    }

    // Idol recipes are excluded from lookups.
    bool IsIdolRecipe(Recipe r)
    {
        // A recipe counts as an idol recipe when its station's localized name contains
        // "potential", or when any resource's name contains "idol". An exception is treated as
        // false.
        try
        {
            if (r.m_craftingStation != null && LocalizeToken(r.m_craftingStation.m_name).ToLower().Contains("potential")) return true;
            for (int i = 0; i < r.m_resources.Length; i++)
                if (r.m_resources[i] != null && r.m_resources[i].m_resItem != null && LocalizeToken(r.m_resources[i].m_resItem.m_itemData.m_shared.m_name).ToLower().Contains("idol")) return true;
        }
        catch { }
        return false;
    }

    /// <summary>
    /// The return value is only tested for null. With weak=true, a Weak or VeryWeak modifier is
    /// non-null. With weak=false, Resistant, VeryResistant or Immune is non-null. Every other
    /// modifier gives null.
    /// </summary>
    static string ModName(HitData.DamageModifier m, bool weak)
    {
        if (weak) { switch (m) { case HitData.DamageModifier.Weak: case HitData.DamageModifier.VeryWeak: return "x"; } }
        else { switch (m) { case HitData.DamageModifier.Resistant: case HitData.DamageModifier.VeryResistant: case HitData.DamageModifier.Immune: return "x"; } }
        return null;
    }

    // Tells them what a creature is weak and resistant to, how tough it is, where it lives.
    string KillAnswer(string q)
    {
        // The creature is picked by longest name match. Its damage modifiers are then split into
        // weak and resisted lists, followed by health and a closing tip.
        try
        {
            BuildKnowledge();
            string nm;
            GameObject go = BestMatch(kCreatures, q, out nm);
            if (go == null) return null;
            // Every entry in kCreatures was built from a prefab with a Character component, so ch
            // is present.
            Character ch = go.GetComponent<Character>();
            var mods = ch.m_damageModifiers;
            // names and values are parallel arrays and must stay in the same order. For example,
            // blunt set to Weak and fire set to Resistant give "It is weak to blunt. It resists
            // fire."
            string[] names = { "blunt", "slash", "pierce", "chopping", "pickaxe", "fire", "frost", "lightning", "poison", "spirit" };
            HitData.DamageModifier[] values = { mods.m_blunt, mods.m_slash, mods.m_pierce, mods.m_chop, mods.m_pickaxe, mods.m_fire, mods.m_frost, mods.m_lightning, mods.m_poison, mods.m_spirit };
            string weak = "";
            string resist = "";
            for (int i = 0; i < values.Length; i++)
            {
                if (ModName(values[i], true) != null) weak += (weak.Length > 0 ? ", " : "") + names[i];
                if (ModName(values[i], false) != null) resist += (resist.Length > 0 ? ", " : "") + names[i];
            }
            string ans = Pretty(ch.m_name) + " has " + Mathf.RoundToInt(ch.m_health) + " health. ";
            if (weak.Length > 0) ans += "It is weak to " + weak + ". ";
            if (resist.Length > 0) ans += "It resists " + resist + ". ";
            if (weak.Length == 0 && resist.Length == 0) ans += "It has no particular weakness, so bring your best weapon. ";
            if (ch.m_boss) ans += "Summon it at its altar, and bring food, mead and a shield. "; else ans += "Block just before its blow lands to parry and open it up. ";
            // Every sentence ends in a space, so Trim drops the last one.
            return ans.Trim();
        }
        catch (Exception ex) { if (!lookupWarned) { lookupWarned = true; Logger.LogWarning("Belvinia kill lookup failed: " + ex.Message); } }
        return null;
    }

    // Taming: what they eat and eventually answer to.
    string TameAnswer(string q)
    {
        // A creature without a Tameable component gets the refusal line. Otherwise the foods
        // listed in its MonsterAI are joined with commas.
        try
        {
            BuildKnowledge();
            string nm;
            GameObject go = BestMatch(kCreatures, q, out nm);
            if (go == null) return null;
            Character ch = go.GetComponent<Character>();
            Tameable tame = go.GetComponent<Tameable>();
            if (tame == null) return Pretty(ch.m_name) + " cannot be tamed. Some things are better left wild, or dead.";
            string food = "";
            MonsterAI ai = go.GetComponent<MonsterAI>();
            if (ai != null && ai.m_consumeItems != null)
                for (int i = 0; i < ai.m_consumeItems.Count; i++)
                {
                    string it = ItemNameOf(ai.m_consumeItems[i]);
                    if (it != null) food += (food.Length > 0 ? ", " : "") + it;
                }
            string ans = "To tame " + Pretty(ch.m_name) + ", stay calm near it, keep it penned in, and feed it";
            ans += food.Length > 0 ? " " + food : " its favourite food";
            ans += ". ";
            // Taming time is in seconds and is shown in minutes, never below one. For example,
            // 1800 gives 30, and 20 rounds to 0 and shows as 1. A value of 0 or less skips the
            // sentence.
            if (tame.m_tamingTime > 0f) ans += "It takes about " + Mathf.Max(1, Mathf.RoundToInt(tame.m_tamingTime / 60f)) + " minutes of being fed and left in peace. ";
            ans += "Once tame, keep feeding it, or it wanders off. If you have found the Bog Witch in the Swamp, her Pungent Pebbles let you brew the Brew of Animal Whispers, which speeds taming up. Ask me how to make it.";
            return ans;
        }
        catch (Exception ex) { if (!lookupWarned) { lookupWarned = true; Logger.LogWarning("Belvinia tame lookup failed: " + ex.Message); } }
        return null;
    }

    // ---- Conversion knowledge: what a fermenter or cooking station turns things into
    class Conv { public string from, to, station; public int kind; } // kind 0 fermenter, 1 food cooking, 2 smelting

    /// <summary>
    /// Picks the conversion whose output name is the longest one found in the question. Names
    /// shorter than three characters are ignored, and on equal length the earlier entry stays.
    /// </summary>
    string ConversionAnswer(string q)
    {
        try
        {
            BuildKnowledge();
            // kConv stays null until BuildKnowledge has seen the scene's prefabs.
            if (kConv == null) return null;
            Conv best = null;
            for (int i = 0; i < kConv.Count; i++)
            {
                string n = kConv[i].to.ToLower();
                if (n.Length < 3 || (best != null && n.Length <= best.to.Length)) continue;
                if (q.IndexOf(n) >= 0) best = kConv[i];
            }
            if (best == null) return null;
            if (best.kind == 0)
            {
                // A fermenter's input must be made first, so its recipe is looked up by the
                // input's name and appended when one is found.
                string r = RecipeAnswer(best.from.ToLower());
                string ans2 = best.to + ": first make " + best.from + ", then ferment it in a " + best.station + ".";
                return r != null ? ans2 + " " + r : ans2;
            }
            if (best.kind == 1) return "Cook " + best.from + " on a " + best.station + " to get " + best.to + ". Turn it before it burns.";
            return "Put " + best.from + " into a " + best.station + " to get " + best.to + ", and keep its fuel topped up.";
        }
        catch (Exception ex) { if (!lookupWarned) { lookupWarned = true; Logger.LogWarning("Belvinia conversion lookup failed: " + ex.Message); } }
        return null;
    }

    // If the question mentions a valid recipe (refinery, mead bench, charcoal kiln, etc), answer how to make it.
    string RecipeAnswer(string q)
    {
        // Searches enabled recipes for the longest localized item name found in the question. On
        // an equal length, an earlier idol recipe is replaced by a non-idol one, and in every
        // other tie the earlier recipe stays.
        try
        {
            if (ObjectDB.instance == null || ObjectDB.instance.m_recipes == null) return null;
            Recipe best = null;
            string bestName = "";
            foreach (Recipe r in ObjectDB.instance.m_recipes)
            {
                if (r == null || r.m_item == null || !r.m_enabled) continue;
                string name = LocalizeToken(r.m_item.m_itemData.m_shared.m_name).ToLower();
                if (name.Length < 3 || name.Length < bestName.Length) continue;
                // For example, if two recipes share a name and the first one found uses an idol,
                // the second replaces it. If neither uses an idol, the first is kept.
                if (name.Length == bestName.Length && !(best != null && IsIdolRecipe(best) && !IsIdolRecipe(r))) continue;
                if (q.IndexOf(name) >= 0) { best = r; bestName = name; }
            }
            if (best == null) return null;
            string mats = "";
            for (int i = 0; i < best.m_resources.Length; i++)
            {
                Piece.Requirement req = best.m_resources[i];
                if (req == null || req.m_resItem == null) continue;
                // Idol resources are dropped from the material list.
                if (LocalizeToken(req.m_resItem.m_itemData.m_shared.m_name).ToLower().Contains("idol")) continue; // idols are left out of lookups
                if (mats.Length > 0) mats += ", ";
                mats += req.m_amount + " " + LocalizeToken(req.m_resItem.m_itemData.m_shared.m_name);
            }
            string where = "";
            if (best.m_craftingStation != null)
            {
                where = " at a " + LocalizeToken(best.m_craftingStation.m_name);
                // The station level is mentioned only above 1. A recipe might read "To make X you
                // need 2 A, 1 B at a C (level 2)."
                if (best.m_minStationLevel > 1) where += " (level " + best.m_minStationLevel + ")";
            }
            return "To make " + LocalizeToken(best.m_item.m_itemData.m_shared.m_name) + " you need " + mats + where + ". You're welcome.";
        }
        catch { return null; }
    }

    /// <summary>
    /// Returns the localized item name, or null when any link in the chain is missing, so callers
    /// can skip that entry.
    /// </summary>
    static string ItemNameOf(ItemDrop d)
    {
        if (d == null || d.m_itemData == null || d.m_itemData.m_shared == null) return null;
        return LocalizeToken(d.m_itemData.m_shared.m_name);
    }

    // Builds item, creature and building facts once, from the game's own database.
    void BuildKnowledge()
    {
        // Each list is built once, when its source has entries. Until then it stays null and the
        // next call tries again. Names shorter than three characters, or still starting with '$'
        // because no translation was found, are left out.
        if (kItems == null && ObjectDB.instance != null && ObjectDB.instance.m_items != null && ObjectDB.instance.m_items.Count > 0)
        {
            kItems = new List<KeyValuePair<string, GameObject>>();
            for (int i = 0; i < ObjectDB.instance.m_items.Count; i++)
            {
                GameObject go = ObjectDB.instance.m_items[i];
                if (go == null) continue;
                ItemDrop id = go.GetComponent<ItemDrop>();
                if (id == null || id.m_itemData == null || id.m_itemData.m_shared == null) continue;
                string nm = LocalizeToken(id.m_itemData.m_shared.m_name).ToLower();
                if (nm.Length < 3 || nm[0] == '$') continue;
                kItems.Add(new KeyValuePair<string, GameObject>(nm, go));
            }
        }
        // Creatures, pieces and conversions are all gathered in one pass over the scene prefabs,
        // gated only by kCreatures being null. One prefab can feed several lists.
        if (kCreatures == null && ZNetScene.instance != null && ZNetScene.instance.m_prefabs != null && ZNetScene.instance.m_prefabs.Count > 0)
        {
            kCreatures = new List<KeyValuePair<string, GameObject>>();
            kPieces = new List<KeyValuePair<string, GameObject>>();
            for (int i = 0; i < ZNetScene.instance.m_prefabs.Count; i++)
            {
                GameObject go = ZNetScene.instance.m_prefabs[i];
                if (go == null) continue;
                Character ch = go.GetComponent<Character>();
                // The player prefab is excluded, so questions never match the player character.
                if (ch != null && !(ch is Player) && ch.m_name != null)
                {
                    string nm = LocalizeToken(ch.m_name).ToLower();
                    if (nm.Length >= 3 && nm[0] != '$') kCreatures.Add(new KeyValuePair<string, GameObject>(nm, go));
                }
                // kConv is created on the first prefab, so it stays null only when no prefab was
                // scanned.
                if (kConv == null) kConv = new List<Conv>();
                Fermenter fer = go.GetComponent<Fermenter>();
                if (fer != null && fer.m_conversion != null)
                    for (int i2 = 0; i2 < fer.m_conversion.Count; i2++)
                    {
                        string fr = ItemNameOf(fer.m_conversion[i2].m_from), to = ItemNameOf(fer.m_conversion[i2].m_to);
                        if (fr != null && to != null) kConv.Add(new Conv { from = fr, to = to, station = LocalizeToken(fer.m_name), kind = 0 });
                    }
                CookingStation cook = go.GetComponent<CookingStation>();
                if (cook != null && cook.m_conversion != null)
                    for (int i2 = 0; i2 < cook.m_conversion.Count; i2++)
                    {
                        string fr = ItemNameOf(cook.m_conversion[i2].m_from), to = ItemNameOf(cook.m_conversion[i2].m_to);
                        if (fr != null && to != null) kConv.Add(new Conv { from = fr, to = to, station = LocalizeToken(cook.m_name), kind = 1 });
                    }
                Smelter smelt = go.GetComponent<Smelter>();
                if (smelt != null && smelt.m_conversion != null)
                    for (int i2 = 0; i2 < smelt.m_conversion.Count; i2++)
                    {
                        string fr = ItemNameOf(smelt.m_conversion[i2].m_from), to = ItemNameOf(smelt.m_conversion[i2].m_to);
                        if (fr != null && to != null) kConv.Add(new Conv { from = fr, to = to, station = LocalizeToken(smelt.m_name), kind = 2 });
                    }
                Piece pc = go.GetComponent<Piece>();
                // Only pieces with build requirements are kept, since PieceFacts lists them as
                // materials.
                if (pc != null && pc.m_name != null && pc.m_resources != null && pc.m_resources.Length > 0)
                {
                    string nm = LocalizeToken(pc.m_name).ToLower();
                    if (nm.Length >= 3 && nm[0] != '$') kPieces.Add(new KeyValuePair<string, GameObject>(nm, go));
                }
            }
        }
    }

    // Finds which entry's name appears in the question, preferring the longest match.
    static GameObject BestMatch(List<KeyValuePair<string, GameObject>> list, string q, out string name)
    {
        // Returns the entry whose key is the longest one contained in q, or null with an empty
        // name. If both "troll" and "troll hide" are keys, the question "troll hide armor" picks
        // "troll hide". On an equal length, the earlier entry wins.
        name = "";
        GameObject best = null;
        if (list == null) return null;
        for (int i = 0; i < list.Count; i++)
        {
            string n = list[i].Key;
            if (n.Length <= name.Length) continue;
            if (q.IndexOf(n) >= 0) { best = list[i].Value; name = n; }
        }
        return best;
    }

    // Localization.Localize done by hand, through reflection, to turn a $ token
    // into its in-game text.
    static string LocalizeToken(string token)
    {
        // Localization is found by type name across loaded assemblies on first use. The type, the
        // Localize(string) method and the instance are cached in static fields for later calls.
        if (string.IsNullOrEmpty(token)) return "";
        try
        {
            if (locMethod == null)
            {
                if (locType == null)
                    foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                    { locType = asm.GetType("Localization"); if (locType != null) break; }
                if (locType == null) return token;
                locMethod = locType.GetMethod("Localize", new Type[] { typeof(string) });
            }
            if (locInstance == null)
            {
                // The instance is read from a static m_instance field first, with a public static
                // instance property as the fallback.
                FieldInfo f = locType.GetField("m_instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) locInstance = f.GetValue(null);
                if (locInstance == null)
                {
                    PropertyInfo pr = locType.GetProperty("instance", BindingFlags.Static | BindingFlags.Public);
                    if (pr != null) locInstance = pr.GetValue(null, null);
                }
            }
            // If any part is missing, or the call throws, the token is returned unchanged.
            if (locInstance == null || locMethod == null) return token;
            return (string)locMethod.Invoke(locInstance, new object[] { token });
        }
        catch { return token; }
    }

    string Pretty(string s)
    {
        // Newlines become spaces and double spaces are collapsed in a single pass, so a run of
        // four spaces becomes two.
        return LocalizeToken(s).Replace("\n", " ").Replace("  ", " ").Trim();
    }

    string ItemFacts(GameObject go)
    {
        ItemDrop it = go.GetComponent<ItemDrop>();
        var sh = it.m_itemData.m_shared;
        string ans = Pretty(sh.m_name) + ". ";
        if (!string.IsNullOrEmpty(sh.m_description)) ans += Pretty(sh.m_description) + " ";
        // Food burn time is in seconds and is shown in minutes. For example, 1800 shows as 30
        // minutes.
        if (sh.m_food > 0f)
            ans += "Food: " + Mathf.RoundToInt(sh.m_food) + " health, " + Mathf.RoundToInt(sh.m_foodStamina) + " stamina, lasts " + Mathf.RoundToInt(sh.m_foodBurnTime / 60f) + " minutes. ";
        float dmg = sh.m_damages.GetTotalDamage();
        // The 0.5 thresholds keep values that would round to 0 out of the text.
        if (dmg > 0.5f) ans += "Damage " + Mathf.RoundToInt(dmg) + ". ";
        if (sh.m_armor > 0.5f) ans += "Armor " + Mathf.RoundToInt(sh.m_armor) + ". ";
        // The "0.#" format keeps at most one decimal, so 12.0 shows as "12".
        if (sh.m_weight > 0f) ans += "Weighs " + sh.m_weight.ToString("0.#") + ". ";
        return ans.Trim();
    }

    string CreatureFacts(GameObject go)
    {
        // Health and boss status come first, then taming, then a drop list that keeps the table's
        // order and skips drops with no ItemDrop.
        Character ch = go.GetComponent<Character>();
        string ans = Pretty(ch.m_name) + ": " + Mathf.RoundToInt(ch.m_health) + " health. ";
        if (ch.m_boss) ans += "A boss, so mind yourself. ";
        if (go.GetComponent<Tameable>() != null) ans += "It can be tamed. ";
        CharacterDrop cd = go.GetComponent<CharacterDrop>();
        if (cd != null && cd.m_drops != null && cd.m_drops.Count > 0)
        {
            string drops = "";
            for (int i = 0; i < cd.m_drops.Count; i++)
            {
                if (cd.m_drops[i].m_prefab == null) continue;
                ItemDrop id = cd.m_drops[i].m_prefab.GetComponent<ItemDrop>();
                if (id == null) continue;
                if (drops.Length > 0) drops += ", ";
                drops += Pretty(id.m_itemData.m_shared.m_name);
            }
            if (drops.Length > 0) ans += "Drops: " + drops + ". ";
        }
        return ans.Trim();
    }

    string PieceFacts(GameObject go, bool howTo)
    {
        Piece pc = go.GetComponent<Piece>();
        string mats = "";
        // Every requirement with an item is listed as amount and name, in the piece's own order.
        for (int i = 0; i < pc.m_resources.Length; i++)
        {
            Piece.Requirement req = pc.m_resources[i];
            if (req == null || req.m_resItem == null) continue;
            if (mats.Length > 0) mats += ", ";
            mats += req.m_amount + " " + Pretty(req.m_resItem.m_itemData.m_shared.m_name);
        }
        string ans = "To build " + Pretty(pc.m_name) + " you need " + mats;
        if (pc.m_craftingStation != null) ans += ", standing near a " + Pretty(pc.m_craftingStation.m_name);
        ans += ". ";
        if (!string.IsNullOrEmpty(pc.m_description)) ans += Pretty(pc.m_description);
        return ans.Trim();
    }

    // Looks the question up in the game's own knowledge. Returns null if it names nothing we know.
    string Lookup(string q, bool buildFirst)
    {
        try
        {
            // Items, creatures and pieces are each matched separately. The longest match decides
            // which kind of answer is given.
            BuildKnowledge();

            string itemName, creatureName, pieceName;
            GameObject item = BestMatch(kItems, q, out itemName);
            GameObject creature = BestMatch(kCreatures, q, out creatureName);
            GameObject piece = BestMatch(kPieces, q, out pieceName);

            // a how-to-build question, or one naming only a building, gets the building
            if (buildFirst && piece != null && pieceName.Length >= itemName.Length)
                return PieceFacts(piece, true);

            // These are the matched lengths, with 0 where nothing matched.
            int iLen = itemName.Length;
            int iCre = creatureName.Length;
            int iPie = pieceName.Length;
            if (item == null && creature == null && piece == null) return null;
            // A creature wins ties against both other kinds, and a piece wins ties against an
            // item. For example, a 4-character creature match loses to an 8-character item match.
            if (iCre >= iLen && iCre >= iPie && creature != null) return CreatureFacts(creature);
            if (iPie >= iLen && piece != null) return PieceFacts(piece, false);
            if (item != null) return ItemFacts(item);
        }
        catch (Exception ex)
        {
            if (!lookupWarned) { lookupWarned = true; Logger.LogWarning("Belvinia lookup failed: " + ex.Message); }
        }
        return null;
    }

    string NorthAnswer(string q)
    {
        // The first branch that matches wins, so a question naming both the tunnels and the Deep
        // North gets the tunnels reply.
        if (Has(q, "winding")) return "The Winding Tunnels are the first dungeon of the Deep North. I've heard they lie beneath the great halls of the abandoned villages, and they hold frostcore, moulds and luminous larvae. Elaking and Eyeless Ones live there. Clear them before you try the rest.";
        if (Has(q, "morkhalla", "mörkhalla", "intricate", "jotun", "kall", "fimbul", "malicious")) return "Mörkhalla is a dark stone fortress with tall towers. I've heard its locked gate needs an Intricate Key, made from a mould you find in the Winding Tunnels, and it is used up when you open it. Hexen and Krigen guard it. At the end, a Jotun invasion begins. You need three of them to get three Malicious Blood, which the last boss, Kall Fimbulbringer, wants.";
        if (Has(q, "deep north")) return "The Deep North is the last land, cold beyond cold. I've heard it has two dungeons: the Winding Tunnels, which you want to do first, and Mörkhalla, a stone fortress that needs an Intricate Key. Ask me about either.";
        return null;
    }

    string AshAnswer(string q)
    {
        // Branch order decides the reply. For example, a question mentioning both lava and Fader
        // gets the lava line.
        if (Has(q, "boiling", "drakkar", "hot water", "bonemaw")) return "The sea around the Ashlands is boiling. Only the Drakkar survives it, because the raft, karve and longship burn up before shore. Watch for Bonemaw serpents, and kill them from range.";
        if (Has(q, "fort", "charred", "siege")) return "I've heard the Charred Fortresses can be claimed for their siege machines. Fire and ash everywhere, so bring fire resistance and your best bow.";
        if (Has(q, "putrid", "morgen", "cave")) return "Putrid Holes are the Ashlands' underground dungeons. I've heard they're packed with enemies, Morgen among them, and they hold Molten Cores. Bring your best weapon and fire resistance.";
        if (Has(q, "lava", "blob")) return "Lava blobs explode when they die, so don't finish them off at arm's length.";
        if (Has(q, "fader")) return "Fader is the Ashlands boss. He lives in a coliseum, and I've heard he is one of the hardest fights in all the nine realms. Go prepared.";
        if (Has(q, "ashlands", "ash lands")) return "The Ashlands lie to the south, across boiling water. I've heard they hold the Charred Fortresses, the Putrid Holes, lava, and the boss Fader. Ask me about any of them.";
        return null;
    }

    /// <summary>
    /// Returns a random element, with an index from 0 to Length-1.
    /// </summary>
    string One(params string[] opts) { return opts[random.Next(opts.Length)]; }
}
