// Rules of the head's talk, weather and oak: Say's cooldowns scaled by CoolScale, the forecast
// that replays the game's weighted weather pick, and the position-based roll of the hollow oak.
using Host;
using UnityEngine;
using Xunit;

namespace Belvinia.Tests
{
    public class TalkTests : HostTest
    {
        bool Say(string id, string text, float cooldown) { return (bool)Call("Say", id, text, cooldown); }
        float Scale() { return (float)Call("CoolScale"); }
        string Predict(long period, BiomeSector b, bool deepNorth = false) { return (string)Call("PredictWeather", EnvMan.instance, period, b, false, deepNorth); }

        [Fact]
        public void SayRefusesAnIdWithinItsScaledCooldownAndTheBubbleStaysBusyByLength()
        {
            // Default chattiness 0.5 scales a 10 s cooldown to 14.5 s; a refused call does not
            // restart it.
            Assert.True(Say("t", "First.", 10f));
            Run("wait 14");
            Assert.False(Say("t", "Again.", 10f));
            Assert.Equal("First.", Said);
            Run("wait 1");
            Assert.True(Say("t", "Again.", 10f));
            // Ids are separate, a zero cooldown is never refused, and Say replaces a line still
            // on screen (callers check Speaking).
            Assert.True(Say("u", "Other.", 10f));
            Assert.True(Say("z", "Zero.", 0f));
            Assert.True(Say("z", "Zero again.", 0f));
            Assert.Equal("Zero again.", Said);
            // At chattiness 1 the same cooldown is 4 s.
            Get<BepInEx.Configuration.ConfigEntry<float>>("chattiness").Value = 1f;
            Assert.True(Say("c", "Chatty.", 10f));
            Run("wait 3.8");
            Assert.False(Say("c", "Chatty.", 10f));
            Run("wait 0.4");
            Assert.True(Say("c", "Chatty.", 10f));
            // A 38-character line keeps the bubble busy 38/38 + 6 = 7 s.
            Assert.True(Say("b", new string('x', 38), 0f));
            Run("wait 6.9");
            Assert.True((bool)Call("Speaking"));
            Run("wait 0.2");
            Assert.False((bool)Call("Speaking"));
        }

        [Fact]
        public void CoolScaleFollowsChattinessAndGrowsWithPlayersNearWhenGroupQuietIsOn()
        {
            var chat = Get<BepInEx.Configuration.ConfigEntry<float>>("chattiness");
            Assert.Equal(1.45f, Scale(), 3);
            chat.Value = 0f;
            Assert.Equal(2.5f, Scale(), 3);
            chat.Value = 1f;
            Assert.Equal(0.4f, Scale(), 3);
            chat.Value = 0.5f;
            // Two other players within 40 m count, one 100 m away does not: 1.45 x (1 + 0.5 x 2).
            Run("spawn Player 10 0 0 Bjorn", "spawn Player 0 0 -30 Sven", "spawn Player 100 0 0 Leif", "wait 1.1");
            Assert.Equal(2, Get<int>("nearPlayers"));
            Assert.Equal(2.9f, Scale(), 3);
            Get<BepInEx.Configuration.ConfigEntry<bool>>("groupQuiet").Value = false;
            Assert.Equal(1.45f, Scale(), 3);
        }

        [Fact]
        public void TheForecastReplaysTheGamesPickPerPeriodAndLeavesRandomAlone()
        {
            // The game's own pick for each period (EnvMan seeds Random with the period) is what
            // the replay gives, in two biomes, and again on a second ask.
            foreach (var (x, biome) in new[] { (0f, BiomeSector.Meadows), (400f, BiomeSector.BlackForest) })
            {
                Run("move Ragnar " + x + " 0 0");
                for (long p = 0; p < 12; p++)
                {
                    ZNet.instance.m_netTime = p * 600 + 1;
                    Run("wait 0.03");
                    string game = EnvMan.instance.GetCurrentEnvironment().m_name;
                    Assert.Equal(game, Predict(p, biome));
                    Assert.Equal(game, Predict(p, biome));
                }
            }
            // The caller's Random sequence goes on as if no forecast was made.
            Random.InitState(42);
            Random.Range(0f, 1f);
            float second = Random.Range(0f, 1f);
            Random.InitState(42);
            Random.Range(0f, 1f);
            Predict(5, BiomeSector.Meadows);
            Assert.Equal(second, Random.Range(0f, 1f));
            // A flagged entry overrides the pick where it applies; a biome with no weather gives "?".
            EnvMan.instance.GetAvailableEnvironments(BiomeSector.Meadows)[1].m_deepnorthOverride = true;
            for (long p = 0; p < 4; p++) Assert.Equal("Misty", Predict(p, BiomeSector.Meadows, true));
            Assert.Equal("?", Predict(3, BiomeSector.Plains));
        }

        [Fact]
        public void ForecastTextAnnouncesOnlyChangesAndWarnsOfWetWeather()
        {
            // Meadows, periods 0 to 8: Clear, Rain, Clear, Misty, Clear, Clear, Clear, Clear, Rain.
            string[] seq = { "Clear", "Rain", "Clear", "Misty", "Clear", "Clear", "Clear", "Clear", "Rain" };
            for (int p = 0; p < seq.Length; p++) Assert.Equal(seq[p], Predict(p, BiomeSector.Meadows));
            string Forecast(double now, string env) { ZNet.instance.m_netTime = now; return (string)Call("ForecastText", env, "Ragnar"); }
            // Period 4: the next two stay clear.
            Assert.EndsWith(" Now, the sky is open and clear. Nothing changes for a good while. Make good use of it, Ragnar.", Forecast(2700, "clear"));
            // Period 6: the unchanged period 7 is skipped, period 8's rain is 15 minutes off.
            Assert.EndsWith(" Now, the sky is open and clear. In about 15 minutes, rain will come. Find a roof, a fire, and a dry cloak, Ragnar.", Forecast(3900, "clear"));
            // Period 0, 30 s before rain: under a minute is "a moment"; both changes are told.
            Assert.EndsWith(" In a moment, rain will come. In about 10 minutes, the sky will clear. Find a roof, a fire, and a dry cloak, Ragnar.", Forecast(570, "clear"));
            // Wet weather now warns even when it is about to clear (period 5, raining).
            Assert.EndsWith(" Now, rain falls on our heads. In about 5 minutes, the sky will clear. Find a roof, a fire, and a dry cloak, Ragnar.", Forecast(3300, "rain"));
            Player.m_localPlayer = null;
            Assert.Null(Forecast(2700, "clear"));
        }

        [Fact]
        public void StormMinutesCountsToAStormInTheNextTwoPeriodsOnly()
        {
            // Black Forest, periods 2 to 6: Clear, ThunderStorm, Clear, Rain, Clear.
            Run("move Ragnar 400 0 0");
            Assert.Equal("ThunderStorm", Predict(3, BiomeSector.BlackForest));
            Assert.Equal("Rain", Predict(5, BiomeSector.BlackForest));
            Assert.Equal("Clear", Predict(6, BiomeSector.BlackForest));
            ZNet.instance.m_netTime = 1500;
            Assert.Equal(5, Call("StormMinutes", "clear"));
            // A storm already here, or none in periods 5 and 6, gives -1.
            Assert.Equal(-1, Call("StormMinutes", "thunderstorm"));
            ZNet.instance.m_netTime = 2460;
            Assert.Equal(-1, Call("StormMinutes", "clear"));
            Assert.Equal(9, Call("RainMinutes", "clear"));
        }

        [Fact]
        public void StableHashDependsOnlyOnTheCharacters()
        {
            // A fixed value, unlike string.GetHashCode, which changes from run to run.
            Assert.Equal(-1166681574, BelviniaPlugin.StableHash("BelviniaHead"));
            Assert.Equal(BelviniaPlugin.StableHash("BelviniaHead"), BelviniaPlugin.StableHash(new string("BelviniaHead".ToCharArray())));
            // Both halves count: swapping the odd and even characters changes it; an odd length
            // reads no further than the end.
            Assert.NotEqual(BelviniaPlugin.StableHash("ab"), BelviniaPlugin.StableHash("ba"));
            Assert.Equal(1099313834, BelviniaPlugin.StableHash("abc"));
            Assert.NotEqual(BelviniaPlugin.StableHash("abc"), BelviniaPlugin.StableHash("abd"));
        }

        [Fact]
        public void OakQualifiesByItsRoundedSpotAgainstTheChance()
        {
            bool Oak(float x, float z, float chance) { return (bool)Call("OakQualifies", new Vector3(x, 3f, z), chance); }
            // The example oak at (14, 29) rolls 5 of 1000: under the default 0.05 and 0.01, not
            // under 0.004.
            Assert.True(Oak(14f, 29f, Get<BepInEx.Configuration.ConfigEntry<float>>("oakChance").Value));
            Assert.True(Oak(14f, 29f, 0.01f));
            Assert.False(Oak(14f, 29f, 0.004f));
            // Whole metres decide: a drifted oak rolls the same; the next spot rolls 258.
            Assert.True(Oak(14.4f, 28.6f, 0.05f));
            Assert.False(Oak(14f, 28f, 0.05f));
            // Chance 0 never and 1 always, also where the raw hash is negative (-14, 29).
            Assert.False(Oak(-14f, 29f, 0f));
            Assert.True(Oak(-14f, 29f, 1f));
            Assert.False(Oak(14f, 29f, 0f));
            Assert.True(Oak(14f, 28f, 1f));
        }
    }
}
