/*
 * Draws the companion's two-column settings menu and runs its talk logic: a periodic Tick chooses
 * at most one line per call, in a fixed priority order, and hands it to Say, which applies
 * per-line cooldowns and sets the text and timing the bubble shows. Game state is read through
 * Harmony Traverse helpers that turn missing or failing members into sentinel values, so each
 * check quietly drops out rather than throwing. Weather forecasts replay the game's weighted
 * weather pick for future periods with a seeded Unity Random, restoring the shared random state
 * afterwards. Also patches game methods with postfixes and renders a 64×64 inventory icon
 * off-screen.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class BelviniaPlugin : BaseUnityPlugin
{
    // ---------------- position menu ----------------

    private void DrawPosMenu()
    {
        // Styles are built once on the first draw and reused, because GUI.skin can only be read
        // inside OnGUI.
        if (menuLabel == null)
        {
            menuLabel = new GUIStyle(GUI.skin.label) { fontSize = 15, wordWrap = false };
            menuLabel.normal.textColor = Color.white;
            menuValue = new GUIStyle(menuLabel) { alignment = TextAnchor.UpperRight };
            menuValue.normal.textColor = gold;
            menuTitle = new GUIStyle(menuLabel) { fontSize = 20, fontStyle = FontStyle.Bold };
            menuTitle.normal.textColor = gold;
            menuBtn = new GUIStyle(GUI.skin.button) { fontSize = 15 };
        }
        // Scales the 1080-pixel layout up on taller screens but never below 1; at 1440 pixels high
        // s is 1.333, at 720 it stays 1.
        float s = Mathf.Max(1f, Screen.height / 1080f);
        Matrix4x4 oldMatrix = GUI.matrix;
        // Every rectangle below is in this scaled space, and the old matrix is put back at the end
        // so other GUI drawing is not scaled.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(s, s, 1f));
        float mx = 20f, mw = 330f;
        float y = 20f;
        float mh = 976f;
        // Backing panel at 0.92 alpha, with a 3-pixel gold strip drawn over its top edge next.
        GUI.color = new Color(0.1f, 0.06f, 0.05f, 0.92f);
        GUI.DrawTexture(new Rect(mx - 12f, y - 10f, mw + 24f, mh), Texture2D.whiteTexture);
        GUI.color = gold;
        GUI.DrawTexture(new Rect(mx - 12f, y - 10f, mw + 24f, 3f), Texture2D.whiteTexture);
        GUI.color = Color.white;
        GUI.Label(new Rect(mx, y, mw, 28f), "Belvinia position", menuTitle);
        y += 36f;

        // Each row is 52 units tall; SliderRow returns the slider's value, which SetF writes to
        // the config entry.
        SetF(offX, SliderRow(mx, y, mw, "Left / right", offX.Value, -0.8f, 0.8f, 0.01f)); y += 52f;
        SetF(offY, SliderRow(mx, y, mw, "Up / down", offY.Value, -0.8f, 1.2f, 0.01f)); y += 52f;
        SetF(offZ, SliderRow(mx, y, mw, "Forward / back", offZ.Value, -0.8f, 0.8f, 0.01f)); y += 52f;
        SetF(leanBack, SliderRow(mx, y, mw, "Lean back", leanBack.Value, -30f, 70f, 1f)); y += 52f;
        SetF(leanOut, SliderRow(mx, y, mw, "Lean out", leanOut.Value, -45f, 70f, 1f)); y += 52f;
        SetF(sizeMeters, SliderRow(mx, y, mw, "Size", sizeMeters.Value, 0.1f, 1.0f, 0.01f)); y += 52f;
        // Applies the size at once, so the model resizes while the slider is dragged.
        if (root != null) root.transform.localScale = Vector3.one * sizeMeters.Value;
        SetF(swingStrength, SliderRow(mx, y, mw, "Swing", swingStrength.Value, 0f, 3f, 0.1f)); y += 52f;

        // speech bubble placement
        SetF(bubbleX, SliderRow(mx, y, mw, "Bubble left / right", bubbleX.Value, -1200f, 1200f, 10f)); y += 52f;
        SetF(bubbleY, SliderRow(mx, y, mw, "Bubble up / down", bubbleY.Value, -600f, 600f, 10f)); y += 52f;
        SetF(bubbleOpacity, SliderRow(mx, y, mw, "Bubble solidity (0 = clear)", bubbleOpacity.Value, 0f, 1f, 0.05f)); y += 52f;
        // Text size is handled apart from SetF because a change must also drop the cached bubble
        // style.
        float newTs = SliderRow(mx, y, mw, "Text size", textScale.Value, 0.5f, 5f, 0.1f);
        y += 52f;
        // Clears bubbleStyle only on a real change, so the style built for the current size is not
        // thrown away every frame.
        if (Mathf.Abs(newTs - textScale.Value) > 0.0001f)
        {
            textScale.Value = newTs;
            bubbleStyle = null;
        }

        GUI.Label(new Rect(mx, y, mw, 22f), "Facing", menuLabel);
        string[] faceChoices = new string[] { "Front", "Back", "Outward", "Camera" };
        // If the stored facing is not one of the four choices, the toolbar shows "Back", and
        // because index -1 differs from the shown index the stored value is rewritten to "Back".
        int faceCur = Array.IndexOf(faceChoices, facing.Value);
        int faceNew = GUI.Toolbar(new Rect(mx, y + 24f, mw, 28f), faceCur < 0 ? 1 : faceCur, faceChoices, menuBtn);
        if (faceNew != faceCur) facing.Value = faceChoices[faceNew];
        y += 62f;

        GUI.Label(new Rect(mx, y, mw, 22f), "Hip", menuLabel);
        string[] sideChoices = new string[] { "Right", "Left" };
        // Any value other than "Left" is shown and treated as "Right".
        int sideCur = side.Value == "Left" ? 1 : 0;
        int sideNew = GUI.Toolbar(new Rect(mx, y + 24f, mw, 28f), sideCur, sideChoices, menuBtn);
        if (sideNew != sideCur) side.Value = sideChoices[sideNew];
        y += 62f;

        // Resets only the three offsets; lean, size, swing and bubble settings keep their values.
        if (GUI.Button(new Rect(mx, y, mw * 0.48f, 30f), "Reset position", menuBtn))
        {
            offX.Value = (float)offX.DefaultValue;
            offY.Value = (float)offY.DefaultValue;
            offZ.Value = (float)offZ.DefaultValue;
        }
        if (GUI.Button(new Rect(mx + mw * 0.52f, y, mw * 0.48f, 30f), "Test bubble", menuBtn))
            Say("menu_test", "Is this where you want my speech bubble? I would not dare guess.", 0f);
        y += 40f;
        if (GUI.Button(new Rect(mx, y, mw, 30f), "Close  (" + menuKey.Value + ")", menuBtn)) SetPosMenu(false);
        y += 38f;
        GUI.Label(new Rect(mx, y, mw, 40f), "Hold the right mouse button to look around and move, then let go to use the sliders.", new GUIStyle(menuLabel) { fontSize = 13, wordWrap = true });

        // ------ second column: voice and behaviour ------
        float vx = mx + mw + 36f;
        float vy = 20f;
        float vh = 770f;
        GUI.color = new Color(0.1f, 0.06f, 0.05f, 0.92f);
        GUI.DrawTexture(new Rect(vx - 12f, vy - 10f, mw + 24f, vh), Texture2D.whiteTexture);
        GUI.color = gold;
        GUI.DrawTexture(new Rect(vx - 12f, vy - 10f, mw + 24f, 3f), Texture2D.whiteTexture);
        GUI.color = Color.white;
        GUI.Label(new Rect(vx, vy, mw, 28f), "Belvinia voice", menuTitle);
        vy += 38f;
        bool so = GUI.Toggle(new Rect(vx, vy, mw, 28f), soundOn.Value, "  Voice blips", menuLabel);
        if (so != soundOn.Value) soundOn.Value = so;
        vy += 34f;
        SetF(soundVol, SliderRow(vx, vy, mw, "Volume", soundVol.Value, 0f, 1f, 0.05f)); vy += 56f;

        bool kl = GUI.Toggle(new Rect(vx, vy, mw, 28f), killTalk.Value, "  Remarks on kills", menuLabel);
        if (kl != killTalk.Value) killTalk.Value = kl;
        vy += 32f;
        bool bt = GUI.Toggle(new Rect(vx, vy, mw, 28f), battleTalk.Value, "  Remarks when a fight starts", menuLabel);
        if (bt != battleTalk.Value) battleTalk.Value = bt;
        vy += 40f;
        bool ra = GUI.Toggle(new Rect(vx, vy, mw, 28f), reactTalk.Value, "  Reacts to dungeons, boats, falls...", menuLabel);
        if (ra != reactTalk.Value) reactTalk.Value = ra;
        vy += 32f;
        bool gq = GUI.Toggle(new Rect(vx, vy, mw, 28f), groupQuiet.Value, "  Quieter when friends are near", menuLabel);
        if (gq != groupQuiet.Value) groupQuiet.Value = gq;
        vy += 40f;
        GUI.Label(new Rect(vx, vy, mw, 22f), "Insults when you die", menuLabel);
        string[] rudeChoices = new string[] { "Off", "Ribbing", "Rude" };
        int rudeCur = Array.IndexOf(rudeChoices, rudeLevel.Value);
        // An unknown stored value is shown as "Rude" and, as with facing, gets written back as
        // that choice.
        int rudeNew = GUI.Toolbar(new Rect(vx, vy + 24f, mw, 28f), rudeCur < 0 ? 2 : rudeCur, rudeChoices, menuBtn);
        if (rudeNew != rudeCur) rudeLevel.Value = rudeChoices[rudeNew];
        GUI.Label(new Rect(vx, vy + 54f, mw, 56f), "Off = kind lines only. Ribbing = gentle teasing (genius, muppet). Rude = swearing too (dipshit, dumbass, fucker).", new GUIStyle(menuLabel) { fontSize = 13, wordWrap = true });
        vy += 112f;
        SetF(chattiness, SliderRow(vx, vy, mw, "Chattiness", chattiness.Value, 0f, 1f, 0.05f));
        vy += 56f;
        GUI.Label(new Rect(vx, vy, mw, 22f), "He calls you", menuLabel);
        string[] addrChoices = new string[] { "Name", "Brother", "Sister", "Big Papa" };
        int addrCur = Array.IndexOf(addrChoices, address.Value);
        // An unknown stored value falls back to "Name".
        int addrNew = GUI.Toolbar(new Rect(vx, vy + 24f, mw, 28f), addrCur < 0 ? 0 : addrCur, addrChoices, menuBtn);
        if (addrNew != addrCur) address.Value = addrChoices[addrNew];
        vy += 66f;
        SetF(tintHue, SliderRow(vx, vy, mw, "Colour", tintHue.Value, 0f, 1f, 0.02f));
        vy += 56f;
        SetF(tintAmt, SliderRow(vx, vy, mw, "Colour strength (0 = normal)", tintAmt.Value, 0f, 1f, 0.05f));
        GUI.matrix = oldMatrix;
    }

    // ---------------- behaviour ----------------



    private static float CallF(object obj, string method)
    {
        // Returns -1 when the method is missing or throws; callers reject negative readings, so
        // this value never triggers a warning.
        try
        {
            Traverse t = Traverse.Create(obj).Method(method);
            return t.MethodExists() ? t.GetValue<float>() : -1f;
        }
        catch
        {
            return -1f;
        }
    }

    /// <summary>
    /// A missing or failing method counts as false.
    /// </summary>
    private static bool CallB(object obj, string method)
    {
        try
        {
            Traverse t = Traverse.Create(obj).Method(method);
            return t.MethodExists() && t.GetValue<bool>();
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Same as CallB, but for a static method on a type.
    /// </summary>
    private static bool StaticBool(Type type, string method)
    {
        try
        {
            Traverse t = Traverse.Create(type).Method(method);
            return t.MethodExists() && t.GetValue<bool>();
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// True if the inventory, the game menu or the map is open.
    /// </summary>
    private bool UiOpenNow()
    {
        return StaticBool(typeof(InventoryGui), "IsVisible")
            || StaticBool(typeof(Menu), "IsVisible")
            || StaticBool(typeof(Minimap), "IsOpen");
    }

    /// <summary>
    /// Three-state answer: 1 if the global key is set, 0 if not, -1 if keys cannot be read (no
    /// ZoneSystem, no such method, or an exception).
    /// </summary>
    private int Defeated(string key)
    {
        try
        {
            if (ZoneSystem.instance == null) return -1;
            Traverse t = Traverse.Create(ZoneSystem.instance).Method("GetGlobalKey", new object[] { key });
            if (!t.MethodExists()) return -1;
            return t.GetValue<bool>() ? 1 : 0;
        }
        catch
        {
            return -1;
        }
    }

    /// <summary>
    /// Returns an empty string rather than null, so callers can call ToLower and Contains without
    /// checks.
    /// </summary>
    private string CurrentEnvName()
    {
        try
        {
            if (EnvMan.instance == null) return "";
            EnvSetup s = EnvMan.instance.GetCurrentEnvironment();
            return s.m_name ?? "";
        }
        catch
        {
            return "";
        }
    }

    private bool IsNightNow()
    {
        try
        {
            if (EnvMan.instance == null || ZNet.instance == null) return false;
            // Day length is read from a field by reflection and converted to a long.
            long day = Convert.ToInt64(Traverse.Create(EnvMan.instance).Field("m_dayLengthSec").GetValue());
            double t = ZNet.instance.GetTimeSeconds();
            // Phase is the fraction of the current day; the first and last quarter count as night.
            // With a 1800 s day and t = 2000, phase = 200/1800 ≈ 0.11, so it is night.
            double phase = (t % day) / day;
            return phase < 0.25 || phase > 0.75;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Replays the game's weighted weather pick for a future period by seeding Unity's Random with
    /// the period number, so the same period always gives the same answer.
    /// </summary>
    private string PredictWeather(EnvMan env, long period, BiomeSector biome, bool ashlands, bool deepNorth)
    {
        // The global Random state is saved and restored in finally, so the forecast does not
        // disturb other code's random sequence.
        Random.State keep = Random.state;
        try
        {
            Random.InitState((int)period);
            List<EnvEntry> entries = env.GetAvailableEnvironments(biome);
            // "?" has no known weather word, so callers treat it as "other" or as no rain and no
            // storm.
            if (entries == null || entries.Count == 0) return "?";
            EnvSetup chosen = Traverse.Create(env).Method("SelectWeightedEnvironment", new object[] { entries }).GetValue<EnvSetup>();
            // An entry flagged for the Ashlands or the Deep North replaces the weighted pick when
            // the player stands there; if several match, the last one wins.
            foreach (EnvEntry e in entries)
            {
                if (e.m_ashlandsOverride && ashlands) chosen = e.m_env;
                if (e.m_deepnorthOverride && deepNorth) chosen = e.m_env;
            }
            return chosen != null ? chosen.m_name : "?";
        }
        finally
        {
            Random.state = keep;
        }
    }

    private static string WeatherWord(string n)
    {
        // Checks run in priority order, so "thunderstorm" maps to "thunder" and "rainy storm" maps
        // to "storm".
        n = n.ToLower();
        if (n.Contains("thunder")) return "thunder";
        if (n.Contains("storm")) return "storm";
        if (n.Contains("snow")) return "snow";
        if (n.Contains("rain")) return "rain";
        if (n.Contains("mist") || n.Contains("fog")) return "mist";
        if (n.Contains("ash") || n.Contains("ember")) return "ash";
        if (n.Contains("clear") || n.Contains("sun")) return "clear";
        return "other";
    }

    private static string NowPhrase(string w)
    {
        if (w == "thunder") return "thunder rolls overhead";
        if (w == "storm") return "a storm rages around us";
        if (w == "snow") return "snow drifts down upon us";
        if (w == "rain") return "rain falls on our heads";
        if (w == "mist") return "mist clings to the land";
        if (w == "ash") return "ash drifts on the air";
        if (w == "clear") return "the sky is open and clear";
        return "the sky is making up its mind";
    }

    private static string LaterPhrase(string w)
    {
        if (w == "thunder") return "thunder will roll in";
        if (w == "storm") return "a storm will break over us";
        if (w == "snow") return "snow will begin to fall";
        if (w == "rain") return "rain will come";
        if (w == "mist") return "mist will creep in";
        if (w == "ash") return "ash will fall";
        if (w == "clear") return "the sky will clear";
        return "the weather will turn";
    }

    /// <summary>
    /// Builds a spoken forecast: the current weather, then each of the next two weather periods
    /// only when it differs from the one before it. Returns null if any game singleton is missing
    /// or something throws.
    /// </summary>
    private string ForecastText(string currentEnvLower, string nm)
    {
        try
        {
            if (EnvMan.instance == null || ZNet.instance == null || WorldGenerator.instance == null || Player.m_localPlayer == null) return null;
            EnvMan env = EnvMan.instance;
            long duration = Convert.ToInt64(Traverse.Create(env).Field("m_environmentDuration").GetValue());
            double now = ZNet.instance.GetTimeSeconds();
            // Whole periods elapsed so far; period + i is the start of the i-th future period.
            long period = (long)now / duration;
            Vector3 pos = Player.m_localPlayer.transform.position;
            BiomeSector biome = WorldGenerator.instance.GetBiomeSector(pos, false);
            bool ashlands = WorldGenerator.IsAshlands(pos.x, pos.z);
            bool deepNorth = WorldGenerator.IsDeepnorth(pos.x, pos.z);
            string cur = WeatherWord(currentEnvLower);
            // {name} in the randomly chosen intro is replaced with the player's form of address.
            string text = ForecastIntros[random.Next(ForecastIntros.Length)].Replace("{name}", nm) + " Now, " + NowPhrase(cur) + ".";
            string prev = cur;
            bool anyChange = false;
            bool warn = cur == "rain" || cur == "storm" || cur == "thunder" || cur == "snow";
            for (int i = 1; i <= 2; i++)
            {
                string w = WeatherWord(PredictWeather(env, period + i, biome, ashlands, deepNorth));
                // An unchanged period is skipped, so if only the second period differs, just that
                // change is announced.
                if (w == prev) continue;
                // Minutes until that period starts. With duration 600 and now 1500, period is 2; i
                // = 1 gives (1800 - 1500) / 60 = 5 and i = 2 gives 15.
                int minutes = (int)(((double)(period + i) * duration - now) / 60.0);
                text += " In " + (minutes < 1 ? "a moment" : "about " + minutes + " minutes") + ", " + LaterPhrase(w) + ".";
                prev = w;
                anyChange = true;
                // The closing advice becomes a warning if the current weather or any announced
                // change is rain, storm, thunder or snow.
                if (w == "rain" || w == "storm" || w == "thunder" || w == "snow") warn = true;
            }
            if (!anyChange) text += " Nothing changes for a good while.";
            if (warn) text += " Find a roof, a fire, and a dry cloak, " + nm + ".";
            else text += " Make good use of it, " + nm + ".";
            return text;
        }
        catch
        {
            return null;
        }
    }

    // minutes until a storm arrives within the next two changes, negative if a storm is already here or none coming
    private int StormMinutes(string currentEnvLower)
    {
        try
        {
            // The minute count uses the same sum as ForecastText and can be 0 when the storm is
            // under a minute away; -1 also covers "none coming" and any failure.
            if (currentEnvLower.Contains("storm") || currentEnvLower.Contains("thunder")) return -1;
            if (EnvMan.instance == null || ZNet.instance == null || WorldGenerator.instance == null || Player.m_localPlayer == null) return -1;
            EnvMan env = EnvMan.instance;
            long duration = Convert.ToInt64(Traverse.Create(env).Field("m_environmentDuration").GetValue());
            double now = ZNet.instance.GetTimeSeconds();
            long period = (long)now / duration;
            Vector3 pos = Player.m_localPlayer.transform.position;
            BiomeSector biome = WorldGenerator.instance.GetBiomeSector(pos, false);
            bool ashlands = WorldGenerator.IsAshlands(pos.x, pos.z);
            bool deepNorth = WorldGenerator.IsDeepnorth(pos.x, pos.z);
            for (int i = 1; i <= 2; i++)
            {
                string w = PredictWeather(env, period + i, biome, ashlands, deepNorth).ToLower();
                if (w.Contains("thunder") || w.Contains("storm"))
                    return (int)(((double)(period + i) * duration - now) / 60.0);
            }
        }
        catch { }
        return -1;
    }

    // minutes until rain arrives within the next two changes, negative if rain or storm is already here or none coming
    private int RainMinutes(string currentEnvLower)
    {
        try
        {
            // Snow counts as wet weather here, so no rain warning is given while it snows.
            if (currentEnvLower.Contains("storm") || currentEnvLower.Contains("thunder") || currentEnvLower.Contains("rain") || currentEnvLower.Contains("snow")) return -1;
            if (EnvMan.instance == null || ZNet.instance == null || WorldGenerator.instance == null || Player.m_localPlayer == null) return -1;
            EnvMan env = EnvMan.instance;
            long duration = Convert.ToInt64(Traverse.Create(env).Field("m_environmentDuration").GetValue());
            double now = ZNet.instance.GetTimeSeconds();
            long period = (long)now / duration;
            Vector3 pos = Player.m_localPlayer.transform.position;
            BiomeSector biome = WorldGenerator.instance.GetBiomeSector(pos, false);
            bool ashlands = WorldGenerator.IsAshlands(pos.x, pos.z);
            bool deepNorth = WorldGenerator.IsDeepnorth(pos.x, pos.z);
            for (int i = 1; i <= 2; i++)
            {
                string w = PredictWeather(env, period + i, biome, ashlands, deepNorth).ToLower();
                // Only a plain rain period counts; a rainy storm is left to StormMinutes and snowy
                // rain is ignored.
                if (w.Contains("rain") && !w.Contains("thunder") && !w.Contains("storm") && !w.Contains("snow"))
                    return (int)(((double)(period + i) * duration - now) / 60.0);
            }
        }
        catch { }
        return -1;
    }

    private bool Speaking()
    {
        // The bubble counts as busy until speakDuration seconds after the last line started.
        return Time.time - hintStart < speakDuration;
    }

    private bool Say(string id, string text, float cooldown)
    {
        // A line is refused if its id was shown within cooldown × CoolScale seconds; false lets
        // Tick fall through to its next check.
        if (lastShown.TryGetValue(id, out float last) && Time.time - last < cooldown * CoolScale()) return false;
        // The time is recorded even for a zero cooldown, so the id's last-shown time is always
        // current.
        lastShown[id] = Time.time;
        hintText = text;
        hintStart = Time.time;
        // Display time grows with length: a 76-character line stays up 76/38 + 6 = 8 seconds.
        speakDuration = text.Length / 38f + 6f;
        // lastAnyHint drives the minGap pause in Tick, which is shared by all non-survival talk.
        lastAnyHint = Time.time;
        return true;
    }

    private string BiomeTip(string biome)
    {
        string[] pool = null;
        switch (biome)
        {
            case "Meadows": pool = TipMeadows; break;
            case "BlackForest": pool = TipBlackForest; break;
            case "Swamp": pool = TipSwamp; break;
            case "Mountain": pool = TipMountain; break;
            case "Plains": pool = TipPlains; break;
            case "Mistlands": pool = TipMistlands; break;
            case "AshLands": pool = TipAsh; break;
            case "DeepNorth": pool = TipNorth; break;
            case "Ocean": pool = TipOcean; break;
        }
        // Biome names without a tip pool give null, and the caller then says nothing.
        return pool != null ? pool[random.Next(pool.Length)] : null;
    }

    private string BossHint()
    {
        // BossKeys and BossTips are parallel arrays read in order; the tip is for the first boss
        // whose key is not yet set.
        for (int i = 0; i < BossKeys.Length; i++)
        {
            // -1 means the global keys cannot be read, so stop trying to track
            int d = Defeated(BossKeys[i]);
            if (d == -1) return null;
            if (d == 0) return BossTips[i];
        }
        return null;
    }

    /// <summary>
    /// Chooses one of the enabled kinds of idle talk at random; returns at once if all are off.
    /// </summary>
    private void Ambient()
    {
        List<int> kinds = new List<int>();
        if (tips.Value) kinds.Add(0);
        if (banter.Value) kinds.Add(1);
        if (sass.Value) kinds.Add(2);
        if (jokes.Value) kinds.Add(3);
        if (kinds.Count == 0) return;
        // Tries up to ten random picks, stopping at the first line whose own 900-second cooldown
        // allows it; if all picks are on cooldown, nothing is said.
        for (int attempt = 0; attempt < 10; attempt++)
        {
            int k = kinds[random.Next(kinds.Count)];
            string line;
            if (k == 0)
            {
                // A boss hint is tried on about one tips pick in three, with a general tip used
                // when no boss hint is available.
                string boss = random.Next(3) == 0 ? BossHint() : null;
                line = boss ?? GeneralTips[random.Next(GeneralTips.Length)];
            }
            else if (k == 1) line = Banter[random.Next(Banter.Length)];
            else if (k == 2) line = SmartassLines[random.Next(SmartassLines.Length)];
            else line = DadJokes[random.Next(DadJokes.Length)];
            // The id comes from the line's hash code, so each distinct line has its own cooldown.
            if (Say("txt_" + line.GetHashCode(), line, 900f)) return;
        }
    }

    private void Tick()
    {
        Player player = Player.m_localPlayer;
        if (player == null) return;
        // Nothing new is chosen while a line is still on screen.
        if (Speaking()) return;

        // survival checks, always checked before the regular talk and banter
        float hp = CallF(player, "GetHealth");
        float maxHp = CallF(player, "GetMaxHealth");
        float stamina = CallF(player, "GetStamina");
        float maxStamina = CallF(player, "GetMaxStamina");
        bool swimming = CallB(player, "IsSwimming");
        string envLower = CurrentEnvName().ToLower();
        bool night = IsNightNow();
        string biome = player.GetCurrentBiome().ToString();

        if (tips.Value)
        {
            // The hp >= 0 check rejects the -1 sentinel; at 25 of 100 health the ratio is 0.25 <
            // 0.3, so the warning fires unless it was shown in the last 90 scaled seconds.
            if (maxHp > 0f && hp >= 0f && hp / maxHp < 0.3f && Say("lowhp", "You are bleeding like a stuck pig. Eat something, or back away and let it mend.", 90f)) return;
            if (swimming && maxStamina > 0f && stamina >= 0f && stamina / maxStamina < 0.25f && Say("swim", "Your stamina is draining in the water. The sea does not care how brave you are. Get out.", 120f)) return;
            if (maxStamina > 0f && stamina >= 0f && stamina / maxStamina < 0.1f && Say("lowst", "Out of breath. Stop sprinting a moment, and stamina will return faster at rest.", 150f)) return;
            // Survival checks run before and ignore the minGap pause; each returns only if its
            // line was actually shown.
            int stormSoon = StormMinutes(envLower);
            if (stormSoon >= 0 && Say("storm", "I smell a storm on the wind, perhaps " + (stormSoon < 1 ? "any moment now" : stormSoon + " minutes away") + ". Best be somewhere with a roof.", 400f)) return;
            int rainSoon = RainMinutes(envLower);
            if (rainSoon >= 0 && Say("rainsoon", "The air smells of rain, " + Addr(player.GetPlayerName()) + ". It will be here " + (rainSoon < 1 ? "any moment now" : "in about " + rainSoon + " minutes") + ". Get your cloak, or a roof.", 500f)) return;
            // wasNight is updated on every day/night change even if the night line is on cooldown,
            // so the line is offered only once, at nightfall.
            if (night != wasNight)
            {
                wasNight = night;
                if (night && Say("night", "Night has fallen. Draugr and worse stir in the dark. Keep a fire close, or find a bed.", 300f)) return;
            }
            // Rain or storm without snow gets the rain line; snowy weather gets the cold line
            // instead.
            if ((envLower.Contains("rain") || envLower.Contains("storm")) && !envLower.Contains("snow"))
                if (Say("rain", "The rain soaks you through, and wet gear saps your rest. Get under a roof, by a fire.", 400f)) return;
            if (envLower.Contains("snow"))
                if (Say("cold", "That is a bitter cold. Snow will freeze the unprepared. Frost resistance mead and warm furs help.", 400f)) return;
        }

        // Everything below waits until minGap × CoolScale seconds have passed since the last line
        // of any kind.
        if (Time.time - lastAnyHint < minGap.Value * CoolScale()) return;

        // reacts to what the player is doing
        if (tips.Value && ActivityComment(player)) return;

        if (biome != lastBiome)
        {
            lastBiome = biome;
            // Seen biomes are reloaded for this player on each biome change, and a tip is given
            // only the first time a biome is added, after which the set is saved.
            LoadSeen(player);
            if (tips.Value && seenBiomes.Add(biome))
            {
                SaveSeen(player);
                string bt = BiomeTip(biome);
                if (bt != null && Say("biome_" + biome, bt, 0f)) return;
            }
        }

        if (Time.time < nextAmbient) return;
        // The next idle line is due after hintInterval × CoolScale, scaled by a random 0.7 to 1.3;
        // with 600 and a scale of 1, that is 420 to 780 seconds.
        nextAmbient = Time.time + hintInterval.Value * CoolScale() * (0.7f + (float)random.NextDouble() * 0.6f);
        Ambient();
    }



    /// <summary>
    /// Looks up the target and the public BelviniaPatches postfix by name, and patches only when both
    /// are found.
    /// </summary>
    private static void PatchPost(Harmony h, Type type, string method, string postfix)
    {
        MethodInfo target = AccessTools.Method(type, method);
        MethodInfo fix = typeof(BelviniaPatches).GetMethod(postfix);
        if (target == null || fix == null) return;
        h.Patch(target, postfix: new HarmonyMethod(fix));
    }

    /// <summary>
    /// Renders the head mesh once into a 64×64 transparent texture to use as its inventory sprite;
    /// returns null on any failure.
    /// </summary>
    private UnityEngine.Sprite MakeItemIcon()
    {
        GameObject rig = null, camObj = null, lightObj = null;
        RenderTexture target = null;
        try
        {
            rig = new GameObject("BelviniaIconRig");
            // The rig sits far below the world on layer 30, and both the camera and the light cull
            // to that layer only, so nothing else appears in the shot.
            rig.transform.position = new Vector3(0f, -5000f, 0f);
            GameObject model = new GameObject("BelviniaIconModel");
            model.transform.SetParent(rig.transform, false);
            model.layer = 30;
            model.transform.localRotation = Quaternion.Euler(6f, -22f, 0f);
            model.AddComponent<MeshFilter>().sharedMesh = meshes[0];
            MeshRenderer mr = model.AddComponent<MeshRenderer>();
            mr.sharedMaterials = new Material[] { litMat, glowMat };
            Bounds b = meshes[0].bounds;
            Vector3 center = model.transform.TransformPoint(b.center);

            camObj = new GameObject("BelviniaIconCam");
            Camera cam = camObj.AddComponent<Camera>();
            // The camera is disabled and rendered by hand with Render once, so it never draws on
            // its own during normal frames.
            cam.enabled = false;
            cam.orthographic = true;
            // Orthographic size is half the view height, so the mesh's height plus a 4% margin
            // fills the frame.
            cam.orthographicSize = b.extents.y * 1.04f;
            cam.clearFlags = CameraClearFlags.SolidColor;
            // Zero alpha in the background keeps the area around the head transparent in the icon.
            cam.backgroundColor = new Color(0f, 0f, 0f, 0f);
            cam.cullingMask = 1 << 30;
            cam.nearClipPlane = 0.05f;
            cam.farClipPlane = 20f;
            camObj.transform.position = center + new Vector3(0f, 0f, -4f);
            camObj.transform.LookAt(center);

            lightObj = new GameObject("BelviniaIconLight");
            Light dl = lightObj.AddComponent<Light>();
            dl.type = LightType.Directional;
            dl.cullingMask = 1 << 30;
            dl.intensity = 1.15f;
            dl.shadows = LightShadows.None;
            lightObj.transform.rotation = Quaternion.Euler(28f, 18f, 0f);

            target = RenderTexture.GetTemporary(64, 64, 16, RenderTextureFormat.ARGB32);
            cam.targetTexture = target;
            cam.Render();
            // ReadPixels copies from the active render target, so the target is swapped in for the
            // copy and the previous one is put back afterwards.
            RenderTexture prev = RenderTexture.active;
            RenderTexture.active = target;
            Texture2D tex = new Texture2D(64, 64, TextureFormat.RGBA32, false);
            tex.ReadPixels(new Rect(0, 0, 64, 64), 0, 0);
            // Point filtering keeps the small icon sharp instead of blurred.
            tex.filterMode = FilterMode.Point;
            tex.wrapMode = TextureWrapMode.Clamp;
            tex.Apply();
            RenderTexture.active = prev;
            cam.targetTexture = null;
            Logger.LogInfo("Belvinia inventory icon rendered");
            return UnityEngine.Sprite.Create(tex, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
        }
        catch (Exception e)
        {
            Logger.LogWarning("Belvinia icon render failed (" + e.Message + "), using the flat picture instead");
            return null;
        }
        finally
        {
            // Cleanup runs on success and on failure; destroying the rig also removes the model
            // parented to it, while the texture stays alive inside the returned sprite.
            if (target != null) RenderTexture.ReleaseTemporary(target);
            if (camObj != null) UnityEngine.Object.Destroy(camObj);
            if (lightObj != null) UnityEngine.Object.Destroy(lightObj);
            if (rig != null) UnityEngine.Object.Destroy(rig);
        }
    }
}
