/*
 * Tracks the companion heads lying in the world or set on item stands near the local player, and
 * drives their talk, mouth animation, bubbles, the oak-tree pickup and the 2D overlay. Update is
 * the hub: it polls the inventory every half second and, once a second, rescans heads and runs
 * TickTalk, which chains ScanHeads, the goodbye and pair chats, and TickPlayers for heads carried
 * by other players. Other players' heads are coordinated through "belvinia_on", "belvinia_dlg",
 * "belvinia_to" and "belvinia_seq" on each player's ZDO, and the remotes map remembers the last counter
 * seen per player name. Shared state such as heads, worldHead, hasItem and the timers is read by
 * the draw methods, so the scans must run before drawing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using BepInEx;
using BepInEx.Configuration;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class BelviniaPlugin : BaseUnityPlugin
{
    /// <summary>
    /// Rebuilds the heads list from the world within 40 m of the player, keeping existing HeadRec
    /// entries so their timers and flags survive, and fires OnHeadTaken for heads whose object
    /// vanished.
    /// </summary>
    private void ScanHeads(Player p)
    {
        List<Transform> found = new List<Transform>();
        try
        {
            Vector3 me = p.transform.position;
            // Squared radius, compared against sqrMagnitude so no square root is needed per
            // object.
            float nearSq = 40f * 40f;
            // scan every ItemDrop and match the start of the prefab name rather than relying on an exact match,
            // as the instantiated prefab gets a suffix on its name.
            // a head that sits under any player is skipped, so one carried by someone is never
            // mistaken for one set down
            ItemDrop[] drops = Object.FindObjectsOfType<ItemDrop>();
            for (int i = 0; i < drops.Length; i++)
            {
                if (drops[i] == null) continue;
                if (!drops[i].gameObject.name.StartsWith(ItemPrefabName)) continue;
                if (drops[i].GetComponentInParent<Player>() != null) continue;
                if (drops[i].gameObject.activeInHierarchy && (drops[i].transform.position - me).sqrMagnitude < nearSq)
                    found.Add(drops[i].transform);
            }
            ItemStand[] stands = Object.FindObjectsOfType<ItemStand>();
            for (int i = 0; i < stands.Length; i++)
            {
                if (stands[i] == null) continue;
                MeshFilter[] mfs = stands[i].GetComponentsInChildren<MeshFilter>(true);
                for (int k = 0; k < mfs.Length; k++)
                {
                    // On a stand the head is found by its model child's name, so the tracked
                    // transform is the model itself rather than the stand.
                    if (mfs[k].gameObject.name != "BelviniaModel") continue;
                    if (mfs[k].gameObject.activeInHierarchy && (mfs[k].transform.position - me).sqrMagnitude < nearSq)
                        found.Add(mfs[k].transform);
                }
            }
        }
        catch (Exception e) { Logger.LogWarning("Belvinia head scan failed: " + e.Message); return; }

        // Walks backwards so RemoveAt does not shift entries still to be visited. If the scan
        // above threw, this never runs and the list is left as it was.
        for (int i = heads.Count - 1; i >= 0; i--)
        {
            bool gone = heads[i].t == null || !heads[i].t.gameObject.activeInHierarchy;
            if (gone || !found.Contains(heads[i].t))
            {
                // lastPos is read from the previous scan because a destroyed head's transform can
                // no longer give a position.
                Vector3 lastPos = heads[i].lastPos;
                heads.RemoveAt(i);
                // Only a head whose object is gone or inactive counts as taken; one that merely
                // left the 40 m range is dropped silently.
                if (gone && headTalk.Value) OnHeadTaken(lastPos);
            }
        }
        // Runs after the removals, so every remaining t is non-null and active, and stores the
        // position for the next scan's OnHeadTaken.
        for (int i = 0; i < heads.Count; i++) heads[i].lastPos = heads[i].t.position;
        for (int i = 0; i < found.Count; i++)
        {
            bool already = false;
            // Linear search by transform, so a head already tracked keeps its record and only new
            // ones get a fresh HeadRec.
            for (int k = 0; k < heads.Count; k++) if (heads[k].t == found[i]) { already = true; break; }
            if (already) continue;
            HeadRec r = new HeadRec();
            r.t = found[i];
            // Stays null for a head lying on the ground, which FaceOutOfWall uses to leave it
            // alone.
            r.stand = found[i].GetComponentInParent<ItemStand>();
            r.lastPos = found[i].position;
            // For a stand entry found[i] is already the model, and GetComponentsInChildren
            // includes the object itself, so mf still resolves.
            MeshFilter[] mfs = found[i].GetComponentsInChildren<MeshFilter>(true);
            for (int k = 0; k < mfs.Length; k++)
                if (mfs[k].gameObject.name == "BelviniaModel") { r.mf = mfs[k]; break; }
            heads.Add(r);
        }
    }

    // the heads set down in the world talking to the player and to each other,
    // kept rare so it adds life without drowning the player's own interaction with it
    private void TickTalk(Player lp)
    {
        // The scan comes first so the goodbye and pair checks below see this second's heads.
        ScanHeads(lp);
        CombatCheck(lp);

        // how many other real players are within earshot
        int near = 0;
        List<Player> all = Player.GetAllPlayers();
        if (all != null)
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i] == null || all[i] == lp) continue;
                if ((all[i].transform.position - lp.transform.position).sqrMagnitude < 40f * 40f) near++;
            }
        nearPlayers = near;

        // tell the other players whether this one carries a head
        ZDO my = ZdoOf(lp);
        if (my != null)
        {
            // Written only when it differs from the stored value, so an unchanged state leaves the
            // ZDO untouched.
            int on = hasItem ? 1 : 0;
            if (my.GetInt("belvinia_on", 0) != on) my.Set("belvinia_on", on);
        }

        if (!headTalk.Value) return;
        string myName = lp.GetPlayerName();
        if (string.IsNullOrEmpty(myName)) myName = "friend";
        Vector3 myPos = lp.transform.position;

        // a goodbye when the player walks away from a head they were next to
        for (int i = 0; i < heads.Count; i++)
        {
            HeadRec h = heads[i];
            if (h.t == null) continue;
            // Uses hysteresis: the player must come within 6 m to arm the goodbye and go beyond 12
            // m to trigger it, so hovering near one distance cannot repeat it.
            float d = Vector3.Distance(h.t.position, myPos);
            if (d < 6f) h.wasNear = true;
            else if (d > 12f && h.wasNear)
            {
                h.wasNear = false;
                // At most one goodbye per head every 45 s, and never over a line it is already
                // saying.
                if (Time.time - h.lastBye > 45f && !h.Speaking())
                {
                    h.lastBye = Time.time;
                    HeadSay(h, GoodbyeLines[random.Next(GoodbyeLines.Length)].Replace("{name}", Addr(myName)), 5f);
                }
            }
        }

        if (Time.time >= nextHeadTalk)
        {
            // two heads standing close to each other and free to chat
            List<HeadRec> pair = null;
            // The outer condition stops at the first pair found, so only one pair chats per round.
            for (int a = 0; a < heads.Count && pair == null; a++)
                for (int b = a + 1; b < heads.Count; b++)
                {
                    HeadRec ha = heads[a], hb = heads[b];
                    if (ha.t == null || hb.t == null || ha.Speaking() || hb.Speaking()) continue;
                    if (Vector3.Distance(ha.t.position, hb.t.position) > 6f) continue;
                    // Both heads must also be within 15 m of the player, or the exchange would
                    // play where nobody hears it.
                    if (Vector3.Distance(ha.t.position, myPos) > 15f || Vector3.Distance(hb.t.position, myPos) > 15f) continue;
                    pair = new List<HeadRec>(); pair.Add(ha); pair.Add(hb);
                    break;
                }
            if (pair != null)
            {
                string[] line = StandTalk[random.Next(StandTalk.Length)];
                Vector3 mid = (pair[0].t.position + pair[1].t.position) * 0.5f;
                // The line addresses whoever stands nearest the pair's midpoint within 20 m,
                // falling back to the local player.
                string sawName = NearestPlayerName(mid, 20f);
                if (string.IsNullOrEmpty(sawName)) sawName = myName;
                sawName = Addr(sawName);
                string s1 = line[0].Replace("{name}", sawName);
                string s2 = line[1].Replace("{name}", sawName);
                HeadSay(pair[0], s1, 2.2f);
                // The reply is scheduled to start once the first line has had time to be read, as
                // measured by ReplyDelay.
                AddSched(0, pair[1], null, s2, ReplyDelay(s1));
                // The timer only advances when a pair spoke, so with no pair it is tried again on
                // every one-second tick; otherwise the next chat waits 30 to 59 s.
                nextHeadTalk = Time.time + 30f + random.Next(30);
            }
        }

        TickPlayers(lp, myName);
    }

    // the heads that other real players carry: when two players who both carry one
    // stand close together, their heads trade a short exchange
    private void TickPlayers(Player lp, string myName)
    {
        ZDO my = ZdoOf(lp);
        if (my == null) return;

        int on = hasItem ? 1 : 0;
        if (my.GetInt("belvinia_on", 0) != on) my.Set("belvinia_on", on);
        // A player without a head neither answers nor starts an exchange.
        if (!hasItem) return;

        List<Player> all = Player.GetAllPlayers();
        if (all == null) return;
        for (int i = 0; i < all.Count; i++)
        {
            Player p = all[i];
            if (p == null || p == lp) continue;
            ZDO z = ZdoOf(p);
            if (z == null || z.GetInt("belvinia_on", 0) != 1) continue;
            float dist = Vector3.Distance(p.transform.position, lp.transform.position);
            // Beyond 14 m another player is ignored; starting an exchange further needs under 10
            // m.
            if (dist > 14f) continue;
            string theirName = p.GetPlayerName();
            // The remotes map is keyed by name, so a player without one cannot be tracked.
            if (string.IsNullOrEmpty(theirName)) continue;

            RemoteRec rr;
            int seq = z.GetInt("belvinia_seq", 0);
            // On first sight the current counter is recorded without reacting, so an exchange
            // already on the ZDO is not replayed.
            if (!remotes.TryGetValue(theirName, out rr)) { rr = new RemoteRec(); rr.seq = seq; remotes[theirName] = rr; }
            // A changed counter means the other side started a new exchange since last seen.
            if (seq != rr.seq)
            {
                // the other head spoke first, this one can hear it
                rr.seq = seq;
                int di = z.GetInt("belvinia_dlg", -1);
                string to = z.GetString("belvinia_to", "");
                // Reacts only when the exchange names this player and the index is valid for
                // PairTalk; otherwise the counter is just absorbed.
                if (to == myName && di >= 0 && di < PairTalk.Length)
                {
                    string myLine = PairTalk[di][0].Replace("{name}", Addr(myName));
                    string theirLine = PairTalk[di][1].Replace("{name}", theirName);
                    // The opening line is shown over the other player's head and the answer
                    // follows after ReplyDelay, so both machines play the same two lines.
                    RemoteSay(theirName, myLine, 2.2f);
                    AddSched(1, null, null, theirLine, ReplyDelay(myLine));
                    // Pushes back this side's own starting so it does not open a new exchange
                    // right after answering.
                    nextPairTalk = Time.time + 40f + random.Next(40);
                }
            }

            // or this player's head starts one, only on the side with the lower name, so only one player ever starts it
            if (string.CompareOrdinal(myName, theirName) < 0 && Time.time >= nextPairTalk && !Speaking() && dist < 10f)
            {
                int di = random.Next(PairTalk.Length);
                string theirLine = PairTalk[di][0].Replace("{name}", theirName);
                string myLine = PairTalk[di][1].Replace("{name}", Addr(myName));
                // Index and addressee are set before the counter is bumped, so the counter change
                // is what announces them.
                my.Set("belvinia_dlg", di);
                my.Set("belvinia_to", theirName);
                my.Set("belvinia_seq", my.GetInt("belvinia_seq", 0) + 1);
                Say("pair", theirLine, 0f);
                AddSched(2, null, theirName, myLine, ReplyDelay(theirLine));
                nextPairTalk = Time.time + 40f + random.Next(40);
            }
        }
    }

    // lifts a head that sits on an upright ItemStand, and turns a head on a stand
    // that lies on its side to face outward from the wall
    private void FaceOutOfWall(HeadRec h)
    {
        // Only heads on a stand with a parent transform are moved; ground heads keep their physics
        // position.
        if (h.stand == null || h.t.parent == null) return;
        Transform stand = h.t.parent;
        // The first local position is kept and every later placement is computed from it, so the
        // lift is not added again each frame.
        if (!h.hasBase) { h.baseLocal = h.t.localPosition; h.hasBase = true; }
        Vector3 basePos = stand.TransformPoint(h.baseLocal);

        // An up axis with y of at least 0.5 in size means the stand is roughly upright: just lift
        // the head and skip any turning.
        if (Mathf.Abs(stand.up.y) >= 0.5f)
        {
            h.t.position = basePos + Vector3.up * StandLiftM;
            return;
        }

        // Below 0.2 the stand counts as a wall mount; between 0.2 and 0.5 it is turned outward but
        // only lifted like an upright stand.
        bool wall = Mathf.Abs(stand.up.y) < 0.2f;
        Vector3 outward = stand.up;
        outward.y = 0f;
        // An up axis almost straight up or down leaves no horizontal direction to face, so nothing
        // more is done.
        if (outward.sqrMagnitude < 0.0001f) return;
        outward.Normalize();

        // the stand's up axis may point either way, so pick once which way points toward
        // the player and keep that for this head
        if (h.wallSign == 0f)
        {
            Player lp = Player.m_localPlayer;
            // With no local player the sign falls back to +1, since outward dotted with itself is
            // positive.
            Vector3 toward = lp != null ? lp.transform.position - h.t.position : outward;
            toward.y = 0f;
            h.wallSign = Vector3.Dot(outward, toward) >= 0f ? 1f : -1f;
        }
        outward *= h.wallSign;

        // Turns the head so its forward axis points along the reversed outward direction, level
        // with the ground.
        h.t.rotation = Quaternion.LookRotation(-outward, Vector3.up);

        if (wall)
            h.t.position = basePos + Vector3.up * WallUpM - outward * WallInM;
        else
            h.t.position = basePos + Vector3.up * StandLiftM;
    }

    private void UpdateHeads()
    {
        // Scheduled lines are released before mouth frames are chosen, so a line starting this
        // frame animates at once.
        RunSched();
        // Without the first mesh there is no set of mouth meshes to swap between.
        if (meshes[0] == null) return;
        for (int i = 0; i < heads.Count; i++)
        {
            HeadRec h = heads[i];
            if (h.t == null || h.mf == null) continue;
            FaceOutOfWall(h);
            int frame = 0;
            // A head with its own line animates for that line; the player's own set-down head
            // otherwise follows the main voice's mouth frame.
            if (h.Speaking()) frame = MouthFrameFor(h.text, h.start);
            else if (h.t == worldHead) frame = MouthFrame();
            // The mesh is only reassigned when the frame changes.
            if (frame == h.frame) continue;
            h.frame = frame;
            h.mf.sharedMesh = meshes[frame];
        }
    }

    private void DrawHeadBubbles()
    {
        Camera cam = Camera.main;
        if (cam == null) return;
        // Styles are built on first draw, since they copy GUI.skin.label.
        if (bubbleStyle == null) BuildStyles();

        for (int i = 0; i < heads.Count; i++)
        {
            HeadRec h = heads[i];
            if (h.t == null || !h.Speaking()) continue;
            // the player's own set-down head is skipped while the main bubble is showing
            if (h.t == worldHead && Speaking()) continue;
            // Screen points have their origin at the bottom left while GUI uses the top left,
            // hence Screen.height minus y below; a depth at or below 0.3 means behind or too close
            // to the camera.
            Vector3 sp = cam.WorldToScreenPoint(h.t.position + Vector3.up * 0.3f);
            if (sp.z <= 0.3f) continue;
            DrawBubbleText(sp.x, Screen.height - sp.y, h.text, h.start, h.dur);
        }

        List<Player> all = Player.GetAllPlayers();
        if (all == null) return;
        foreach (KeyValuePair<string, RemoteRec> kv in remotes)
        {
            // Skips remote records with no text or whose line has run out.
            if (kv.Value.text.Length == 0 || Time.time - kv.Value.start >= kv.Value.dur) continue;
            for (int i = 0; i < all.Count; i++)
            {
                // Remote heads are matched to players by name, and only the first match gets the
                // bubble.
                if (all[i] == null || all[i].GetPlayerName() != kv.Key) continue;
                Vector3 sp = cam.WorldToScreenPoint(all[i].transform.position + Vector3.up * 2.1f);
                if (sp.z > 0.3f) DrawBubbleText(sp.x, Screen.height - sp.y, kv.Value.text, kv.Value.start, kv.Value.dur);
                break;
            }
        }
    }

    // looks for the player's Belvinia head in the world near them: lying on the ground after
    // being dropped, or set down on an item stand (a weapon rack or trophy mount)
    private void ScanWorldHead(Player p)
    {
        // Stays null when the player carries the head, which clears worldHead below.
        Transform best = null;
        try
        {
            if (itemPrefab != null && !hasItem)
            {
                Vector3 me = p.transform.position;
                // Nearest within 25 m wins; each closer candidate shrinks the radius.
                float nearestSq = 25f * 25f;
                ItemDrop[] drops = Object.FindObjectsOfType<ItemDrop>();
                for (int i = 0; i < drops.Length; i++)
                {
                    if (drops[i] == null) continue;
                    if (!drops[i].gameObject.name.StartsWith(ItemPrefabName)) continue;
                    // As in ScanHeads, a head carried by any player or inactive is not set down.
                    if (drops[i].GetComponentInParent<Player>() != null || !drops[i].gameObject.activeInHierarchy) continue;
                    float dSq = (drops[i].transform.position - me).sqrMagnitude;
                    if (dSq < nearestSq) { nearestSq = dSq; best = drops[i].transform; }
                }

                ItemStand[] stands = Object.FindObjectsOfType<ItemStand>();
                for (int i = 0; i < stands.Length; i++)
                {
                    if (stands[i] == null) continue;
                    MeshFilter[] mfs = stands[i].GetComponentsInChildren<MeshFilter>(true);
                    for (int k = 0; k < mfs.Length; k++)
                    {
                        if (mfs[k].gameObject.name != "BelviniaModel") continue;
                        float dSq = (mfs[k].transform.position - me).sqrMagnitude;
                        if (dSq < nearestSq) { nearestSq = dSq; best = mfs[k].transform; }
                    }
                }
            }
        }
        catch (Exception e) { Logger.LogWarning("Belvinia world scan failed: " + e.Message); }

        // Only a change of head resets the cache, so steady frames keep the found MeshFilter.
        if (best != worldHead)
        {
            worldHead = best;
            if (best != null) Logger.LogInfo("Belvinia is set down near you: " + best.name);
            worldMf = null;
            // A frame of -1 matches no real mouth frame, so the next mesh update always applies.
            worldFrame = -1;
            if (worldHead != null)
            {
                MeshFilter[] mfs = worldHead.GetComponentsInChildren<MeshFilter>(true);
                for (int i = 0; i < mfs.Length; i++)
                    if (mfs[i].gameObject.name == "BelviniaModel") { worldMf = mfs[i]; break; }
            }
        }
    }

    private bool CheckHasItem(Player p)
    {
        try
        {
            Inventory inv = p.GetInventory();
            return inv != null && inv.CountItems(ItemName, -1, true) > 0;
        }
        catch (Exception) { return false; }
    }

    /// <summary>
    /// Produces a hash that depends only on the characters, so the result is the same on every
    /// machine and run.
    /// </summary>
    public static int StableHash(string str)
    {
        int a = 5381, b = a;
        // Characters go in pairs: even positions feed a and odd positions feed b, each as
        // shift-by-five plus itself, then XOR.
        for (int i = 0; i < str.Length; i += 2)
        {
            a = ((a << 5) + a) ^ str[i];
            // With an odd length the last character has no partner, so the loop stops before
            // reading past the end.
            if (i == str.Length - 1) break;
            b = ((b << 5) + b) ^ str[i + 1];
        }
        // Int arithmetic here wraps on overflow rather than throwing, since the code is not in a
        // checked context.
        return a + (b * 1566083941);
    }

    // whether an Oak at this position is one of the hollow ones. The roll is based on where the
    // tree is rather than on a dice drawn each time one is seen, so it gives the same answer
    // every time anyone walks past it.
    private static bool OakQualifies(Vector3 pos, float chance)
    {
        // Rounding to whole metres lets small float drift in a tree's position give the same
        // answer, unless it sits near a half-metre boundary.
        int tx = Mathf.RoundToInt(pos.x);
        int tz = Mathf.RoundToInt(pos.z);
        // Masking with int.MaxValue clears the sign bit, so the modulo below is always 0 to 999.
        int h = (tx * 73856093 ^ tz * 19349663) & int.MaxValue;
        // For example a chance of 0.05 gives a threshold of 50, so values 0 to 49 qualify, about
        // one oak in twenty; 1 qualifies every oak and 0 none.
        return (h % 1000) < (int)(chance * 1000f);
    }

    // the 3D model set on a qualifying oak for a player who has not found the head yet
    private void UpdatePickup()
    {
        Player p = Player.m_localPlayer;
        nearPickup = false;
        // Needs the 3D path and its material; without them no pickup is shown.
        if (p == null || !use3D || litMat == null) return;
        Vector3 me = p.transform.position;

        // figure out which oak, if any, this is: uses the tree's position itself to decide
        // rather than rolling each time the player came near one.
        if (pickup == null && Time.time >= nextScan)
        {
            // Scans at most every 4 s while no pickup exists.
            nextScan = Time.time + 4f;

            try
            {
                TreeBase[] trees = Object.FindObjectsOfType<TreeBase>();
                float bestSq = 60f * 60f;
                TreeBase best = null;
                int oakCount = 0, nearOaks = 0;
                string names = "";
                for (int i = 0; i < trees.Length; i++)
                {
                    if (trees[i] == null) continue;
                    // Builds a short list of distinct tree names, capped near 80 characters, for
                    // the log line below.
                    if (names.Length < 80 && !names.Contains(trees[i].gameObject.name))
                        names += trees[i].gameObject.name + "; ";
                    if (!trees[i].gameObject.name.StartsWith("Oak")) continue;
                    oakCount++;
                    Vector3 pos = trees[i].transform.position;
                    // Horizontal distance only, so trees on slopes are not penalised for height.
                    float sq = (new Vector3(pos.x, 0f, pos.z) - new Vector3(me.x, 0f, me.z)).sqrMagnitude;
                    if (sq < 60f * 60f) nearOaks++;
                    if (sq < bestSq && OakQualifies(pos, oakChance.Value)) { bestSq = sq; best = trees[i]; }
                }
                // Only the first six scans are logged, to keep the log short.
                if (scanLogs < 6)
                {
                    scanLogs++;
                    Logger.LogInfo("Belvinia scan: " + trees.Length + " trees, " + oakCount + " oaks, " + nearOaks +
                        " within 60 m, spawn " + (best != null) + ". Names: " + names);
                }
                if (best != null) SpawnPickup(best.transform);
            }
            catch (Exception e)
            {
                Logger.LogWarning("Belvinia oak scan failed: " + e.Message);
                // A failed scan backs off 30 s instead of 4 s.
                nextScan = Time.time + 30f;
            }
        }

        if (pickup == null) return;

        float d = Vector3.Distance(me, pickupPos);
        // Beyond 90 m the pickup is removed; a later scan places it again at the nearest
        // qualifying oak.
        if (d > 90f) { Object.Destroy(pickup); pickup = null; return; }

        nearPickup = d < 3f;

        // now and then, within earshot, the head in the tree calls out
        if (d < 12f && !Speaking() && Time.time >= nextTreeLine)
        {
            // The next call comes 20 to 34 s later, since random.Next(15) gives 0 to 14.
            nextTreeLine = Time.time + 20f + random.Next(15);
            Say("tree" + random.Next(1000), TreeLines[random.Next(TreeLines.Length)], 0f);
        }

        // The pickup key is ignored while a game UI is open.
        if (nearPickup && Input.GetKeyDown(pickupKey.Value) && !uiOpen) TakePickup(p);
    }

    private void TakePickup(Player p)
    {
        // Stays true when there is no item prefab, so the head still counts as found even with no
        // item added.
        bool added = true;
        if (itemPrefab != null)
        {
            try
            {
                ItemDrop id = itemPrefab.GetComponent<ItemDrop>();
                ItemDrop.ItemData data = id.m_itemData.Clone();
                // A clone is added so the prefab's own item data is not changed; stack and drop
                // prefab are set so the item can be dropped again.
                data.m_stack = 1;
                data.m_dropPrefab = itemPrefab;
                if (!p.GetInventory().AddItem(data))
                {
	                // With a full inventory the item is dropped 1.2 m in front of the player and 1
	                // m up instead.
	                Instantiate(itemPrefab, p.transform.position + p.transform.forward * 1.2f + Vector3.up, Quaternion.identity);
                }
            }
            catch (Exception e)
            {
                Logger.LogWarning("Belvinia could not add the item: " + e.Message);
                added = false;
            }
        }
        // On failure the pickup stays in place and found is not set, so the player can try again.
        if (!added) return;

        // Setting found makes Update's requireFind check stop offering the pickup.
        found.Value = true;
        hasItem = true;
        Object.Destroy(pickup);
        pickup = null;
        nearPickup = false;
        // Delays the first ambient hint after the discovery line.
        nextAmbient = Time.time + hintInterval.Value * CoolScale();
        Say("found", "Ha! Pried loose from an oak after all these years. Keep me in your pack and I will hang from your hip and keep you out of trouble. Mostly.", 0f);
        Logger.LogInfo("Belvinia found and picked up");
    }

    private void SpawnPickup(Transform tree)
    {
        // For example a tree at x 10, z 20 gives 70 + 60 = 130 degrees, a direction of about
        // (-0.64, 0, 0.77); a negative sum gives a negative angle, which cos and sin still handle.
        float angle = (int)(tree.position.x * 7f + tree.position.z * 3f) % 360 * Mathf.Deg2Rad;
        Vector3 dir = new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle));
        float groundY = tree.position.y;
        try
        {
            if (ZoneSystem.instance != null)
            {
                // The ground height is fetched by reflection and kept only within 3 m of the
                // tree's own height, else the tree's height stands.
                float g = HarmonyLib.Traverse.Create(ZoneSystem.instance).Method("GetGroundHeight", tree.position).GetValue<float>();
                if (g > groundY - 3f && g < groundY + 3f) groundY = g;
            }
        }
        catch (Exception) { }

        // on the curve of the trunk on this side rather than sat out in open air
        pickupCenter = new Vector3(tree.position.x, groundY + 1.5f, tree.position.z);
        pickupDir = dir;
        // The pickup sits on the trunk surface on that side, facing outward along dir.
        Vector3 pos = pickupCenter + dir * TrunkRadiusM;
        pickupPos = pos;
        pickupTree = tree;

        pickup = new GameObject("BelviniaPickup");
        pickup.transform.position = pos;
        pickup.transform.rotation = Quaternion.LookRotation(-dir, Vector3.up);
        // Never smaller than 0.3 whatever sizeMeters is.
        pickup.transform.localScale = Vector3.one * Mathf.Max(0.3f, sizeMeters.Value * 1.1f);

        MeshFilter mf = pickup.AddComponent<MeshFilter>();
        mf.sharedMesh = meshes[0];
        pickupMf = mf;
        // Set to -1 so Update's mouth-frame check assigns a mesh on the next frame.
        pickupFrame = -1;

        MeshRenderer mr = pickup.AddComponent<MeshRenderer>();
        // Two materials, one per submesh of the mouth meshes, the second being the glow.
        mr.sharedMaterials = new Material[] { litMat, glowMat };

        GameObject gl = new GameObject("BelviniaPickupGlow");
        gl.transform.SetParent(pickup.transform, false);
        // The light is a child, so destroying the pickup removes it too.
        gl.transform.localPosition = new Vector3(0f, -0.45f, -0.4f);
        Light li = gl.AddComponent<Light>();
        li.type = LightType.Point;
        li.color = new Color(1f, 0.82f, 0.25f);
        li.range = 4f;
        li.intensity = 0.8f;
        li.shadows = LightShadows.None;

        Logger.LogInfo("Belvinia is on an oak trunk at " + pos);
    }

    private void Update()
    {
        if (Input.GetKeyDown(toggleKey.Value)) visible = !visible;
        if (Input.GetKeyDown(menuKey.Value)) SetPosMenu(!posMenuOpen);
        if (posMenuOpen && Input.GetKeyDown(KeyCode.Escape)) SetPosMenu(false);
        // Published each frame from the menu state; free look is the right mouse button held while
        // the menu is open.
        MenuOpen = posMenuOpen;
        FreeLook = posMenuOpen && Input.GetMouseButton(1);

        // The inventory is checked twice a second rather than every frame.
        if (Time.time >= nextItemCheck)
        {
            nextItemCheck = Time.time + 0.5f;
            Player lp = Player.m_localPlayer;
            hasItem = lp != null && CheckHasItem(lp);
        }

        // finds the player's own Belvinia head in the world near them, and runs the head talk
        if (Time.time >= nextWorldScan)
        {
            nextWorldScan = Time.time + 1f;
            Player lp = Player.m_localPlayer;
            if (lp != null)
            {
                ScanWorldHead(lp);
                // ScanWorldHead runs first, so TickTalk and the later draws see the current
                // worldHead.
                TickTalk(lp);
            }
            else { worldHead = null; heads.Clear(); }
        }

        // swaps the oak pickup's mesh for the current mouth frame as it shifts
        if (pickup != null && pickupMf != null && meshes[0] != null)
        {
            int f = MouthFrame();
            if (f != pickupFrame)
            {
                pickupFrame = f;
                pickupMf.sharedMesh = meshes[f];
            }
        }

        UpdateHeads();
        UpdateBlips();
        if (Owned) Reactions();
        ApplyTint();

        if (Time.time >= nextUiCheck)
        {
            // UI state is refreshed four times a second and read by the pickup key check.
            nextUiCheck = Time.time + 0.25f;
            uiOpen = UiOpenNow();
        }

        // The pickup is only offered while the head has not been found or carried; otherwise any
        // spawned one is removed.
        if (requireFind.Value && use3D && !found.Value && !hasItem)
        {
            UpdatePickup();
        }
        else if (pickup != null)
        {
            Object.Destroy(pickup);
            pickup = null;
            nearPickup = false;
        }

        // Everything below needs either a carried head or one set down nearby.
        if (!Owned && worldHead == null) return;

        if (Input.GetKeyDown(askKey.Value) && Player.m_localPlayer != null)
        {
            // Asking resets the ambient timer so the automatic hint does not follow right after.
            nextAmbient = Time.time + hintInterval.Value * CoolScale();
            Ambient();
        }

        if (Time.time >= nextTick)
        {
            nextTick = Time.time + 1f;
            Tick();
        }
    }

    private void BuildStyles()
    {
        // Scale is clamped to 0.5 to 5; for example 1.5 gives a bubble size of 24 and a name size
        // of 20, as 19.5 rounds to the even 20.
        float s = Mathf.Clamp(textScale.Value, 0.5f, 5f);
        bubbleStyle = new GUIStyle(GUI.skin.label)
        {
            font = font,
            fontSize = Mathf.RoundToInt(16f * s),
            wordWrap = true
        };
        bubbleStyle.normal.textColor = Color.white;
        nameStyle = new GUIStyle(bubbleStyle)
        {
            fontSize = Mathf.RoundToInt(13f * s),
            fontStyle = FontStyle.Bold,
            wordWrap = false
        };
        nameStyle.normal.textColor = gold;
    }

    /// <summary>
    /// Draws the 2D head beside the player and returns its top-centre for the bubble, or false when
    /// the sprite is missing or the point is behind the camera.
    /// </summary>
    private bool Draw2D(Camera cam, Player p, out float cx, out float top)
    {
        cx = 0f;
        top = 0f;
        Texture2D tex;
        if (!sprites.TryGetValue("belvinia0", out tex)) return false;

        float sideSign = (side.Value == "Left") ? -1f : 1f;
        // 0.95 m up and 0.28 m to the chosen side of the player.
        Vector3 headPos = p.transform.position + Vector3.up * 0.95f + p.transform.right * (0.28f * sideSign);
        Vector3 sp = cam.WorldToScreenPoint(headPos);
        if (sp.z < 0.3f) return false;

        // Pixels per metre at that depth; for example a 1080 px screen, depth 3 and a 60 degree
        // field give about 312, so a 0.3 m head is about 94 px tall and 78 px wide.
        float scale = Screen.height / (2f * sp.z * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad));
        float h = Mathf.Clamp(sizeMeters.Value * scale, 28f, 160f);
        float w = h * 40f / 48f;

        cx = sp.x;
        top = Screen.height - sp.y;

        bool speaking = Speaking();
        Texture2D face;
        // A missing frame sprite falls back to the first one.
        if (!sprites.TryGetValue("belvinia" + MouthFrame(), out face)) face = tex;

        Matrix4x4 prev = GUI.matrix;
        float wobble = Mathf.Sin(Time.time * 2f) * 4f;
        // Rotates by up to 4 degrees each way around the top centre; the matrix is restored after
        // drawing.
        GUIUtility.RotateAroundPivot(wobble, new Vector2(cx, top));
        // Glow alpha swings between 0.12 and 0.32, with 0.22 more while speaking.
        float breath = 0.22f + 0.10f * Mathf.Sin(Time.time * 2.2f) + (speaking ? 0.22f : 0f);
        float gs = h * 1.9f;
        GUI.color = new Color(1f, 0.82f, 0.25f, breath);
        GUI.DrawTexture(new Rect(cx - gs / 2f, top + h * 0.5f - gs / 2f, gs, gs), glowTex);
        GUI.color = new Color(0f, 0f, 0f, 0.4f);
        // A 40 percent black copy offset by 3 px gives a drop shadow under the face.
        GUI.DrawTexture(new Rect(cx - w / 2f + 3f, top + 3f, w, h), face);
        GUI.color = Color.white;
        GUI.DrawTexture(new Rect(cx - w / 2f, top, w, h), face);
        GUI.matrix = prev;
        return true;
    }

    private void DrawBubble(float cx, float top)
    {
        // Shows nothing when not speaking or the hint text is empty.
        if (!Speaking() || hintText.Length == 0) return;
        DrawBubbleText(cx, top, hintText, hintStart, speakDuration);
    }
}
