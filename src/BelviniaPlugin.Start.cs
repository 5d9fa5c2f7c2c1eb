/*
 * Starts the plugin and declares the state the other parts share. Awake binds every setting,
 * builds the 3D head (or notes that the 2D overlay is used instead), makes the bubble, border and
 * glow textures and the 2D placeholder sprites, and patches the game: postfixes through PatchPost
 * and one prefix for the mouse capture. HornSeg and Rope add the horn and cord shapes the head
 * mesh is built from. LoadSeen and SaveSeen keep the biomes each player has visited in a small
 * file beside the config, so a first-visit tip is not repeated on the next start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

[BepInPlugin("belvinia.head", "Belvinia", "1.0.0")]
public partial class BelviniaPlugin : BaseUnityPlugin
{
    public static BelviniaPlugin Instance;
    public static bool MenuOpen, FreeLook;
    public GameObject itemPrefab;

    // Palette cells: horn bone, ring gold, horn tip, rope and rope ends.
    const int PHorn = 11, PRing = 10, PHornTip = 12, PRope = 13, PRopeDark = 14;
    const float WallUpM = 0.024f, WallInM = 0.05f, StandLiftM = 0.1f, TrunkRadiusM = 0.45f, TexelsPerMeter = 64f;
    const string ItemName = "Belvinia's head", ItemPrefabName = "BelviniaHead";

    /// <summary>Carried in the inventory, or finding it first is not required, or there is no 3D head to find.</summary>
    bool Owned { get { return hasItem || !requireFind.Value || !use3D; } }

    ConfigEntry<float> offX, offY, offZ, leanBack, leanOut, sizeMeters, swingStrength;
    ConfigEntry<float> bubbleX, bubbleY, bubbleOpacity, textScale, soundVol, chattiness, tintHue, tintAmt;
    ConfigEntry<float> minGap, hintInterval, oakChance;
    ConfigEntry<string> facing, side, rudeLevel, address;
    ConfigEntry<bool> soundOn, killTalk, battleTalk, reactTalk, groupQuiet, tips, banter, sass, jokes;
    ConfigEntry<bool> chatAnswers, headTalk, glowLight, requireFind, found;
    ConfigEntry<KeyCode> toggleKey, menuKey, askKey, pickupKey;

    bool use3D = true;
    bool activityWarned, airborne, anchorValid, audioFailed, bedNow, equipInit, faceInit, forgeInit, grappleWas, hasItem,
        inCombat, lookupWarned, nearCrop, nearPickup, nearSmelter, posMenuOpen, rodWas, sleptThisBed, uiOpen, voiceLoaded,
        wasAttack, wasBed, wasBoil, wasBurning, wasInterior, wasNight, wasOnShip, wasSitting, wasStagger, weaponInit;
    float airTop, burnStart, deathTime, idleSince, lastCombatSeen, lastHpTime, pitch, pitchVel, roll, rollVel, speakDuration;
    float nextActivityScan, nextAmbient, nextBattleLine, nextBedScan, nextEnemyLine, nextForgeScan, nextHeadTalk, nextIdleScan,
        nextItemCheck, nextKillLine, nextPairTalk, nextPetLine, nextReact, nextRemoteScan, nextScan, nextTamedLine, nextTamedScan,
        nextTick, nextTreeLine, nextUiCheck, nextWorldScan;
    int forgeLogs, idleStage, nearPlayers, scanLogs, skelLogs, visualLogs;
    string pendingDeath, pendingKiller;
    Vector3 idleAnchor, lastAnchor, lastReactPos, pickupCenter, pickupDir, pickupPos;
    Transform hip, worldHead, pickupTree;
    Player boundPlayer;
    GameObject root, pickup, itemHolder;
    MeshFilter meshFilter, pickupMf, worldMf;
    Material litMat, glowMat;
    Light glow;
    Texture2D palette, glowTex, bubbleTex, borderTex;
    Font font;
    GUIStyle bubbleStyle, nameStyle, menuLabel, menuValue, menuTitle, menuBtn;
    object blipClip;
    Component blipSrc;
    PropertyInfo blipPitch;
    MethodInfo blipPlay;
    // Knowledge built on first use; null means not built yet.
    List<Conv> kConv;
    List<KeyValuePair<string, GameObject>> kItems, kCreatures, kPieces;
    Dictionary<string, List<string>> srcDrop, srcPick, srcNode, srcShop, srcMade;
    static Type locType;
    static MethodInfo locMethod;
    static object locInstance;

    private void Awake()
    {
        Instance = this;
        offX = Config.Bind("Position", "Left / right", 0.22f, "Sideways from the hip, toward the chosen side (m)");
        offY = Config.Bind("Position", "Up / down", -0.05f, "Up from the hip (m)");
        offZ = Config.Bind("Position", "Forward / back", 0f, "Forward from the hip (m)");
        leanBack = Config.Bind("Position", "Lean back", 10f, "Resting pitch (degrees)");
        leanOut = Config.Bind("Position", "Lean out", 8f, "Resting roll away from the body (degrees)");
        sizeMeters = Config.Bind("Position", "Size", 0.3f, "Head height (m)");
        swingStrength = Config.Bind("Position", "Swing", 1f, "How far the head swings as you move");
        facing = Config.Bind("Position", "Facing", "Front", "Front, Back, Outward or Camera");
        side = Config.Bind("Position", "Hip", "Right", "Right or Left");
        bubbleX = Config.Bind("Bubble", "Bubble left / right", 0f, "Bubble offset (px)");
        bubbleY = Config.Bind("Bubble", "Bubble up / down", 0f, "Bubble offset, positive is higher (px)");
        bubbleOpacity = Config.Bind("Bubble", "Bubble solidity", 0.85f, "0 = clear; below 0.75 the text is outlined");
        textScale = Config.Bind("Bubble", "Text size", 1f, "Bubble text scale, 0.5 to 5");
        soundOn = Config.Bind("Voice", "Voice blips", true, "Blips while a line types out");
        soundVol = Config.Bind("Voice", "Volume", 0.5f, "Blip volume, 0 to 1");
        chattiness = Config.Bind("Talk", "Chattiness", 0.5f, "0 = rarely talks, 1 = often");
        minGap = Config.Bind("Talk", "Gap between remarks", 40f, "Seconds between lines other than survival warnings");
        hintInterval = Config.Bind("Talk", "Idle line interval", 600f, "Seconds between idle lines");
        killTalk = Config.Bind("Talk", "Remarks on kills", true, "Comment on your kills");
        battleTalk = Config.Bind("Talk", "Remarks when a fight starts", true, "Comment when enemies come at you");
        reactTalk = Config.Bind("Talk", "Reactions", true, "React to dungeons, boats, falls and new gear");
        groupQuiet = Config.Bind("Talk", "Quieter when friends are near", true, "Talk less with other players close by");
        rudeLevel = Config.Bind("Talk", "Insults when you die", "Ribbing", "Off, Ribbing or Rude");
        address = Config.Bind("Talk", "He calls you", "Name", "Name, Brother, Sister or Big Papa");
        tips = Config.Bind("Talk", "Tips", true, "Survival warnings, biome tips and remarks on what you do");
        banter = Config.Bind("Talk", "Banter", true, "Idle banter");
        sass = Config.Bind("Talk", "Sass", true, "Smart remarks");
        jokes = Config.Bind("Talk", "Jokes", true, "Bad jokes");
        chatAnswers = Config.Bind("Talk", "Chat answers", true, "Answer chat lines that name her");
        headTalk = Config.Bind("Talk", "Head talk", true, "Heads set down talk, say goodbye and remark on kills and pets");
        tintHue = Config.Bind("Look", "Colour", 0f, "Tint hue, 0 to 1");
        tintAmt = Config.Bind("Look", "Colour strength", 0f, "Tint strength, 0 = normal");
        glowLight = Config.Bind("Look", "Glow light", true, "A soft light on the head");
        requireFind = Config.Bind("Find", "Require find", true, "The head must first be found in an oak");
        found = Config.Bind("Find", "Found", false, "The head has been found");
        oakChance = Config.Bind("Find", "Oak chance", 0.05f, "Share of oaks that hold the head, 0 to 1");
        toggleKey = Config.Bind("Keys", "Show / hide", KeyCode.F7, "Shows or hides the head and bubble");
        menuKey = Config.Bind("Keys", "Menu", KeyCode.F8, "Opens the settings menu");
        askKey = Config.Bind("Keys", "Ask", KeyCode.F9, "Asks for a tip, a hint or a joke");
        pickupKey = Config.Bind("Keys", "Take", KeyCode.E, "Takes the head from the oak");

        Create3D();
        bubbleTex = SolidTex(new Color(0.08f, 0.06f, 0.05f, 0.92f));
        borderTex = SolidTex(gold);
        glowTex = new Texture2D(32, 32, TextureFormat.RGBA32, false);
        for (int x = 0; x < 32; x++)
            for (int y = 0; y < 32; y++)
            {
                // Soft round spot: full in the middle, clear at the edge.
                float d = new Vector2(x - 15.5f, y - 15.5f).magnitude / 16f;
                glowTex.SetPixel(x, y, new Color(1f, 1f, 1f, Mathf.Clamp01(1f - d) * Mathf.Clamp01(1f - d)));
            }
        glowTex.Apply();
        // Blank placeholders for the three mouth frames of the 2D head.
        for (int f = 0; f < 3; f++) sprites["belvinia" + f] = new Texture2D(40, 48, TextureFormat.RGBA32, false);

        Harmony h = new Harmony(Info.Metadata.GUID);
        PatchPost(h, typeof(ObjectDB), "Awake", "ObjectDBPost");
        PatchPost(h, typeof(ObjectDB), "CopyOtherDB", "ObjectDBPost");
        PatchPost(h, typeof(ZNetScene), "Awake", "ZNetScenePost");
        PatchPost(h, typeof(Character), "OnDeath", "DeathPost");
        PatchPost(h, typeof(Humanoid), "BlockAttack", "BlockPost");
        PatchPost(h, typeof(Chat), "SendText", "ChatSentPost");
        PatchPost(h, typeof(PlayerController), "TakeInput", "TakeInputPost");
        MethodInfo capture = AccessTools.Method(typeof(GameCamera), "UpdateMouseCapture");
        if (capture != null) h.Patch(capture, prefix: new HarmonyMethod(typeof(BelviniaPatches).GetMethod("CapturePrefix")));
        Logger.LogInfo("Belvinia " + Info.Metadata.Version + " loaded (" + (use3D ? "3D head" : "2D overlay") + ")");
    }

    static Texture2D SolidTex(Color c)
    {
        Texture2D t = new Texture2D(1, 1, TextureFormat.RGBA32, false);
        t.SetPixel(0, 0, c);
        t.Apply();
        return t;
    }

    /// <summary>A tapering four-sided horn piece from a, where it is radius wide, to its tip at b.</summary>
    void HornSeg(PolyBuilder p, Vector3 a, Vector3 b, float radius, int color)
    {
        Vector3 dir = (b - a).normalized;
        Vector3 ax = Vector3.Cross(dir, Mathf.Abs(dir.y) < 0.9f ? Vector3.up : Vector3.right).normalized;
        p.Pyramid(b, a, ax, radius, Vector3.Cross(dir, ax), radius, color);
    }

    /// <summary>A thin square cord from a to b in the rope colour.</summary>
    void Rope(PolyBuilder p, Vector3 a, Vector3 b, float radius)
    {
        Vector3 d = b - a;
        p.Box((a + b) * 0.5f, new Vector3(radius, radius, d.magnitude * 0.5f), Quaternion.LookRotation(d, Vector3.up), PRope);
    }

    string SeenFile() { return Path.Combine(Paths.ConfigPath, "belvinia_seen.txt"); }

    /// <summary>Loads the biomes this player has seen, once per player name; lines are "name\tbiome,biome".</summary>
    void LoadSeen(Player p)
    {
        string who = p.GetPlayerName() ?? "";
        if (who == seenLoadedFor) return;
        seenLoadedFor = who;
        seenBiomes = new HashSet<string>();
        try
        {
            if (!File.Exists(SeenFile())) return;
            foreach (string line in File.ReadAllLines(SeenFile()))
            {
                string[] parts = line.Split('\t');
                if (parts.Length == 2 && parts[0] == who)
                    seenBiomes.UnionWith(parts[1].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }
        catch (Exception e) { Logger.LogWarning("Belvinia could not read the seen biomes: " + e.Message); }
    }

    /// <summary>Rewrites this player's line of the seen-biomes file, keeping the other players' lines.</summary>
    void SaveSeen(Player p)
    {
        string who = p.GetPlayerName() ?? "";
        try
        {
            List<string> lines = new List<string>();
            if (File.Exists(SeenFile()))
                foreach (string line in File.ReadAllLines(SeenFile()))
                    if (!line.StartsWith(who + "\t")) lines.Add(line);
            lines.Add(who + "\t" + string.Join(",", seenBiomes));
            Directory.CreateDirectory(Paths.ConfigPath);
            File.WriteAllLines(SeenFile(), lines);
        }
        catch (Exception e) { Logger.LogWarning("Belvinia could not save the seen biomes: " + e.Message); }
    }
}
