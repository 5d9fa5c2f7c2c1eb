// One test for each job of the design, run as the host runs the plug-in: a world,
// the plug-in loaded by the chainloader, frames, and the player's own keys, chat, clicks and
// world changes.
using System;
using System.IO;
using System.Linq;
using HarmonyLib;
using Host;
using UnityEngine;
using Xunit;

namespace Belvinia.Tests
{
    /// <summary>
    /// Each test runs in a fresh world with the plug-in just loaded (HostTest), so a fact starts
    /// from default settings and a head still on its oak unless it calls TakeHead.
    /// </summary>
    public class JobTests : HostTest
    {
        [Fact]
        public void LoadLogsWritesEverySettingBuildsTheHeadAndPatches()
        {
            // The "(3D head)" tag is what a normal load logs; TwoDModeTest checks that the same
            // line says "(2D overlay)" once no shaders are available.
            Assert.Contains("[Info   :Belvinia] Belvinia 1.0.0 loaded (3D head)", log.ToString());
            string cfg = ConfigText;
            // BepInEx writes each setting as "Key = Value" with its description on "#" lines, so
            // counting the other lines that hold " = " counts the settings: 40 are expected.
            Assert.Equal(40, cfg.Split('\n').Count(l => !l.StartsWith("#") && l.Contains(" = ")));
            // Found starts False and turns True in the saved config once the head is taken (see
            // TheHeadOnAQualifyingOakIsTakenWithThePickupKey).
            Assert.Contains("Found = False", cfg);
            Assert.NotNull(Get<GameObject>("root").GetComponent<MeshFilter>().sharedMesh);
            // HostTest unpatches "belvinia.head" before each load, so this count covers only the
            // current load's patches.
            Assert.Equal(8, Harmony.GetAllPatchedMethods().Count());
        }

        [Fact]
        public void TheHeadOnAQualifyingOakIsTakenWithThePickupKey()
        {
            // From (13, 0, 20) the player stands about 9 units from the pickup placed at (13.55,
            // 1.5, 28.96): near enough for the tree line, too far for the prompt.
            Run("move Ragnar 13 0 20", "wait 4.5");
            Assert.Contains("BelviniaPickup pos (13.55, 1.50, 28.96)", Run("objects BelviniaPickup"));
            Assert.Contains(Said, Lines("TreeLines"));
            Assert.DoesNotContain("Take the head", Screen());
            // At (13, 0, 27) the player is about 2.5 units from the pickup, so the take prompt
            // appears.
            Run("move Ragnar 13 0 27", "wait 0.5");
            Assert.Contains("[E]  Take the head from the trunk", Screen());
            // Not while the inventory is open.
            InventoryGui.m_visible = true;
            Run("wait 0.5", "key E");
            Assert.Equal(0, player.GetInventory().CountItems("Belvinia's head"));
            InventoryGui.m_visible = false;
            Run("wait 0.5", "key E");
            Assert.Equal(1, player.GetInventory().CountItems("Belvinia's head"));
            Assert.Contains("Found = True", ConfigText);
            Assert.StartsWith("Ha! Pried loose from an oak", Said);
            // Taking the head removes the pickup object from the world.
            Assert.Equal("", Run("objects BelviniaPickup"));
        }

        [Fact]
        public void TheCarriedHeadFollowsTheHipSwingsSpeaksGlowsAndHides()
        {
            TakeHead();
            Transform head = Commands.Find("BelviniaCompanion").transform, hip = Commands.Find("Hips").transform;
            // The carried head hangs 0.15 to 0.35 units from the Hips bone, both before walking
            // and after the swing settles.
            Assert.InRange(Vector3.Distance(head.position, hip.position), 0.15f, 0.35f);
            float restPitch = Get<float>("pitch");
            Run("hold W", "wait 0.5");
            // Walking forward for half a second raises the pitch field by more than 3 above its
            // resting value.
            Assert.True(Get<float>("pitch") > restPitch + 3f, "walking forward swings the head");
            Run("release W", "wait 1");
            Assert.InRange(Vector3.Distance(head.position, hip.position), 0.15f, 0.35f);
            Call("Say", "t", "Mind the troll behind you, and the other troll behind that one.", 0f);
            var frames = new System.Collections.Generic.HashSet<int>();
            var glow = new System.Collections.Generic.HashSet<float>();
            // Twenty samples 0.05 s apart cover one second of speech; the frame index must reach 2
            // and the light must take more than five distinct intensities.
            for (int i = 0; i < 20; i++) { Run("wait 0.05"); frames.Add(Get<int>("currentFrame")); glow.Add(Get<Light>("glow").intensity); }
            Assert.Contains(2, frames);
            Assert.True(glow.Count > 5, "the light pulses");
            // F7 hides the head object and takes its screen text away.
            Run("key F7");
            Assert.False(head.gameObject.activeSelf);
            Assert.DoesNotContain("BELVINIA", Screen());
        }

        [Fact]
        public void TheBubbleTypesOutAboveTheHeadAndFades()
        {
            TakeHead();
            string line = "The well of wisdom is deep, and you are standing in the shallow end.";
            Call("Say", "t", line, 0f);
            Run("wait 0.5");
            string screen = Screen();
            // After 0.5 s, 19 characters are shown, a typing rate of 38 characters per second; a=1
            // is the drawn alpha.
            Assert.Contains("] " + line.Substring(0, 19) + " a=1", screen);
            Vector3 head = Camera.main.WorldToScreenPoint(Commands.Find("BelviniaCompanion").transform.position);
            GUI.Drawn box = GUI.LastPass.First(d => d.kind == "Texture");
            // GUI rects count y from the top of the screen and WorldToScreenPoint counts it from
            // the bottom, so Screen.height - head.y puts the head in GUI terms.
            Assert.True(box.rect.y + box.rect.height < UnityEngine.Screen.height - head.y, "the box sits above the head");
            // A line stays up length/38 + 6 s; 0.5 s have passed, so this wait ends 1 s before the
            // end, when the line is fully typed and still at full alpha.
            Run("wait " + (line.Length / 38f + 6f - 1f - 0.5f).ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.Contains("] " + line + " a=1", Screen());
            // 0.7 s more leaves 0.3 s, inside the last 0.6 s fade, so alpha has dropped below 0.7.
            Run("wait 0.7");
            Assert.True(GUI.LastPass.First(d => d.text == line).color.a < 0.7f, "fades over the last 0.6 s");
            Run("wait 1");
            Assert.DoesNotContain(line, Screen());
        }

        [Fact]
        public void TheMenuChangesSettingsLiveAndSavesOnClose()
        {
            Run("key F8");
            string menu = Screen();
            Assert.Contains("Belvinia position", menu);
            Assert.Contains("Belvinia voice", menu);
            // The clicks change the settings in memory at once, while the file still holds the old
            // value (next line) until F8 closes the menu.
            Run("click 400 72", "click 615.5 129");
            Assert.False(Get<BepInEx.Configuration.ConfigEntry<bool>>("soundOn").Value);
            Assert.Equal(0.75f, Get<BepInEx.Configuration.ConfigEntry<float>>("soundVol").Value, 2);
            Assert.Contains("Voice blips = True", ConfigText);
            // While the menu is open the cursor is unlocked; holding W alone does not move the
            // player, but holding Mouse1 with it does.
            Assert.Equal(CursorLockMode.None, Cursor.lockState);
            Vector3 at = player.transform.position;
            Run("hold W", "wait 0.5");
            Assert.Equal(at, player.transform.position);
            Run("hold Mouse1", "wait 0.5");
            Assert.NotEqual(at, player.transform.position);
            // Closing the menu writes the new values to the config and locks the cursor again.
            Run("release Mouse1", "release W", "key F8");
            Assert.Contains("Voice blips = False", ConfigText);
            Assert.Contains("Volume = 0.75", ConfigText);
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        }

        [Fact]
        public void TheAskKeySaysAnAmbientLineAndNeverRepeatsOneInItsCooldown()
        {
            TakeHead();
            string[] pools = Lines("GeneralTips").Concat(Lines("Banter")).Concat(Lines("SmartassLines")).Concat(Lines("DadJokes"))
                .Concat(Lines("BossTips")).ToArray();
            var said = new System.Collections.Generic.List<string>();
            for (int i = 0; i < 6; i++)
            {
                // Each ask starts from a silent head, and is counted only if it actually spoke
                // (speakDuration > 0), since an ask may find no line.
                Hush();
                Run("key F9");
                if (Get<float>("speakDuration") > 0f) said.Add(Said);
            }
            Assert.NotEmpty(said);
            Assert.All(said, s => Assert.Contains(s, pools));
            // No line is repeated across the six asks, so the cooldown keeps each one out.
            Assert.Equal(said.Count, said.Distinct().Count());
        }

        [Fact]
        public void AChatQuestionIsAnsweredFromTheWorldsData()
        {
            TakeHead();
            Run("chat belvinia how do I make a bronze sword?", "wait 0.5");
            // The answer is not there after 0.5 s but is after 1 s.
            Assert.DoesNotContain("Bronze", Said);
            Run("wait 0.5");
            Assert.Contains("Bronze sword", Said);
            // Amount and station come from the world's recipe data for the bronze sword.
            Assert.Contains("8 Bronze", Said);
            Assert.Contains("Forge", Said);
        }

        [Fact]
        public void LowHealthIsWarnedAndAFirstBiomeVisitIsRememberedAcrossRuns()
        {
            TakeHead();
            Hush();
            Set("lastHp", -1f);
            // The health drop to 20 brings a warning within 1.5 s.
            Run("call Ragnar SetHealth 20", "wait 1.5");
            Assert.Contains("bleeding like a stuck pig", Said);
            Run("call Ragnar SetHealth 100");
            // Weather and nightfall lines come before biome tips; they were said a moment ago.
            var shown = Get<System.Collections.Generic.Dictionary<string, float>>("lastShown");
            // These keys are stamped with the current time so their cooldowns keep weather and
            // night lines from taking the turn before the biome tip.
            shown["storm"] = shown["rainsoon"] = shown["rain"] = shown["night"] = Time.time;
            Hush();
            // Moves the time of the last hint far into the past, so no hint gap holds the biome
            // tip back.
            Set("lastAnyHint", -999f);
            Run("move Ragnar 400 0 0", "wait 1.5");
            Assert.Contains(Said, Lines("TipBlackForest"));
            // Each remembered visit is saved as the player name and biome separated by a tab.
            Assert.Contains("Ragnar\tBlackForest", File.ReadAllText("BepInEx/config/belvinia_seen.txt"));
            // As on the next start: nothing known until the file is read again.
            Set("seenLoadedFor", "");
            Set("seenBiomes", new System.Collections.Generic.HashSet<string>());
            Hush();
            Set("lastAnyHint", -999f);
            Set("lastBiome", "Meadows");
            Run("wait 1.5");
            Assert.Equal("", Said);
        }

        [Fact]
        public void ALongFallGetsARemark()
        {
            TakeHead();
            NoTips();
            Hush();
            // A drop from y 20 to y 0 counts as a long fall.
            Run("move Ragnar 13 20 27", "wait 0.5", "move Ragnar 13 0 27", "wait 0.1");
            Assert.Contains(Said, Lines("FallLines"));
            Hush();
            // Equipping a fishing rod brings a line from FishLines.
            Run("call Ragnar EquipItem FishingRod", "wait 1");
            Assert.Contains(Said, Lines("FishLines"));
        }

        [Fact]
        public void AnAlertedEnemyGetsARemarkAndTheKillALine()
        {
            TakeHead();
            NoTips();
            Hush();
            Run("spawn Troll 20 0 30 Troll", "set Troll m_alerted true", "wait 1.5");
            // Each EnemyTalk row starts with the creature key and holds its lines after it.
            string[][] rows = (string[][])typeof(BelviniaPlugin).GetField("EnemyTalk", AccessTools.all).GetValue(null);
            Assert.Contains(Said, rows.Where(r => r[0] == "troll").SelectMany(r => r.Skip(1)).Select(l => l.Replace("{name}", "Ragnar")));
            Hush();
            // Zeroing nextKillLine lets the kill line through without waiting.
            Set("nextKillLine", 0f);
            Run("hit Troll 1000 Ragnar", "wait 1");
            Assert.Contains(Said, Lines("KillLines"));
        }

        [Fact]
        public void AHeadSetDownSaysGoodbyeAsThePlayerWalksOff()
        {
            // A head another player carries is not one set down.
            Run("spawn Player 3 0 3 Sigrid", "spawn BelviniaHead 3 1 3 BelviniaHeadHeld", "set BelviniaHeadHeld parent Sigrid", "wait 1.5");
            // A head parented under another player is not taken as a world head, so worldHead
            // stays null.
            Assert.Null(Get<Transform>("worldHead"));
            Run("spawn BelviniaHead -10 0 -10", "move Ragnar -12 0 -10", "wait 1.5");
            // A loose head spawned near the player has its model present.
            Assert.Contains("BelviniaModel", Run("objects BelviniaModel"));
            NoTips();
            Hush();
            Run("move Ragnar -10 0 -25", "wait 1.5");
            // Only the first ten characters are matched, since the goodbye is still typing out
            // after 1.5 s.
            Assert.Contains(Lines("GoodbyeLines"), l => Screen().Contains("] " + l.Substring(0, 10)));
        }

        [Fact]
        public void AnotherCarriersHeadShowsAtTheirHipAndTheHeadsTradeLines()
        {
            TakeHead();
            NoTips();
            Hush();
            // Setting belvinia_on on Sigrid's ZDO marks her as a carrier, so a remote head is
            // shown at her hips.
            Run("spawn Player 15 0 27 Sigrid", "set Sigrid m_playerName Sigrid", "call Sigrid GetZDO.Set belvinia_on 1", "wait 1.5");
            Transform remote = Commands.Find("BelviniaRemote").transform;
            Assert.InRange(Vector3.Distance(remote.position, Commands.Find("Sigrid").transform.Find("Hips").position), 0.15f, 0.35f);
            ZDO mine = player.GetComponent<ZNetView>().GetZDO();
            // The local player's ZDO now carries the head flag, the name of the partner and a
            // sequence number of 1 for the first exchange.
            Assert.Equal(1, mine.GetInt("belvinia_on"));
            Assert.Equal("Sigrid", mine.GetString("belvinia_to"));
            Assert.Equal(1, mine.GetInt("belvinia_seq"));
            string[][] pairs = (string[][])typeof(BelviniaPlugin).GetField("PairTalk", AccessTools.all).GetValue(null);
            // belvinia_dlg picks the PairTalk row; the local head speaks that row's first line
            // with the partner's name filled in.
            Assert.Equal(pairs[mine.GetInt("belvinia_dlg")][0].Replace("{name}", "Sigrid"), Said);
        }

        [Fact]
        public void TheHeadItemIsClonedFromTheDeerTrophyAndRegistered()
        {
            GameObject item = plugin.itemPrefab;
            // The same prefab object is registered in both ObjectDB and ZNetScene under
            // "BelviniaHead".
            Assert.Same(item, ObjectDB.instance.GetItemPrefab("BelviniaHead"));
            Assert.Same(item, ZNetScene.instance.GetPrefab("BelviniaHead"));
            ItemDrop.ItemData data = item.GetComponent<ItemDrop>().m_itemData;
            Assert.Equal("Belvinia's head", data.m_shared.m_name);
            Assert.Single(data.m_shared.m_icons);
            // The deer trophy keeps its own name, so changing the clone's name did not change the
            // trophy.
            Assert.Equal("$item_trophydeer", ObjectDB.instance.GetItemPrefab("TrophyDeer").GetComponent<ItemDrop>().m_itemData.m_shared.m_name);
            Run("spawn BelviniaHead 3 0 3 Dropped");
            MeshRenderer model = Commands.Find("Dropped").GetComponentsInChildren<MeshRenderer>(true).Single(r => r.name == "BelviniaModel");
            // A dropped head shows its model, enabled and active in the hierarchy.
            Assert.True(model.enabled && model.gameObject.activeInHierarchy);
        }

        [Fact]
        public void BlipsPlayWhileALineTypesAndWavFilesReplaceTheChirp()
        {
            TakeHead();
            Run("sounds");
            Call("Say", "t", "Listen to me, I am talking.", 0f);
            Run("wait 1");
            // With no voice files, the typed line plays the built-in mimirblip sound.
            Assert.Contains("mimirblip", Run("sounds"));
            // Voice files are looked for in a BelviniaVoice folder beside the plug-in's assembly.
            string folder = Path.Combine(Path.GetDirectoryName(typeof(BelviniaPlugin).Assembly.Location), "BelviniaVoice");
            Directory.CreateDirectory(folder);
            try
            {
                // One second of 8-bit mono silence at 8000 Hz.
                byte[] wav = new byte[44 + 8000];
                System.Text.Encoding.ASCII.GetBytes("RIFF").CopyTo(wav, 0);
                System.Text.Encoding.ASCII.GetBytes("WAVEfmt ").CopyTo(wav, 8);
                BitConverter.GetBytes(16).CopyTo(wav, 16);
                BitConverter.GetBytes((short)1).CopyTo(wav, 20);
                BitConverter.GetBytes((short)1).CopyTo(wav, 22);
                BitConverter.GetBytes(8000).CopyTo(wav, 24);
                BitConverter.GetBytes((short)8).CopyTo(wav, 34);
                System.Text.Encoding.ASCII.GetBytes("data").CopyTo(wav, 36);
                BitConverter.GetBytes(8000).CopyTo(wav, 40);
                File.WriteAllBytes(Path.Combine(folder, "hum.wav"), wav);
                // Clearing voiceLoaded makes the plug-in load the voice folder again before the
                // next line, so hum.wav is found.
                Set("voiceLoaded", false);
                Call("Say", "t2", "And now in my own voice.", 0f);
                Run("wait 1");
                string played = Run("sounds");
                Assert.Contains("hum.wav", played);
                // Once a WAV file is present it is played instead of the chirp.
                Assert.DoesNotContain("mimirblip", played);
            }
            finally { Directory.Delete(folder, true); }
        }

        [Fact]
        public void TheColourSettingsRecolourTheHead()
        {
            // The lit material starts white on default settings.
            Assert.Equal(Color.white, Get<Material>("litMat").color);
            Run("key F8", "click 551 619", "wait 0.1");
            Color c = Get<Material>("litMat").color;
            Assert.Equal(1f, c.r, 2);
            Assert.Equal(0.675f, c.g, 2);
            Assert.Equal(0.675f, c.b, 2);
        }
    }

    /// <summary>
    /// The hook empties Shader.Available before the plug-in loads, so it starts in the 2D overlay
    /// mode.
    /// </summary>
    public class TwoDModeTest : HostTest
    {
        // Default settings: with no 3D head there is nothing to find, so the overlay counts as owned.
        public TwoDModeTest() : base(() => Shader.Available.Clear()) { }

        [Fact]
        public void WithoutShadersThePlaceholderHeadAndBubbleAreDrawn()
        {
            Assert.Contains("loaded (2D overlay)", log.ToString());
            Call("Say", "t", "No shaders, no body, no problem.", 0f);
            Run("wait 2");
            // Counts drawn textures that are either 40 by 48 or square and wider than 100; three
            // must be drawn.
            Assert.Equal(3, GUI.LastPass.Count(d => d.kind == "Texture" && d.texture is Texture2D t && t.width == 40 && t.height == 48 || d.kind == "Texture" && d.rect.width > 100 && d.rect.width == d.rect.height));
            Assert.Contains("] No shaders, no body, no problem. a=1", Screen());
            Hush();
            Run("key F9");
            // The ask key still speaks in 2D mode, and chat questions are still answered.
            Assert.True(Get<float>("speakDuration") > 0f);
            Hush();
            Run("chat belvinia how do I make a bronze sword?", "wait 1");
            Assert.Contains("Bronze sword", Said);
        }
    }
}
