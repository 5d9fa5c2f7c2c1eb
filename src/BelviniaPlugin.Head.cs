/*
 * Builds a procedural low-poly head mesh in three mouth variants and a seeded pixel palette
 * texture, then keeps the head at the local player's hip. Create3D must run first: it makes the
 * palette, the two materials, the three meshes and the root object, which LateUpdate then moves
 * each frame. LateUpdate uses a damped spring on pitch and roll, driven by how fast the hip anchor
 * moves, and eases the facing toward the chosen direction. UpdateRemoteViews repeats that math for
 * nearby flagged players, each with its own RemoteView state. A small GUI helper set edits float
 * config entries live and defers saving until the menu closes.
 */
using System;
using System.Collections.Generic;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

// Companion head that follows the player's hip, swings with movement and
// switches mouth frames while speaking.
public partial class BelviniaPlugin : BaseUnityPlugin
{
    /// <summary>
    /// Builds one head mesh for a mouth frame (0, 1 or 2); only the mouth box differs between
    /// frames. Everything else comes out identical each time, so the three results can be swapped
    /// on a MeshFilter without visible jumps.
    /// </summary>
    private Mesh BuildBelviniaMesh(int mouth)
    {
        var p = new PolyBuilder();
        Quaternion rid = Quaternion.identity;
        p.Ellipsoid(new Vector3(0f, -0.44f, 0f), new Vector3(0.195f, 0.225f, 0.185f), 2, 0, 1, 7);
        // Runs twice, with sgn at -1 and then 1, so each part below is placed once per side,
        // mirrored across x = 0 by multiplying its x by s.
        for (int sgn = -1; sgn <= 1; sgn += 2)
        {
            float s = sgn;
            p.Ellipsoid(new Vector3(s * 0.19f, -0.44f, 0.03f), new Vector3(0.03f, 0.06f, 0.04f), 1, 1, 0, 5);
            p.Pyramid(new Vector3(s * 0.285f, -0.52f, 0.075f), new Vector3(s * 0.2f, -0.44f, 0.03f), Vector3.forward, 0.03f, Vector3.up, 0.05f, 0);
            p.Ellipsoid(new Vector3(s * 0.1f, -0.47f, -0.155f), new Vector3(0.07f, 0.045f, 0.05f), 1, 0, 1, 4);
            p.Octa(new Vector3(s * 0.088f, -0.272f, -0.105f), new Vector3(0.047f, 0.02f, 0.047f), rid, PHornTip);
            HornSeg(p, new Vector3(s * 0.085f, -0.275f, -0.105f), new Vector3(s * 0.145f, -0.150f, -0.09f), 0.04f, PHorn);
            HornSeg(p, new Vector3(s * 0.125f, -0.190f, -0.100f), new Vector3(s * 0.168f, -0.095f, -0.04f), 0.026f, PHorn);
            HornSeg(p, new Vector3(s * 0.158f, -0.115f, -0.060f), new Vector3(s * 0.168f, -0.065f, 0.04f), 0.014f, PHornTip);
            // The brow box tilt is also multiplied by s, so the two brows slant in mirror image.
            p.Box(new Vector3(s * 0.072f, -0.322f, -0.165f), new Vector3(0.048f, 0.014f, 0.016f), Quaternion.Euler(0f, 0f, s * 14f), 1);
            p.Box(new Vector3(s * 0.070f, -0.346f, -0.170f), new Vector3(0.03f, 0.006f, 0.012f), rid, 1);
            p.Octa(new Vector3(s * 0.032f, -0.415f, -0.200f), new Vector3(0.018f, 0.014f, 0.016f), rid, 1);
            // Glowing gem, drawn in the unlit submesh.
            p.Octa(new Vector3(s * 0.070f, -0.365f, -0.168f), new Vector3(0.024f, 0.02f, 0.016f), rid, 4, true);
            p.Pyramid(new Vector3(s * 0.200f, -0.58f, -0.120f), new Vector3(s * 0.030f, -0.51f, -0.175f), Vector3.up, 0.03f, Vector3.forward, 0.03f, 2);
            HornSeg(p, new Vector3(s * 0.190f, -0.585f, -0.120f), new Vector3(s * 0.235f, -0.545f, -0.090f), 0.018f, 3);
            p.Pyramid(new Vector3(s * 0.065f, -0.97f, -0.060f), new Vector3(s * 0.065f, -0.74f, -0.060f), Vector3.right, 0.050f, Vector3.forward, 0.050f, 2);
            p.Pyramid(new Vector3(s * 0.120f, -0.94f, -0.050f), new Vector3(s * 0.120f, -0.72f, -0.050f), Vector3.right, 0.060f, Vector3.forward, 0.060f, 3);
            p.Octa(new Vector3(s * 0.120f, -0.870f, -0.050f), new Vector3(0.026f, 0.02f, 0.026f), rid, PRing);
        }
        p.Pyramid(new Vector3(0f, -0.39f, -0.250f), new Vector3(0f, -0.42f, -0.19f), Vector3.right, 0.028f, Vector3.up, 0.04f, 1);
        p.Ellipsoid(new Vector3(0f, -0.64f, -0.05f), new Vector3(0.19f, 0.24f, 0.15f), 2, 2, 3, 5);
        p.Pyramid(new Vector3(0f, -0.99f, -0.06f), new Vector3(0f, -0.76f, -0.06f), Vector3.right, 0.12f, Vector3.forward, 0.09f, 2);
        p.Octa(new Vector3(0f, -0.900f, -0.06f), new Vector3(0.030f, 0.024f, 0.030f), rid, PRing);
        // Mouth opening, taller for each mouth frame.
        float[] mouthH = { 0.008f, 0.024f, 0.04f };
        // The box center drops 0.008 per frame while its height grows from mouthH, so the top edge
        // stays roughly put and the opening widens downward; frame 2 is centered at -0.561. A
        // mouth value outside 0..2 throws on mouthH.
        p.Box(new Vector3(0f, -0.545f - mouth * 0.008f, -0.178f), new Vector3(0.05f, mouthH[mouth], 0.018f), rid, 5);
        for (int i = 0; i < 10; i++)
        {
            // Spreads ten leaves evenly around a full circle; a is the angle of leaf i in
            // radians.
            float a = i / 10f * 2f * Mathf.PI;
            // The ring is an ellipse, 0.18 wide by 0.125 deep, centered at z = -0.05. The Sin(i *
            // 1.7) term gives each leaf a fixed small height jitter of at most 0.012, so the same
            // mesh comes out on every build.
            Vector3 fc = new Vector3(Mathf.Cos(a) * 0.18f, -0.86f + Mathf.Sin(i * 1.7f) * 0.012f, -0.05f + Mathf.Sin(a) * 0.125f);
            Quaternion q = Quaternion.Euler(0f, -a * Mathf.Rad2Deg, 0f) * Quaternion.Euler(0f, 0f, (i % 2 == 0) ? 25f : -25f);
            p.Octa(fc, new Vector3(0.07f, 0.027f, 0.045f), q, (i % 2 == 0) ? 6 : 7);
        }
        // Four berries around the ring, each between the leaf centers.
        for (int b = 0; b < 4; b++)
        {
            // The half-step offset puts berry 0 at 45 degrees, then 135, 225 and 315.
            float a = (b + 0.5f) / 4f * 2f * Mathf.PI;
            Vector3 ob = new Vector3(Mathf.Cos(a) * 0.18f, -0.830f, -0.05f + Mathf.Sin(a) * 0.125f);
            p.Berry(ob, 0.024f, 8);
        }
        p.Shift(new Vector3(0f, -0.1f, 0f));
        p.Box(new Vector3(0f, -0.030f, 0f), new Vector3(0.012f, 0.03f, 0.012f), rid, 9);
        p.Box(new Vector3(0f, -0.070f, 0f), new Vector3(0.034f, 0.02f, 0.014f), rid, PRing);
        Vector3 rh = new Vector3(0f, -0.10f, 0f);
        p.Octa(rh, new Vector3(0.024f, 0.024f, 0.024f), rid, PRope);
        for (int sgn = -1; sgn <= 1; sgn += 2)
        {
            Vector3 tx = new Vector3(sgn * 0.1465f, -0.2425f, -0.07f);
            Rope(p, rh, tx, 0.008f);
            p.Octa(tx, new Vector3(0.032f, 0.013f, 0.032f), rid, PRopeDark);
        }
        Vector3 mid = new Vector3(0f, -0.28f, 0.06f), lo = new Vector3(0f, -0.37f, 0.125f), cy = new Vector3(0f, -0.48f, 0.19f);
        Rope(p, rh, mid, 0.008f); Rope(p, mid, lo, 0.008f); Rope(p, lo, cy, 0.008f);
        p.Octa(cy, new Vector3(0.026f, 0.026f, 0.016f), rid, PRing);
        // Packs the builder's lists into a Unity mesh. Submesh 0 takes the main triangles and
        // submesh 1 the glow triangles, in the same order as the two materials assigned in
        // Create3D.
        var m = new Mesh();
        m.name = "BelviniaPoly";
        m.SetVertices(p.verts);
        m.SetNormals(p.norms);
        m.SetUVs(0, p.uvs);
        m.subMeshCount = 2;
        m.SetTriangles(p.main, 0);
        m.SetTriangles(p.glow, 1);
        m.RecalculateBounds();
        return m;
    }

    /// <summary>
    /// Converts 0–255 channel values to Unity's 0–1 range, always fully opaque.
    /// </summary>
    private static Color Rgb(int r, int g, int b) { return new Color(r / 255f, g / 255f, b / 255f, 1f); }

    /// <summary>
    /// Paints a 256x16 strip of sixteen 16x16 cells, one flat color each, with a texture pattern
    /// chosen per cell by rule. Every cell seeds its own System.Random with 900 + c*31, so the
    /// texture is identical on every run. All draws come from that one generator in a fixed order,
    /// so adding or moving a NextDouble call changes every later pixel of that cell.
    /// </summary>
    private Texture2D MakePalette()
    {
        // The flat colors plus per-cell shading rules.
        Color[] gem = {
            Rgb(226, 112, 120),
            Rgb(184, 72, 88),
            Rgb(236, 238, 246),
            Rgb(186, 192, 212),
            Rgb(255, 214, 40),
            Rgb(60, 20, 25),
            Rgb(70, 130, 60),
            Rgb(115, 175, 85),
            Rgb(200, 40, 50),
            Rgb(120, 80, 40),
            Rgb(225, 185, 65),
            Rgb(244, 242, 232),
            Rgb(214, 210, 196),
            Rgb(160, 114, 62),
            Rgb(112, 78, 44)
        };
        // One rule per cell; gem has only 15 colors, so cell 15 is plain white with rule 0, which
        // means noise only.
        int[] rule = { 1, 1, 2, 2, 5, 0, 4, 4, 0, 3, 6, 7, 7, 3, 3, 0 };
        // One 16x16 cell per color.
        var tex = new Texture2D(256, 16, TextureFormat.RGBA32, false);
        for (int c = 0; c < 16; c++)
        {
            // Cells past the end of gem fall back to white instead of indexing out of range.
            Color col = (c < gem.Length) ? gem[c] : Color.white;
            var br = new System.Random(900 + c * 31);
            // The 8x8 block grid gives each 2x2 pixel patch a shared random value, so the noise
            // looks chunky rather than per-pixel.
            var bl = new float[8, 8];
            for (int j = 0; j < 8; j++)
                for (int i = 0; i < 8; i++)
                    bl[i, j] = (float)br.NextDouble();
            // Per-column values, used by rule 2 to make vertical streaks.
            var st = new float[16];
            for (int i = 0; i < 16; i++)
                st[i] = (float)br.NextDouble();
            for (int v = 0; v < 16; v++)
                for (int u = 0; u < 16; u++)
                {
                    // Mixes the patch value (weight 0.6) with fresh per-pixel noise (weight 0.4),
                    // so noise stays within 0..1.
                    float noise = bl[u / 2, v / 2] * 0.6f + (float)br.NextDouble() * 0.4f;
                    float amt = 0.1f;
                    float shade = 1f;
                    int rt = rule[c];
                    // Rules: 1 adds sparse bright specks; 2 adds column streaks plus about 5% dark
                    // specks; 3 adds diagonal bands at 0.80 and 1.06. Rule 4 brightens columns 7
                    // and 8 and every fifth diagonal; 5 has low noise only. Rule 6 darkens from
                    // top to bottom, from 1.10 at v = 0 to about 0.82 at v = 15, with a highlight
                    // in column 3 lower down. Rule 7 darkens every fourth row.
                    if (rt == 1) { amt = 0.17f; if ((u * 7 + v * 13) % 23 == 0) shade *= 1.07f; }
                    else if (rt == 2) { amt = 0.10f; shade *= 0.93f + 0.12f * st[u]; if (br.NextDouble() < 0.05) shade *= 0.82f; }
                    else if (rt == 3) { amt = 0.06f; shade *= ((u + v) % 4 < 2) ? 0.80f : 1.06f; }
                    else if (rt == 4) { amt = 0.14f; if (u == 7 || u == 8 || (u - v) % 5 == 0) shade *= 1.15f; }
                    else if (rt == 5) { amt = 0.05f; }
                    else if (rt == 6) { amt = 0.05f; shade *= 1.10f - v / 16f * 0.30f; if (u == 3 && v > 9) shade *= 1.15f; }
                    else if (rt == 7) { amt = 0.05f; if (v % 4 == 3) shade *= 0.87f; }
                    // Noise scales shade by up to ±amt; with the default amt of 0.1 the factor
                    // stays within 0.9..1.1.
                    shade *= 1f + (noise - 0.5f) * 2f * amt;
                    // Clamped because shade can exceed 1, for example 1.15 × 1.1.
                    Color px = new Color(Mathf.Clamp01(col.r * shade), Mathf.Clamp01(col.g * shade), Mathf.Clamp01(col.b * shade), 1f);
                    tex.SetPixel(c * 16 + u, v, px);
                }
        }
        // Point filtering and clamping keep neighbouring cells from bleeding into each other when
        // sampled; Apply uploads the SetPixel changes, which do not show until it is called.
        tex.filterMode = FilterMode.Point;
        tex.wrapMode = TextureWrapMode.Clamp;
        tex.Apply();
        return tex;
    }

    /// <summary>
    /// Returns a material on the first shader in names that Shader.Find resolves, or null if none
    /// do. It reads the palette field, so MakePalette must have run first.
    /// </summary>
    private Material MakeMaterial(string[] names, string label)
    {
        foreach (var n in names)
        {
            Shader sh = Shader.Find(n);
            if (sh == null) continue;
            Logger.LogInfo("Belvinia " + label + " shader: " + n);
            var m = new Material(sh);
            m.mainTexture = palette;
            return m;
        }
        return null;
    }

    /// <summary>
    /// Setup order matters: the palette, then the materials that use it, then the meshes, then the
    /// object that shows them. If no body shader is found, or anything throws, it clears use3D so
    /// LateUpdate returns early.
    /// </summary>
    private void Create3D()
    {
        try
        {
            palette = MakePalette();
            // Body: first shader found in the list.
            litMat = MakeMaterial(new[] { "Legacy Shaders/Diffuse", "Standard", "Unlit/Texture", "Sprites/Default" }, "body");
            if (litMat == null) { Logger.LogWarning("Belvinia: no usable shader found, using the 2D overlay instead"); use3D = false; return; }
            glowMat = MakeMaterial(new[] { "Unlit/Texture", "Sprites/Default" }, "eye");
            // The eye material falls back to the body material, so the glow submesh still draws,
            // just without being unlit.
            if (glowMat == null) glowMat = litMat;
            for (int f = 0; f < 3; f++) meshes[f] = BuildBelviniaMesh(f);
            root = new GameObject("BelviniaCompanion");
            // Keeps the head alive across scene loads; LateUpdate only toggles it active.
            DontDestroyOnLoad(root);
            root.transform.localScale = Vector3.one * sizeMeters.Value;
            meshFilter = root.AddComponent<MeshFilter>();
            var mr = root.AddComponent<MeshRenderer>();
            // Material order must match the submesh order set in BuildBelviniaMesh: lit for 0, glow
            // for 1.
            mr.sharedMaterials = new[] { litMat, glowMat };
            var glowGo = new GameObject("BelviniaGlow");
            glowGo.transform.SetParent(root.transform, false);
            // As a child of root, the light's offset is scaled along with root by sizeMeters.
            glowGo.transform.localPosition = new Vector3(0f, -0.55f, -0.35f);
            glow = glowGo.AddComponent<Light>();
            glow.type = LightType.Point;
            glow.color = new Color(1f, 0.82f, 0.25f);
            glow.range = 2.5f;
            glow.intensity = 0.4f;
            glow.shadows = LightShadows.None;
            ApplyFrame(0);
            // Stays hidden until LateUpdate finds a player, a camera and the visible and Owned
            // flags all true.
            root.SetActive(false);
        }
        catch (Exception e)
        {
            Logger.LogWarning("Belvinia 3D setup failed (" + e.Message + "), using the 2D overlay instead");
            use3D = false;
        }
    }

    /// <summary>
    /// Records the frame even when nothing can be assigned yet, so LateUpdate's comparison with
    /// currentFrame stays consistent.
    /// </summary>
    private void ApplyFrame(int frame)
    {
        currentFrame = frame;
        if (meshFilter != null && meshes[frame] != null) meshFilter.sharedMesh = meshes[frame];
    }

    /// <summary>
    /// Searches every descendant, inactive ones included. An exact "Hips" name is preferred;
    /// otherwise the first name containing "hips" or "pelvis" in any case is used. Null means
    /// callers use the body position raised 0.95.
    /// </summary>
    private static Transform FindHip(Transform rootT)
    {
        var all = rootT.GetComponentsInChildren<Transform>(true);
        foreach (var t in all)
            if (t.name == "Hips") return t;
        foreach (var t in all)
        {
            string low = t.name.ToLower();
            if (low.Contains("hips") || low.Contains("pelvis")) return t;
        }
        return null;
    }

    /// <summary>
    /// Frame 0, a closed mouth, whenever Speaking() is false; otherwise the frame is timed from
    /// hintText and hintStart.
    /// </summary>
    private int MouthFrame()
    {
        if (!Speaking()) return 0;
        return MouthFrameFor(hintText, hintStart);
    }

    /// <summary>
    /// Talks for text.Length / 38 seconds: a 76-character line lasts 2 s. It steps 9 times a second
    /// through the pattern 1, 2, 1, 0. For example, elapsed 0.3 s gives (int)2.7 % 4 = 2, which is
    /// frame 1. Before start or after the duration it returns 0.
    /// </summary>
    private int MouthFrameFor(string text, float start)
    {
        float elapsed = Time.time - start;
        float dur = text.Length / 38f;
        if (elapsed < 0f || elapsed >= dur) return 0;
        switch ((int)(elapsed * 9f) % 4)
        {
            case 0: case 2: return 1;
            case 1: return 2;
            default: return 0;
        }
    }

    /// <summary>
    /// Destroys each view's object and empties both the view map and the carrier list, so the next
    /// scan rebuilds from nothing.
    /// </summary>
    private void ClearRemoteViews()
    {
        foreach (var kv in remoteViews)
            if (kv.Value.go != null) Destroy(kv.Value.go);
        remoteViews.Clear();
        remoteCarriers.Clear();
    }

    // Heads of other nearby players whose ZDO carries the flag, animated locally.
    private void UpdateRemoteViews()
    {
        // Any missing prerequisite tears down all remote heads instead of leaving them frozen in
        // place.
        Player local = Player.m_localPlayer;
        Camera cam = Camera.main;
        if (!use3D || !visible || local == null || cam == null || litMat == null || meshes[0] == null)
        {
            if (remoteViews.Count > 0) ClearRemoteViews();
            return;
        }
        // Rescans at most every 0.5 s. Between scans the cached carrier list is reused, and its
        // destroyed entries are skipped by the null check below.
        if (Time.time >= nextRemoteScan)
        {
            nextRemoteScan = Time.time + 0.5f;
            remoteCarriers.Clear();
            var all = Player.GetAllPlayers();
            if (all != null)
                for (int i = 0; i < all.Count; i++)
                {
                    Player rp = all[i];
                    if (rp == null || rp == local) continue;
                    // Compares squared distance with 40² to skip the square root; players farther
                    // than 40 m are not shown.
                    if ((rp.transform.position - local.transform.position).sqrMagnitude > 40f * 40f) continue;
                    ZDO zdo = ZdoOf(rp);
                    if (zdo != null && zdo.GetInt("belvinia_on", 0) == 1) remoteCarriers.Add(rp);
                }
            // Stale keys are gathered first because a Dictionary can't be changed while it is
            // being enumerated.
            var stale = new List<Player>();
            foreach (var kv in remoteViews)
                if (kv.Key == null || !remoteCarriers.Contains(kv.Key)) stale.Add(kv.Key);
            for (int i = 0; i < stale.Count; i++)
            {
                RemoteView rv = remoteViews[stale[i]];
                if (rv.go != null) Destroy(rv.go);
                remoteViews.Remove(stale[i]);
            }
        }
        // Caps dt at 0.033 so a frame hitch can't throw the spring out; the floor avoids dividing
        // by zero in the velocity.
        float dt = Mathf.Clamp(Time.deltaTime, 0.0001f, 0.033f);
        // Remote heads use the local player's side, offset, lean and facing settings, not their
        // own.
        float dir = side.Value == "Left" ? -1f : 1f;
        for (int e = 0; e < remoteCarriers.Count; e++)
        {
            Player rp = remoteCarriers[e];
            if (rp == null) continue;
            RemoteView rv;
            // Views are created on first sight, starting on the frame 0 mesh.
            if (!remoteViews.TryGetValue(rp, out rv))
            {
                rv = new RemoteView();
                rv.go = new GameObject("BelviniaRemote");
                rv.mf = rv.go.AddComponent<MeshFilter>();
                rv.mf.sharedMesh = meshes[0];
                var mr = rv.go.AddComponent<MeshRenderer>();
                mr.sharedMaterials = new[] { litMat, glowMat };
                rv.hip = FindHip(rp.transform);
                remoteViews[rp] = rv;
            }
            // Set every frame so size changes from the config reach existing heads.
            rv.go.transform.localScale = Vector3.one * sizeMeters.Value;
            Transform pt = rp.transform;
            Vector3 hipPos = rv.hip != null ? rv.hip.position : pt.position + Vector3.up * 0.95f;
            Vector3 anchor = hipPos + pt.right * (offX.Value * dir) + pt.forward * offZ.Value + Vector3.up * offY.Value;
            // On the first frame there is no previous anchor, so velocity is zero. Above 15 m/s it
            // is treated as a teleport and also zeroed.
            Vector3 vel = rv.anchorValid ? (anchor - rv.lastAnchor) / dt : Vector3.zero;
            rv.lastAnchor = anchor;
            rv.anchorValid = true;
            if (vel.magnitude > 15f) vel = Vector3.zero;
            Vector3 local2 = pt.InverseTransformDirection(vel);
            // The target angle is 5 degrees per m/s of local velocity times swingStrength, clamped
            // to ±40, plus the fixed lean. Walking forward at 2 m/s with swingStrength 1 gives a
            // target of 10 + leanBack.
            float tPitch = Mathf.Clamp(local2.z * 5f * swingStrength.Value, -40f, 40f) + leanBack.Value;
            float tRoll = Mathf.Clamp(-local2.x * 5f * swingStrength.Value, -40f, 40f) + leanOut.Value * dir;
            // A spring with stiffness 70 and damping 7; velocity is updated before the angle, so
            // the angle steps with the new velocity.
            rv.pitchVel += ((tPitch - rv.pitch) * 70f - rv.pitchVel * 7f) * dt;
            rv.rollVel += ((tRoll - rv.roll) * 70f - rv.rollVel * 7f) * dt;
            rv.pitch += rv.pitchVel * dt;
            rv.roll += rv.rollVel * dt;
            // Adding the list index e offsets each head's bob phase.
            float bob = Mathf.Sin(Time.time * 1.7f + e) * 2.5f;
            string face = facing.Value;
            Vector3 want;
            // Camera mode turns the head toward the view direction, flattened to the horizontal;
            // Front faces opposite the player's forward, and Outward faces away from the player on
            // the chosen side.
            if (face == "Camera")
            {
                want = anchor - cam.transform.position;
                want.y = 0f;
                if (want.sqrMagnitude < 0.0001f) want = pt.forward;
            }
            else if (face == "Front")
            {
                want = -pt.forward;
                want.y = 0f;
            }
            else if (face == "Outward")
            {
                want = pt.right * -dir;
                want.y = 0f;
            }
            else
            {
                want = pt.forward;
                want.y = 0f;
            }
            if (want.sqrMagnitude < 0.0001f) want = Vector3.forward;
            Quaternion wantRot = Quaternion.LookRotation(want.normalized, Vector3.up);
            if (!rv.faceInit) { rv.faceRot = wantRot; rv.faceInit = true; }
            else rv.faceRot = Quaternion.Slerp(rv.faceRot, wantRot, 1f - Mathf.Exp(-((face == "Camera" ? 8f : 14f)) * dt));
            // Lean is applied in world space after facing: roll about the player's forward axis,
            // pitch about the player's right axis.
            Quaternion lean = Quaternion.AngleAxis(rv.roll + bob, pt.forward) * Quaternion.AngleAxis(rv.pitch, pt.right);
            rv.go.transform.SetPositionAndRotation(anchor, lean * rv.faceRot);
            int frame = 0;
            string rn = rp.GetPlayerName();
            // Remote speech comes from the remotes record for that player name, and only while its
            // own duration hasn't run out.
            if (rn != null && remotes.TryGetValue(rn, out var rec) && rec.text.Length > 0 && Time.time - rec.start < rec.dur)
                frame = MouthFrameFor(rec.text, rec.start);
            // The mesh is only reassigned when the frame changes.
            if (frame != rv.frame)
            {
                rv.frame = frame;
                rv.mf.sharedMesh = meshes[frame];
            }
        }
    }

    /// <summary>
    /// Runs after Update and animation, so the hip bone position read here matches this frame's
    /// pose.
    /// </summary>
    private void LateUpdate()
    {
        UpdateRemoteViews();
        if (!use3D || root == null) return;
        Player p = Player.m_localPlayer;
        Camera cam = Camera.main;
        bool want = visible && Owned && p != null && cam != null;
        if (root.activeSelf != want) root.SetActive(want);
        // Clearing anchorValid while hidden means the first frame shown again computes zero
        // velocity instead of a jump.
        if (!want) { anchorValid = false; return; }
        float dt = Mathf.Clamp(Time.deltaTime, 0.0001f, 0.033f);
        // A new or respawned player object means a new skeleton, so the hip is looked up again and
        // the motion and facing state are reset.
        if (p != boundPlayer)
        {
            boundPlayer = p;
            hip = FindHip(p.transform);
            Logger.LogInfo("Belvinia hip bone: " + (hip != null ? hip.name : "not found, using the body position"));
            anchorValid = false;
            faceInit = false;
        }
        float dir = side.Value == "Left" ? -1f : 1f;
        Vector3 hipPos = hip != null ? hip.position : p.transform.position + Vector3.up * 0.95f;
        // offX sideways, offY up, offZ forward, all from the config.
        Vector3 anchor = hipPos + p.transform.right * (offX.Value * dir) + p.transform.forward * offZ.Value + Vector3.up * offY.Value;
        Vector3 vel = anchorValid ? (anchor - lastAnchor) / dt : Vector3.zero;
        lastAnchor = anchor;
        anchorValid = true;
        if (vel.magnitude > 15f) vel = Vector3.zero;
        Vector3 local = p.transform.InverseTransformDirection(vel);
        // Spring swing driven by the anchor's velocity in the player's local space.
        float tPitch = Mathf.Clamp(local.z * 5f * swingStrength.Value, -40f, 40f) + leanBack.Value;
        float tRoll = Mathf.Clamp(-local.x * 5f * swingStrength.Value, -40f, 40f) + leanOut.Value * dir;
        pitchVel += ((tPitch - pitch) * 70f - pitchVel * 7f) * dt;
        rollVel += ((tRoll - roll) * 70f - rollVel * 7f) * dt;
        pitch += pitchVel * dt;
        roll += rollVel * dt;
        float bob = Mathf.Sin(Time.time * 1.7f) * 2.5f;
        Vector3 want2;
        string face = facing.Value;
        if (face == "Camera")
        {
            want2 = anchor - cam.transform.position;
            want2.y = 0f;
            if (want2.sqrMagnitude < 0.0001f) want2 = p.transform.forward;
        }
        else if (face == "Front")
        {
            want2 = -p.transform.forward;
            want2.y = 0f;
        }
        else if (face == "Outward")
        {
            want2 = p.transform.right * -dir;
            want2.y = 0f;
        }
        else
        {
            want2 = p.transform.forward;
            want2.y = 0f;
        }
        if (want2.sqrMagnitude < 0.0001f) want2 = Vector3.forward;
        Quaternion wantRot = Quaternion.LookRotation(want2.normalized, Vector3.up);
        if (!faceInit) { faceRot = wantRot; faceInit = true; }
        else
        {
            float turnK = face == "Camera" ? 8f : 14f;
            faceRot = Quaternion.Slerp(faceRot, wantRot, 1f - Mathf.Exp(-turnK * dt));
        }
        Quaternion lean = Quaternion.AngleAxis(roll + bob, p.transform.forward) * Quaternion.AngleAxis(pitch, p.transform.right);
        root.transform.SetPositionAndRotation(anchor, lean * faceRot);
        int f = MouthFrame();
        if (f != currentFrame) ApplyFrame(f);
        if (glow != null)
        {
            glow.enabled = glowLight.Value;
            // The glow pulses between 0.25 and 0.45 and gains 0.4 while speaking, so it peaks at
            // 0.85.
            glow.intensity = 0.35f + 0.1f * Mathf.Sin(Time.time * 2.2f) + (Speaking() ? 0.4f : 0f);
        }
    }

    // ---- Position menu
    private void SetPosMenu(bool open)
    {
        // Only the menu flag and the config's save behaviour change here; the values being edited
        // are untouched.
        posMenuOpen = open;
        // While the menu is open values change live; the config file is written on close.
        Config.SaveOnConfigSet = !open;
        // Writes every change made while the menu was open in one save.
        if (!open) Config.Save();
    }
    /// <summary>
    /// Draws one 44-pixel-tall row: a label line, then minus, slider and plus controls. It returns
    /// the possibly changed value, which the caller must store, for example through SetF. With w =
    /// 300 the slider is 300 - 56 - 16 = 228 pixels wide.
    /// </summary>
    private float SliderRow(float x, float y, float w, string label, float v, float min, float max, float step)
    {
        GUI.Label(new Rect(x, y, w * 0.6f, 22f), label, menuLabel);
        GUI.Label(new Rect(x + w * 0.5f, y, w * 0.5f, 22f), v.ToString("0.00"), menuValue);
        float b = 28f;
        // The step buttons clamp to the range the same way the slider does.
        if (GUI.Button(new Rect(x, y + 22f, b, 22f), "-", menuBtn)) v = Mathf.Clamp(v - step, min, max);
        v = GUI.HorizontalSlider(new Rect(x + b + 8f, y + 28f, w - b * 2f - 16f, 18f), v, min, max);
        if (GUI.Button(new Rect(x + w - b, y + 22f, b, 22f), "+", menuBtn)) v = Mathf.Clamp(v + step, min, max);
        return v;
    }
    /// <summary>
    /// Only assigns when the value moved by more than 0.0001, so GUI passes with an unchanged
    /// slider don't write to the entry.
    /// </summary>
    private void SetF(ConfigEntry<float> e, float v) { if (Mathf.Abs(v - e.Value) > 0.0001f) e.Value = v; }
}
