/*
 * Builds and describes a talking head item. BuildItemPrefab clones an existing item into a hidden
 * template that shows only the head mesh, while the chat and pickup handlers choose a line and
 * queue it through AddSched with a delay. Where-questions go through WhereAnswer, which lazily
 * builds tables from the scene's prefabs (BuildSources) mapping each item prefab name to the
 * creatures, pickables, resource nodes, hives and traders that yield it. SourcesOf and WhereLine
 * turn those tables, the converter list kConv and the recipe database into sentences, ranking
 * sources by the land the asking player stands in. The field curLand carries that land between
 * calls, so WhereAnswer must set it before TopList, BestSource or LandPhrase run.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

public partial class BelviniaPlugin : BaseUnityPlugin
{
    /// <summary>
    /// Returns true when the template exists, whether built now or on an earlier call. Returns
    /// false when 3D assets, the source item or its ItemDrop are missing, or when anything throws.
    /// itemPrefab is assigned only as the last step, so every failed call leaves it null, destroys
    /// its holder and the clone in it, and the next call tries again.
    /// </summary>
    public bool BuildItemPrefab(GameObject source)
    {
        try
        {
            if (itemPrefab != null) return true;
            // Needs use3D on and the head mesh and lit material loaded; otherwise no template is
            // built and callers get false.
            if (!use3D || meshes[0] == null || litMat == null || source == null) return false;

            itemHolder = new GameObject("BelviniaItemHolder");
            itemHolder.SetActive(false); // never activate this template
            // Survives scene loads, so the template and anything parented under it last for the
            // whole session.
            UnityEngine.Object.DontDestroyOnLoad(itemHolder);

            // Cloned as a child of the inactive holder, so the copy is inactive in the hierarchy
            // and its scripts do not start in the world while it serves as a template.
            var go = UnityEngine.Object.Instantiate(source, itemHolder.transform);
            // The clone takes ItemPrefabName instead of the source's name with the usual (Clone)
            // suffix.
            go.name = ItemPrefabName;

            // Hide the source item's visuals.
            foreach (var lod in go.GetComponentsInChildren<LODGroup>(true))
            { lod.enabled = false; UnityEngine.Object.Destroy(lod); }
            // LOD groups were removed first because they switch renderers on and off by distance
            // and would re-enable these. The renderers themselves are only disabled, inactive
            // children included, so the source components stay but draw nothing.
            foreach (var r in go.GetComponentsInChildren<Renderer>(true)) r.enabled = false;

            // Attachment point for the held head: reuse "attach" if present, else add one.
            var attach = go.transform.Find("attach");
            // Falls back to a fresh child when the source has no "attach" transform. Either way
            // its local transform is reset below, so the head offset is measured from the item
            // root.
            if (attach == null)
            {
                var at = new GameObject("attach"); at.transform.SetParent(go.transform, false);
                attach = at.transform;
            }
            attach.localPosition = Vector3.zero;
            attach.localRotation = Quaternion.identity;
            attach.localScale = Vector3.one;

            // Our own renderers, parented to attach, so only the head shows.
            var headGo = new GameObject("BelviniaModel");
            headGo.transform.SetParent(attach, false);
            // The head sits 0.18 units above attach, turned 180 degrees about the vertical axis
            // and shrunk to 40 percent of the mesh size.
            headGo.transform.localPosition = new Vector3(0f, 0.18f, 0f);
            headGo.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            headGo.transform.localScale = Vector3.one * 0.4f;
            // Shares the clone's layer, so cameras and culling masks treat the head like the rest
            // of the item.
            headGo.layer = go.layer;
            var mf = headGo.AddComponent<MeshFilter>(); mf.sharedMesh = meshes[0];
            var mr = headGo.AddComponent<MeshRenderer>();
            // Materials map onto the mesh's submeshes in order: the first submesh uses litMat, the
            // second glowMat.
            mr.sharedMaterials = new Material[] { litMat, glowMat };

            // Added to the clone root, so every copy made from the template carries it.
            go.AddComponent<BelviniaItemVisual>();

            // Item data presentation.
            var drop = go.GetComponent<ItemDrop>();
            // Without ItemDrop the clone can't be set up as an item, so the build reports failure.
            if (drop == null) { UnityEngine.Object.Destroy(itemHolder); return false; }
            var shared = drop.m_itemData.m_shared;
            shared.m_name = ItemName;
            shared.m_description = "A talking head, found on the trunk of an oak. While it is in your pack it hangs from your hip and gives advice.";
            // One per stack and weight 1, so two heads never merge into one slot.
            shared.m_maxStackSize = 1;
            shared.m_weight = 1f;
            var icon = MakeItemIcon();
            // MakeItemIcon may return null. The fallback sprite covers the whole "belvinia0" texture,
            // or glowTex when that key is absent, with a centred pivot.
            if (icon == null)
            {
                Texture2D tex;
                if (!sprites.TryGetValue("belvinia0", out tex)) tex = glowTex;
                icon = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            shared.m_icons = new Sprite[] { icon };
            // Pointing the drop prefab at the clone makes a dropped head come back as this
            // template rather than as the source item.
            drop.m_itemData.m_dropPrefab = go;

            itemPrefab = go;
            Logger.LogInfo("Belvinia item prefab built");
            return true;
        }
        catch (Exception e) { UnityEngine.Object.Destroy(itemHolder); Logger.LogWarning("Belvinia item prefab failed: " + e.Message); return false; }
    }

    /// <summary>
    /// Diagnostics capped by visualLogs: only the first four calls log, and later calls return at
    /// once. Each logs the BelviniaModel renderer's enabled flag, active state, world bounds size and
    /// layer.
    /// </summary>
    public void LogVisual(GameObject item)
    {
        if (visualLogs >= 4) return;
        visualLogs++;
        foreach (var mr in item.GetComponentsInChildren<MeshRenderer>(true))
        {
            if (mr.gameObject.name != "BelviniaModel") continue;
            Logger.LogInfo("Belvinia item visual: " + item.name + " enabled=" + mr.enabled + " active=" + mr.gameObject.activeInHierarchy + " size=" + mr.bounds.size + " layer=" + mr.gameObject.layer);
        }
    }

    public void LogWarn(string msg) { Logger.LogWarning(msg); }

    /// <summary>Talk back when spoken to by name: Belvinia or Mimmy.</summary>
    public void OnChatSent(string text)
    {
        // The chatAnswers setting turns all chat replies off, and empty text never gets a reply.
        if (!chatAnswers.Value || string.IsNullOrEmpty(text)) return;
        // Chat commands are not spoken to the head.
        if (text.StartsWith("/")) return;
        string low = text.ToLower();
        // The check runs on a lower-cased copy, so "BELVINIA" or "Mimmy" anywhere in the text counts
        // as being addressed.
        if (low.IndexOf("belvinia") < 0 && low.IndexOf("mimmy") < 0) return;
        // The head must be owned by this player or exist in the world as worldHead; otherwise
        // there is nobody to answer.
        if (!Owned && worldHead == null) return;
        Player lp = Player.m_localPlayer;
        if (lp == null) return;
        // A blank player name is replaced by "friend" before it is passed through Addr.
        string sname = lp.GetPlayerName(); if (string.IsNullOrEmpty(sname)) sname = "friend";
        string ack = Answer(low, lp, Addr(sname));
        // Answer receives the lower-cased text. The reply is queued as kind 1 with no head or key
        // and is due 0.8 seconds from now rather than at once.
        AddSched(1, null, null, ack, 0.8f);
    }

    /// <summary>
    /// Returns null when the player is null or has no valid network view, so callers must handle a
    /// missing ZDO.
    /// </summary>
    ZDO ZdoOf(Player pl)
    {
        if (pl == null) return null;
        ZNetView nv = pl.GetComponent<ZNetView>();
        if (nv == null || !nv.IsValid()) return null;
        return nv.GetZDO();
    }

    /// <summary>
    /// Display time grows with text length at 38 characters per second plus tail: a 76-character
    /// line with tail 1 stays up for 3 seconds.
    /// </summary>
    void HeadSay(HeadRec h, string text, float tail)
    {
        h.text = text;
        h.start = Time.time;
        h.dur = text.Length / 38f + tail;
    }

    /// <summary>
    /// The first line for a key creates its record, and later lines overwrite text and timing in
    /// place, so one key holds one line at a time. Duration follows the same
    /// 38-characters-per-second rule as HeadSay.
    /// </summary>
    void RemoteSay(string key, string text, float tail)
    {
        RemoteRec rr;
        if (!remotes.TryGetValue(key, out rr))
        {
            rr = new RemoteRec();
            remotes[key] = rr;
        }
        rr.text = text;
        rr.start = Time.time;
        rr.dur = text.Length / 38f + tail;
    }

    /// <summary>
    /// An entry records only its due time, Time.time plus delay. Kind 1 entries are used with no
    /// head or key, while OnHeadTaken uses kind 2 with another player's name as key.
    /// </summary>
    void AddSched(int kind, HeadRec head, string key, string text, float delay)
    {
        var s = new Sched();
        s.kind = kind; s.head = head; s.key = key; s.text = text;
        s.at = Time.time + delay;
        sched.Add(s);
    }

    /// <summary>
    /// Pause before a follow-up: the opener's reading time at 38 characters per second plus 2.4
    /// seconds, so a 38-character opener gives 3.4 seconds.
    /// </summary>
    float ReplyDelay(string opener)
    {
        return opener.Length / 38f + 2.4f;
    }

    /// <summary>
    /// Compares squared distances to avoid square roots, so maxDist 10 becomes a bound of 100.
    /// Returns null when the player list is null or no player is strictly closer than maxDist.
    /// </summary>
    string NearestPlayerName(Vector3 pos, float maxDist)
    {
        var ps = Player.GetAllPlayers();
        string best = null;
        float bestD = maxDist * maxDist;
        if (ps == null) return null;
        for (int i = 0; i < ps.Count; i++)
        {
            if (ps[i] == null) continue;
            float d = (ps[i].transform.position - pos).sqrMagnitude;
            if (d < bestD) { bestD = d; best = ps[i].GetPlayerName(); }
        }
        return best;
    }

    // The head was picked up at pos: the nearest player gets a pickup line.
    void OnHeadTaken(Vector3 pos)
    {
        // Runs only where a local player exists, yet the line is addressed to whoever stood
        // nearest the pickup.
        Player lp = Player.m_localPlayer;
        if (lp == null) return;
        var ps = Player.GetAllPlayers();
        if (ps == null) return;
        Player who = null;
        // Squared distance 25 means only a player within 5 units of pos counts.
        float bestD = 25f;
        for (int i = 0; i < ps.Count; i++)
        {
            if (ps[i] == null) continue;
            float d = (ps[i].transform.position - pos).sqrMagnitude;
            if (d < bestD) { bestD = d; who = ps[i]; }
        }
        if (who == null) return;
        string nm = who.GetPlayerName();
        if (string.IsNullOrEmpty(nm)) return;
        // Picks a random pickup line and fills {name} with the chosen player's name passed through
        // Addr.
        string line = PickupLines[random.Next(PickupLines.Length)].Replace("{name}", Addr(nm));
        // The local player hears it as kind 1; anyone else is queued as kind 2, keyed by their
        // name. Both are due 0.4 seconds later.
        if (who == lp) AddSched(1, null, null, line, 0.4f);
        else AddSched(2, null, nm, line, 0.4f);
    }

    /// <summary>
    /// Appends who to the list for item, creating the list on first use. Empty items or names are
    /// ignored, and a repeated source is stored once, in first-seen order.
    /// </summary>
    static void AddSrc(Dictionary<string, List<string>> d, string item, string who)
    {
        if (string.IsNullOrEmpty(item) || string.IsNullOrEmpty(who)) return;
        List<string> l;
        if (!d.TryGetValue(item, out l)) { l = new List<string>(); d[item] = l; }
        if (!l.Contains(who)) l.Add(who);
    }

    // Turns prefab names into words you would use in-game: strips variant suffixes.
    static string CleanName(string n)
    {
        // Example: "Pickable_Mushroom(Clone)" becomes "pickable mushroom" here, loses "pickable"
        // below and ends as "mushroom".
        n = n.Replace("(Clone)", "").Replace("_", " ").Trim().ToLower();
        // Order matters: "minerock5" comes before "minerock" and "fractured" before "frac", so a
        // longer token is removed whole instead of leaving fragments behind.
        string[] junk = new string[] { "minerock5", "minerock", "pickable", "destructible",
            "fractured", "frac", "vein", "cluster", "big", "small", "rock" };
        for (int i = 0; i < junk.Length; i++) n = n.Replace(junk[i], " ");
        // digits are noise ("pickable 1", "rock 5 big")
        for (char c = '0'; c <= '9'; c++) n = n.Replace(c.ToString(), "");
        while (n.IndexOf("  ") >= 0) n = n.Replace("  ", " ");
        n = n.Trim();
        // Names left with under three letters, such as "rock_4", which ends up empty, are called
        // "rocks", the name SrcPhrase speaks of as plain rock.
        if (n.Length < 3) return "rocks";
        return n;
    }

    /// <summary>
    /// Maps a biome enum name to its spoken land name. Any other value gives an empty string, which
    /// callers read as no known land.
    /// </summary>
    static string LandName(string biome)
    {
        switch (biome)
        {
            case "Meadows": return "the Meadows";
            case "BlackForest": return "the Black Forest";
            case "Swamp": return "the Swamp";
            case "Mountain": return "the Mountains";
            case "Plains": return "the Plains";
            case "Mistlands": return "the Mistlands";
            case "AshLands": return "the Ashlands";
            case "DeepNorth": return "the Deep North";
            case "Ocean": return "the open sea";
        }
        return "";
    }

    static string BiomeOfName(string n)
    {
        n = n.ToLower();
        string[][] g = new string[][] {
            new string[] { "the Meadows", "boar", "deer", "neck", "greyling", "eikthyr" },
            new string[] { "the Black Forest", "greydwarf", "troll", "skeleton", "ghost", "the elder", "tin", "copper", "surtling core" },
            new string[] { "the Swamp", "mud", "scrap", "draugr", "blob", "oozer", "leech", "wraith", "abomination", "bonemass", "surtling" },
            new string[] { "the Mountains", "wolf", "fenring", "drake", "golem", "ulv", "cultist", "bat", "moder", "silver", "obsidian", "dragon" },
            new string[] { "the Plains", "fuling", "goblin", "lox", "deathsquito", "growth", "yagluth", "flax", "barley", "cloudberr" },
            new string[] { "the Mistlands", "seeker", "gjall", "tick", "dvergr", "hare", "queen", "jotun puff", "magecap", "yggdrasil" },
            new string[] { "the Ashlands", "morgen", "charred", "asksvin", "volture", "bonemaw", "fader", "skugg" },
            new string[] { "the Deep North", "krigen", "jotun", "snow", "frost" },
            new string[] { "the open sea", "serpent", "leviathan" }
        };
        // Entry 0 of each group is its label. Groups are tried in order and keywords matched as
        // substrings, so the first group with any keyword inside the name wins. For example,
        // "surtling core" lands in the Black Forest before the Swamp's "surtling" is tried, and
        // "jotun puff" in the Mistlands before the Deep North's "jotun".
        for (int b = 0; b < g.Length; b++)
            for (int i = 1; i < g[b].Length; i++)
                if (n.Contains(g[b][i])) return g[b][0];
        return "";
    }

    /// <summary>
    /// Runs once: srcDrop is assigned last and doubles as the built flag. While ZNetScene is
    /// missing or its prefab list is empty the call returns, and a later call retries.
    /// </summary>
    void BuildSources()
    {
        if (srcDrop != null) return;
        if (ZNetScene.instance == null || ZNetScene.instance.m_prefabs == null
            || ZNetScene.instance.m_prefabs.Count == 0) return;
        // Each table maps an item prefab name to source names: d holds creature drops, pk
        // pickables, nd resource nodes, sh traders and mk hives.
        var d = new Dictionary<string, List<string>>();
        var pk = new Dictionary<string, List<string>>();
        var nd = new Dictionary<string, List<string>>();
        var sh = new Dictionary<string, List<string>>();
        var mk = new Dictionary<string, List<string>>();
        for (int p = 0; p < ZNetScene.instance.m_prefabs.Count; p++)
        {
            GameObject go = ZNetScene.instance.m_prefabs[p];
            if (go == null) continue;
            // Each prefab gets its own try, so one that throws is skipped without losing the rest
            // of the scan.
            try
            {
                // Creatures other than players: every item they drop
                var ch = go.GetComponent<Character>();
                var cd = go.GetComponent<CharacterDrop>();
                // Players are skipped. Creature names are prettified and lower-cased to meet the
                // lower-case keywords in BiomeOfName.
                if (ch != null && !(ch is Player) && cd != null && cd.m_drops != null)
                {
                    string who = Pretty(ch.m_name).ToLower();
                    for (int i = 0; i < cd.m_drops.Count; i++)
                        if (cd.m_drops[i].m_prefab != null)
                            AddSrc(d, cd.m_drops[i].m_prefab.name, who);
                }
                // Pickables: the item they yield
                var pk2 = go.GetComponent<Pickable>();
                if (pk2 != null && pk2.m_itemPrefab != null)
                    AddSrc(pk, pk2.m_itemPrefab.name, CleanName(go.name));
                // Beehives: their honey, named after the piece
                var bh = go.GetComponent<Beehive>();
                var bp = go.GetComponent<Piece>();
                if (bh != null && bh.m_honeyItem != null && bp != null && bp.m_name != null)
                    AddSrc(mk, bh.m_honeyItem.name, Pretty(bp.m_name).ToLower());
                // Traders: everything on sale
                var tr = go.GetComponent<Trader>();
                if (tr != null && tr.m_items != null)
                {
                    // Trader names keep their case; SourcesOf and BestSource never look up lands
                    // for shop sources.
                    string who = Pretty(tr.m_name);
                    for (int i = 0; i < tr.m_items.Count; i++)
                        if (tr.m_items[i].m_prefab != null)
                            AddSrc(sh, tr.m_items[i].m_prefab.name, who);
                }
                // Nodes that drop a table: rocks, trees, logs and other destructibles.
                string[] comps = new string[] { "MineRock", "MineRock5", "TreeBase", "TreeLog", "DropOnDestroyed" };
                // Parallel to comps: entry c names the DropTable field read by reflection through
                // Traverse on the component whose type name is comps[c].
                string[] flds = new string[] { "m_dropItems", "m_dropItems", "m_dropWhenDestroyed", "m_dropWhenDestroyed", "m_dropWhenDestroyed" };
                for (int c = 0; c < comps.Length; c++)
                {
                    // Looking a component up by type name gives null when the prefab lacks it, so
                    // most prefabs skip every entry.
                    var cp = go.GetComponent(comps[c]); if (cp == null) continue;
                    var t = Traverse.Create(cp);
                    DropTable dt = t.Field(flds[c]).GetValue<DropTable>();
                    if (dt == null || dt.m_drops == null) continue;
                    string dep = CleanName(go.name);
                    // Trees are named by the kind of tree in the prefab name
                    if (comps[c].StartsWith("Tree")) { dep = TreeDisplay(go.name); if (dep.Length == 0) continue; }
                    for (int i = 0; i < dt.m_drops.Count; i++)
                        if (dt.m_drops[i].m_item != null)
                            AddSrc(nd, dt.m_drops[i].m_item.name, dep);
                }
            } catch { }
        }
        // All five tables are published together at the end, once the scan is complete.
        srcPick = pk; srcNode = nd; srcShop = sh; srcMade = mk; srcDrop = d;
    }

    /// <summary>
    /// The first TreeLands row whose key appears in the lower-cased prefab name wins. "swamp" and
    /// "ygg" get fixed display names, any other key is followed by " trees", and no match gives an
    /// empty string.
    /// </summary>
    static string TreeDisplay(string goName)
    {
        string lo = goName.ToLower();
        for (int i = 0; i < TreeLands.Length; i++)
            if (lo.Contains(TreeLands[i][0]))
                return TreeLands[i][0] == "swamp" ? "swamp trees" :
                    TreeLands[i][0] == "ygg" ? "yggdrasil trees" : TreeLands[i][0] + " trees";
        return "";
    }

    /// <summary>
    /// Names ending in " trees" take every land listed after the key in their TreeLands row. Other
    /// names get at most one land from BiomeOfName, and an unknown name yields an empty list.
    /// </summary>
    static List<string> LandsOf(string n)
    {
        var o = new List<string>();
        if (n.EndsWith(" trees"))
        {
            for (int i = 0; i < TreeLands.Length; i++)
                if (n.Contains(TreeLands[i][0]) || (TreeLands[i][0] == "swamp" && n.Contains("swamp"))
                    || (TreeLands[i][0] == "ygg" && n.Contains("yggdrasil")))
                {
                    for (int k = 1; k < TreeLands[i].Length; k++) o.Add(TreeLands[i][k]);
                    return o;
                }
        }
        string b = BiomeOfName(n);
        if (b.Length > 0) o.Add(b);
        return o;
    }

    // Up to max sources, those in the current land first, then those without a land.
    string TopList(List<string> l, int max, bool biomes)
    {
        // Sources sort into three buckets, each keeping input order: lands including curLand, no
        // land, and lands elsewhere. Example: with curLand "the Meadows" and l ["troll", "boar"],
        // the result is "boar (right here in the Meadows), troll (the Black Forest)". With biomes
        // false every entry goes to nobiome, so the list keeps its input order.
        var here = new List<string>();
        var nobiome = new List<string>();
        var away = new List<string>();
        for (int i = 0; i < l.Count; i++)
        {
            // One-letter names are dropped.
            if (l[i].Length < 2) continue;
            List<string> lands = biomes ? LandsOf(l[i]) : new List<string>();
            if (lands.Count > 0 && curLand.Length > 0 && lands.Contains(curLand))
                here.Add(l[i] + " (right here in " + curLand + ")");
            else if (lands.Count == 0) nobiome.Add(l[i]);
            else away.Add(l[i] + " (" + string.Join(" or ", lands.ToArray()) + ")");
        }
        var all = new List<string>(); all.AddRange(here); all.AddRange(nobiome); all.AddRange(away);
        string s = "";
        // Stops after max entries, so entries from the later buckets are the first to be cut.
        for (int i = 0; i < all.Count && i < max; i++) { if (s.Length > 0) s += ", "; s += all[i]; }
        return s;
    }

    /// <summary>Where does this item come from, in every way the game tables know:
    /// dropped, picked, gathered, produced, sold, converted or crafted. `deep` follows
    /// a conversion one step back to the ingredient's own sources.</summary>
    string SourcesOf(GameObject item, bool deep)
    {
        // Tables are keyed by the prefab name, while converters are matched on the displayed name.
        // The ItemDrop is used without a null check, so item must carry one.
        var d = item.GetComponent<ItemDrop>();
        string name = Pretty(d.m_itemData.m_shared.m_name);
        string internalName = item.name;
        string s = "";
        List<string> l;
        if (srcDrop != null && srcDrop.TryGetValue(internalName, out l))
        {
            // Each section adds a sentence only when TopList returns text. Caps differ: five
            // creatures, four pickables or nodes, three builders or traders.
            string src = TopList(l, 5, true);
            if (src.Length > 0)
                s += "Dropped by " + src + ". ";
        }
        if (srcPick != null && srcPick.TryGetValue(internalName, out l))
        {
            string src = TopList(l, 4, true);
            if (src.Length > 0)
                s += "Picked from " + src + ". ";
        }
        if (srcNode != null && srcNode.TryGetValue(internalName, out l))
        {
            string src = TopList(l, 4, true);
            if (src.Length > 0)
                s += "Gathered from " + src + ". ";
        }
        // Produced over time by a building
        if (srcMade != null && srcMade.TryGetValue(internalName, out l))
        {
            // Producing buildings get no land notes. A name containing "sap" adds the ancient root
            // hint.
            string src = TopList(l, 3, false);
            if (src.Length > 0)
                s += "Build a " + src + ", and it will produce it for you over time" +
                    (src.Contains("sap") ? ", placed over an ancient root in the Mistlands" : "") + ". ";
        }
        if (srcShop != null && srcShop.TryGetValue(internalName, out l))
        {
            string src = TopList(l, 3, false);
            if (src.Length > 0)
                s += "Sold by " + src + ". ";
        }
        // Cooked/smelted/fermented: the (one) converter recipe making this item
        if (kConv != null)
            for (int c = 0; c < kConv.Count; c++)
            {
                // Only the first converter whose output matches is described; the break below ends
                // the search.
                if (!string.Equals(kConv[c].to, name, StringComparison.OrdinalIgnoreCase))
                    continue;
                s += "Made in a " + kConv[c].station + " from " + kConv[c].from + ". ";
                // The nested call passes deep false, so it recurses one level at most, and raw !=
                // item stops an item that converts from itself.
                if (deep) // the ingredient's own source: chicken egg -> chicken
                {
                    GameObject raw = FindItemByName(kConv[c].from);
                    if (raw != null && raw != item)
                    {
                        string rs = SourcesOf(raw, false);
                        if (rs.Length > 0)
                            s += kConv[c].from + ": " + rs;
                    }
                }
                break;
            }
        // The crafting recipe for the item, if any
        if (ObjectDB.instance != null && ObjectDB.instance.m_recipes != null)
            for (int r = 0; r < ObjectDB.instance.m_recipes.Count; r++)
            {
                // The first recipe whose product prefab name equals the item's is described,
                // listing every resource with its amount and an optional station.
                Recipe rc = ObjectDB.instance.m_recipes[r];
                if (rc == null || rc.m_item == null ||
                    rc.m_item.gameObject.name != internalName)
                    continue;
                string req = "";
                if (rc.m_resources != null)
                    for (int i = 0; i < rc.m_resources.Length; i++)
                    {
                        Piece.Requirement rq = rc.m_resources[i];
                        if (rq == null || rq.m_resItem == null) continue;
                        if (req.Length > 0) req += ", ";
                        req += rq.m_amount + " " + Pretty(rq.m_resItem.m_itemData.m_shared.m_name);
                    }
                s += "You can craft it" +
                    (rc.m_craftingStation != null ? " at a " + Pretty(rc.m_craftingStation.m_name) : "") +
                    (req.Length > 0 ? " from " + req : "") + ". ";
                break;
            }
        // Each sentence ends in a space, which Trim removes from the last one. An item with no
        // known source returns an empty string.
        return s.Trim();
    }

    /// <summary>
    /// Linear scan against the lower-cased name, so it matches only keys stored in lower case,
    /// returning the first such entry.
    /// </summary>
    GameObject FindItemByName(string name)
    {
        if (kItems == null || name == null) return null;
        for (int i = 0; i < kItems.Count; i++)
            if (kItems[i].Key == name.ToLower()) return kItems[i].Value;
        return null;
    }

    /// <summary>
    /// Scores each candidate: 3 when its lands include curLand, 2 when it has lands elsewhere, and
    /// 1 for no land or a trader. Kinds are tried in the order pick, node, drop, made, shop, and
    /// only a strictly higher score replaces best, so ties keep the earliest. Example in the
    /// Meadows: a land-less pickable scores 1 and loses to the creature drop "boar", which scores
    /// 3.
    /// </summary>
    Src BestSource(GameObject item)
    {
        string n = item.name;
        Src best = null;
        string[] kinds = new string[] { "pick", "node", "drop", "made", "shop" };
        var dicts = new Dictionary<string, List<string>>[] { srcPick, srcNode, srcDrop, srcMade, srcShop };
        for (int k = 0; k < dicts.Length; k++)
        {
            List<string> l;
            if (dicts[k] == null || !dicts[k].TryGetValue(n, out l)) continue;
            for (int i = 0; i < l.Count; i++)
            {
                string nm = l[i];
                // Names under three letters and any source containing the word pot are never
                // offered.
                if (nm.Length < 3 || nm == "pot" || nm.Contains(" pot") || nm.Contains("pot ")) continue;
                int score = 1; // somewhere, but lets a land source win
                if (kinds[k] != "shop")
                {
                    List<string> lands = LandsOf(nm);
                    if (lands.Count > 0) score = lands.Contains(curLand) ? 3 : 2;
                }
                if (best == null || score > best.score) best = new Src { kind = kinds[k], name = nm, score = score };
            }
        }
        return best;
    }

    /// <summary>
    /// Land suffix for SrcPhrase: empty for traders and land-less names, "right here in" the
    /// current land when it applies, and otherwise all the name's lands joined by "or".
    /// </summary>
    string LandPhrase(string name, string kind)
    {
        if (kind == "shop") return "";
        List<string> lands = LandsOf(name);
        if (lands.Count == 0) return "";
        return lands.Contains(curLand) ? ", right here in " + curLand : ", in " + string.Join(" or ", lands.ToArray());
    }

    // Speaks a source as an instruction, by its kind.
    string SrcPhrase(Src b)
    {
        string land = LandPhrase(b.name, b.kind);
        // Example: a node named "tin" while curLand is the Meadows reads "Mine the tin deposits,
        // in the Black Forest."
        switch (b.kind)
        {
            case "pick": return "Pluck it from " + b.name + land + ".";
            case "node":
                if (b.name.EndsWith(" trees")) return "Fell " + b.name + land + ".";
                return b.name == "rocks" ? "Break the rocks" + land + "."
                    : "Mine the " + b.name + " deposits" + land + ".";
            case "drop": return "Kill a " + b.name + land + ", and loot it.";
            case "made": return "Build a " + b.name + land + ", and it will make it for you over time" +
                (b.name.Contains("sap") ? ", set over an ancient root in the Mistlands" : "") + ".";
            case "shop": return "Buy it from " + b.name + ", and bring coin.";
        }
        return "";
    }

    /// <summary>
    /// Order of preference: a converter producing the item, then BestSource's single best source,
    /// then the first crafting recipe. Returns an empty string when none applies.
    /// </summary>
    string WhereLine(GameObject item, bool deep)
    {
        string name = Pretty(item.GetComponent<ItemDrop>().m_itemData.m_shared.m_name);
        if (kConv != null)
            for (int c = 0; c < kConv.Count; c++)
            {
                if (!string.Equals(kConv[c].to, name, StringComparison.OrdinalIgnoreCase)) continue;
                // Kind 1 cooks, kind 0 ferments and any other kind smelts. Ingredient and station
                // are lower-cased inside the sentence.
                string how = kConv[c].kind == 1
                    ? "cook " + kConv[c].from.ToLower() + " on a " + kConv[c].station.ToLower()
                    : kConv[c].kind == 0
                    ? "ferment " + kConv[c].from.ToLower() + " in a " + kConv[c].station.ToLower()
                    : "smelt " + kConv[c].from.ToLower() + " in a " + kConv[c].station.ToLower();
                // With deep, the ingredient's own line comes first, then "Then" and the
                // conversion. The nested call passes false, so it goes one step only, and an
                // unknown or silent ingredient leaves just the conversion.
                if (deep) // one hop down: egg -> where you get it -> cook it
                {
                    GameObject raw = FindItemByName(kConv[c].from);
                    if (raw != null && raw != item)
                    {
                        string rs = WhereLine(raw, false);
                        if (rs.Length > 0) return rs + " Then " + how + ".";
                    }
                }
                // Capitalises the first letter, since how is built in lower case.
                return char.ToUpper(how[0]) + how.Substring(1) + ".";
            }
        Src best = BestSource(item);
        if (best != null) return SrcPhrase(best);
        // Crafted somewhere
        if (ObjectDB.instance != null && ObjectDB.instance.m_recipes != null)
            for (int r = 0; r < ObjectDB.instance.m_recipes.Count; r++)
            {
                Recipe rc = ObjectDB.instance.m_recipes[r];
                if (rc == null || rc.m_item == null ||
                    rc.m_item.gameObject.name != item.name)
                    continue;
                string req = ""; int n = 0;
                if (rc.m_resources != null)
                    for (int i = 0; i < rc.m_resources.Length && n < 3; i++)
                    {
                        var rq = rc.m_resources[i]; if (rq == null || rq.m_resItem == null) continue;
                        if (req.Length > 0) req += ", ";
                        req += rq.m_amount + " " + Pretty(rq.m_resItem.m_itemData.m_shared.m_name).ToLower();
                        n++;
                    }
                return "Craft it" + (rc.m_craftingStation != null ? " at a " + Pretty(rc.m_craftingStation.m_name).ToLower() : "") +
                    (req.Length > 0 ? ", from " + req : "") + ".";
            }
        return "";
    }

    // "Where do I find X": answered straight from a table built off the prefab
    // database, so the claim is true by construction. Biome-aware: sources that
    // belong to a land gain "right here" / "in X" from the questioner's land.
    string WhereAnswer(string q, string nm, Player lp)
    {
        bool ask = Has(q, "where", "how do i get", "how to get", "how can i get",
                       "how do i find", "how to find", "how can i find",
                       "obtain", "farm", "source of", "come from", "comes from",
                       "get more", "find more", "get some",
                       "get a ", "get the ", "find a ", "find the ");
        if (!ask) return null;
        try
        {
        // Tables are built lazily on the first question. BuildSources does nothing while the scene
        // is not loaded, and then only converters, recipes and overrides can answer.
        BuildKnowledge();
        BuildSources();
        if (kItems == null) return null;
        // Sets the shared curLand that TopList, BestSource and LandPhrase read. Without a player,
        // no source counts as right here.
        curLand = lp != null ? LandName(lp.GetCurrentBiome().ToString()) : "";

        // Longest item name found as a whole word in the question.
        GameObject best = null; int bestLen = 0;
        for (int i = 0; i < kItems.Count; i++)
        {
            string n = kItems[i].Key;
            if (n.Length < 3) continue;
            // Whole-word match allowing a plural s, keeping the longest key; names under three
            // letters are skipped. With keys "scraps" and "leather scraps", the question "where do
            // i get leather scraps" picks the longer one.
            if (Regex.IsMatch(q, @"\b" + Regex.Escape(n) + @"s?\b") && n.Length > bestLen)
            { best = kItems[i].Value; bestLen = n.Length; }
        }
        // No full name matched: match the last word of an item name instead,
        // preferring the shortest such item name.
        if (best == null)
            for (int i = 0; i < kItems.Count; i++)
            {
                string k = kItems[i].Key; int sp = k.LastIndexOf(' ');
                if (sp < 0) continue; string noun = k.Substring(sp + 1);
                if (noun.Length < 4) continue;
                // Last words need four or more letters, and here the shortest full key wins, so
                // the most general item named by that noun is chosen.
                if (Regex.IsMatch(q, @"\b" + Regex.Escape(noun) + @"s?\b") && (best == null || k.Length < bestLen))
                { best = kItems[i].Value; bestLen = k.Length; }
            }
        if (best == null) return null;

        string itemName = Pretty(best.GetComponent<ItemDrop>().m_itemData.m_shared.m_name);
        string src = "";
        // Fixed answers in WhereOverrides take precedence over the table lookup, matched on the
        // displayed name ignoring case.
        for (int w = 0; w < WhereOverrides.Length; w++)
            if (string.Equals(WhereOverrides[w][0], itemName, StringComparison.OrdinalIgnoreCase))
            { src = WhereOverrides[w][1]; break; }
        if (src.Length == 0) src = WhereLine(best, true);
        if (src.Length == 0)
            return itemName + "? I can't say where it comes from, " + nm + ". Try dungeon chests, a trader, or a fortunate accident.";

        // The opener's {item} and {name} placeholders are filled before the source text is
        // appended, and half the time a random quip follows.
        string r = WhereOpeners[random.Next(WhereOpeners.Length)]
            .Replace("{item}", itemName).Replace("{name}", nm) + " " + src;
        if (random.Next(2) == 0)
            r += " " + WhereQuips[random.Next(WhereQuips.Length)];
        return r;
        }
        catch (Exception e)
        {
            // lookupWarned lets only the first failure reach the log, so repeated questions do not
            // flood it. The caller gets null, as when nothing matched.
            if (!lookupWarned) { lookupWarned = true;
                Logger.LogWarning("Belvinia where lookup failed: " + e.Message); }
            return null;
        }
    }
}
