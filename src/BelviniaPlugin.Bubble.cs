/*
 * Draws the companion head's speech bubble on every GUI pass. OnGUI decides whether anything shows
 * and finds a screen point, either by projecting a world position or from the 2D overlay, then
 * hands it to the bubble drawing. DrawBubbleText types out the current hint, sizes the box and
 * keeps it on screen, fades it near the end of the speaking time and outlines the text when the
 * box is faint. When the head is not owned, a centred prompt with the pickup key appears near a
 * pickup. Styles are built on first use, and the fields below hold state that these draws and
 * other parts of the class share.
 */
using System;
using System.Collections.Generic;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

public partial class BelviniaPlugin : BaseUnityPlugin
{
    void DrawBubbleText(float cx, float top, string hintText, float hintStart, float speakDuration)
    {
        // Draws nothing for an empty hint or once the speaking time has passed, so a stale hint
        // vanishes without being cleared.
        if (hintText.Length == 0 || Time.time - hintStart >= speakDuration) return;
        float e = Time.time - hintStart;
        // Types 38 characters per second; for example, after 0.5 s it shows (int)19 = 19
        // characters, capped at the hint's length.
        int shown = Mathf.Min(hintText.Length, (int)(e * 38f));
        string display = hintText.Substring(0, shown);

        float scale = Mathf.Clamp(textScale.Value, 0.5f, 5.0f);
        float bw = Mathf.Min(320f * scale, Screen.width * 0.6f);
        float innerPad = 12f * scale;        // text padding inside the box
        float nameH = 20f * scale;
        float textW = bw - innerPad * 2;
        // Height is measured on the full hint, not the typed part, so the box keeps one size while
        // the text appears.
        float textH = bubbleStyle.CalcHeight(new GUIContent(hintText), textW);
        float bh = textH + nameH + innerPad * 2 + 4f * scale;

        float bx = cx - bw / 2f + bubbleX.Value;
        // The box sits 14 px above top; a positive bubbleY lifts it higher.
        float by = top - bh - 14f - bubbleY.Value;
        // Keeps a 10 px margin on every side; the width cap of 60% of the screen leaves room for
        // this clamp horizontally.
        bx = Mathf.Clamp(bx, 10, Screen.width - bw - 10);
        by = Mathf.Clamp(by, 10, Screen.height - bh - 10);

        // Fade out over the last 0.6s of the speak duration.
        float fade = Mathf.Clamp01((speakDuration - e) / 0.6f);
        float opacity = Mathf.Clamp01(bubbleOpacity.Value);
        // The box alpha multiplies fade by opacity, while the text later uses fade alone, so a
        // faint box still carries fully visible text.
        GUI.color = new Color(1f, 1f, 1f, fade * opacity);

        GUI.DrawTexture(new Rect(bx - 2, by - 2, bw + 4, bh + 4), borderTex);
        GUI.DrawTexture(new Rect(bx, by, bw, bh), bubbleTex);

        Rect nameRect = new Rect(bx + innerPad, by + innerPad * 0.6f, textW, nameH);
        Rect msgRect = new Rect(bx + innerPad, by + innerPad * 0.6f + nameH, textW, textH + 8f);

        // Black outline around the text when the bubble is faint.
        bool black = opacity < 0.75f;
        if (black)
        {
            // The styles are shared fields, so their colours are saved here and restored after the
            // black copies are drawn.
            Color oldN = nameStyle.normal.textColor, oldM = bubbleStyle.normal.textColor;
            nameStyle.normal.textColor = Color.black; bubbleStyle.normal.textColor = Color.black;
            GUI.color = new Color(1f, 1f, 1f, fade);
            // Four diagonal copies at offset o, at least 1 px, form the outline; at scale 2, o is
            // 3 px.
            float o = Mathf.Max(1f, 1.5f * scale);
            for (int dx = -1; dx <= 1; dx += 2)
                for (int dy = -1; dy <= 1; dy += 2)
                {
                    GUI.Label(new Rect(nameRect.x + dx * o, nameRect.y + dy * o, nameRect.width, nameRect.height), "BELVINIA", nameStyle);
                    GUI.Label(new Rect(msgRect.x + dx * o, msgRect.y + dy * o, msgRect.width, msgRect.height), display, bubbleStyle);
                }
            nameStyle.normal.textColor = oldN; bubbleStyle.normal.textColor = oldM;
        }

        GUI.color = new Color(1f, 1f, 1f, fade);
        GUI.Label(nameRect, "BELVINIA", nameStyle);
        GUI.Label(msgRect, display, bubbleStyle);
        // Resets the tint so GUI drawn afterwards is not faded.
        GUI.color = Color.white;
    }

    void OnGUI()
    {
        // The position menu draws even when the bubble is hidden, but never while uiOpen is set.
        if (posMenuOpen && !uiOpen) DrawPosMenu();
        if (!visible || uiOpen) return;
        Player p = Player.m_localPlayer;
        if (p == null) return;
        DrawHeadBubbles();
        if (!Owned)
        {
            // Not your head: tell you how to take it.
            if (nearPickup && use3D)
            {
                if (bubbleStyle == null) BuildStyles();
                // Works on a copy so centring the prompt leaves nameStyle's alignment unchanged.
                GUIStyle pick = new GUIStyle(nameStyle);
                pick.alignment = TextAnchor.MiddleCenter;
                GUI.Label(new Rect(0, Screen.height * 0.62f, Screen.width,
                    60f * Mathf.Clamp(textScale.Value, 1f, 3f)), "[" + pickupKey.Value + "]  Take the head from the trunk", pick);
            }
            // A world head takes precedence over the pickup when both exist.
            Vector3 wp = Vector3.zero; bool have = false;
            if (worldHead != null) { wp = worldHead.position; have = true; }
            else if (pickup != null) { wp = pickup.transform.position; have = true; }
            if (have && use3D)
            {
                Camera cam0 = Camera.main;
                if (cam0 != null)
                {
                    Vector3 sp0 = cam0.WorldToScreenPoint(wp + Vector3.up * 0.30f);
                    // A z value above 0.3 means the point lies in front of the camera; points
                    // behind it would otherwise project to mirrored screen positions.
                    if (sp0.z > 0.3f)
                    {
                        if (bubbleStyle == null) BuildStyles();
                        // Screen points count y upward and GUI rects count downward, hence the
                        // flip.
                        DrawBubble(sp0.x, Screen.height - sp0.y);
                    }
                }
            }
            return;
        }
        Camera cam = Camera.main;
        if (cam == null) return;
        if (bubbleStyle == null) BuildStyles();
        float x, y;
        if (use3D)
        {
            if (root == null || !root.activeInHierarchy) return;
            Vector3 sp = cam.WorldToScreenPoint(root.transform.position);
            if (sp.z < 0.3f) return;
            x = sp.x;
            y = Screen.height - sp.y;
        }
        else
        {
            // When Draw2D reports no position, nothing is drawn this frame.
            if (!Draw2D(cam, p, out x, out y)) return;
        }
        DrawBubble(x, y);
    }


    string lastLoggedWeapon = "";
    string lastWeapon = "";
    // ---------------- 2D overlay (fallback) ----------------
    Dictionary<string, Texture2D> sprites = new Dictionary<string, Texture2D>();
    Mesh[] meshes = new Mesh[3];
    int currentFrame = -1;
    Quaternion faceRot = Quaternion.identity;
    System.Random random = new System.Random();

    // ---------------- world/env ----------------
    bool visible = true;
    int worldFrame = -1;

    readonly List<HeadRec> heads = new List<HeadRec>();
    readonly List<Sched> sched = new List<Sched>();
    readonly Dictionary<string, RemoteRec> remotes = new Dictionary<string, RemoteRec>();
    int pickupFrame = -1;

    // ---------------- hint atlas ----------------
    string hintText = "";

    // Speech state
    float hintStart = -999f;
    /// <summary>
    /// Starting at -999 makes any elapsed-time check treat the last hint as long past.
    /// </summary>
    float lastAnyHint = -999f;

    Dictionary<string, float> lastShown = new Dictionary<string, float>();

    HashSet<string> seenBiomes = new HashSet<string>();
    string lastBiome = "";

    string seenLoadedFor = "";

    readonly Color gold = new Color(0.95f, 0.80f, 0.30f);

    // ---------------- companions ----------------
    readonly Dictionary<Player, RemoteView> remoteViews = new Dictionary<Player, RemoteView>();
    readonly List<Player> remoteCarriers = new List<Player>();

    // ---------------- head color tint ----------------
    string curLand = "";

    // Last-applied tint input.
    float lastTintHue = -1f, lastTintAmt = -1f;

    readonly HashSet<string> equippedSeen = new HashSet<string>();

    float lastHp = -1f;

    Dictionary<ItemDrop.ItemData, InvSnap> forgeSnap = new Dictionary<ItemDrop.ItemData, InvSnap>();

    string spokenWeapon = "";
    readonly BlipState hintBlip = new BlipState();
    readonly List<object> voiceClips = new List<object>();
}
