// Rules of the head's answers: the order Answer tries its checks in, each answerer's reading of
// the world's own data, where-sources by kind, and the ranking of sources by the asker's land.
using System;
using System.Collections.Generic;
using Xunit;

namespace Belvinia.Tests
{
    public class AnswerTests : HostTest
    {
        string Ask(string q) { return (string)Call("Answer", q, player, "Ragnar"); }
        string Where(string q) { return (string)Call("WhereAnswer", q, "Ragnar", player); }

        [Fact]
        public void AnswerTriesItsChecksInOrderAndAlwaysAnswers()
        {
            // A joke beats a creature named in the same question.
            Assert.Contains(Ask("tell me a joke about how to kill a troll"), Lines("DadJokes"));
            // Taming comes before killing; "pigs" are boars to the lookups.
            Assert.StartsWith("To tame Boar, ", Ask("how do i tame pigs, or should i kill them"));
            // Where comes before conversions, conversions before recipes.
            Assert.Contains("Mine the copper deposits", Ask("how do i make copper, and where do i get it"));
            Assert.StartsWith("Put Copper ore into a ", Ask("how do i make copper"));
            Assert.Equal("To make Bronze you need 2 Copper, 1 Tin at a Forge. You're welcome.", Ask("how do i make bronze"));
            // Lookup: the longest name wins (an item over a shorter creature), and a building
            // question gets the building.
            Assert.Equal("Troll: 600 health. Drops: Fine wood.", Ask("what is a troll"));
            Assert.Equal("Boar meat. Weighs 1.", Ask("what is boar meat"));
            Assert.Equal("To build Workbench you need 10 Wood.", Ask("how do i build a workbench"));
            // Nothing known: one of the fallback lines, never null.
            string fall = Ask("xyzzy");
            Assert.True(fall.StartsWith("A fine question, Ragnar.") || fall.StartsWith("I am wise, not all-knowing.") || fall.StartsWith("Hmm. Even my severed head"), fall);
        }

        [Fact]
        public void KillAndTameAnswersReadModifiersTamingTimeAndFood()
        {
            Assert.Equal("Troll has 600 health. It is weak to fire. It resists pierce. Block just before its blow lands to parry and open it up.", Ask("how do i kill a troll"));
            Assert.Equal("Boar has 10 health. It has no particular weakness, so bring your best weapon. Block just before its blow lands to parry and open it up.", Ask("how do i kill a boar"));
            Assert.EndsWith("Summon it at its altar, and bring food, mead and a shield.", Ask("how do i defeat eikthyr"));
            Assert.StartsWith("To tame Boar, stay calm near it, keep it penned in, and feed it Raspberries, Mushroom. It takes about 30 minutes of being fed", Ask("how do i tame a boar"));
            Assert.Equal("Troll cannot be tamed. Some things are better left wild, or dead.", Ask("how do i tame a troll"));
        }

        [Fact]
        public void RecipeAndConversionAnswersNameStationsAndInputs()
        {
            // The longest recipe name in the question wins: the sword, not its bronze.
            Assert.Equal("To make Bronze sword you need 2 Wood, 8 Bronze, 2 Leather scraps at a Forge. You're welcome.", Call("RecipeAnswer", "how do i make a bronze sword"));
            Assert.Null(Call("RecipeAnswer", "how do i make a cuirass"));
            Assert.Equal("Cook Boar meat on a Cooking station to get Cooked boar meat. Turn it before it burns.", Call("ConversionAnswer", "how do i get cooked boar meat"));
            Assert.StartsWith("Tasty mead: first make Tasty mead base, then ferment it in a ", (string)Call("ConversionAnswer", "how do i make tasty mead"));
            string smelt = (string)Call("ConversionAnswer", "how do i make tin");
            Assert.StartsWith("Put Tin ore into a ", smelt);
            Assert.EndsWith(" to get Tin, and keep its fuel topped up.", smelt);
        }

        [Fact]
        public void WhereAnswerNamesEachKindOfSource()
        {
            Assert.Null(Where("how do i make copper"));
            Assert.Contains("Mine the copper deposits, in the Black Forest.", Where("where do i find copper ore"));
            Assert.Contains("Pluck it from raspberrybush.", Where("where can i find raspberries"));
            Assert.Contains("Kill a boar, right here in the Meadows, and loot it.", Where("where do i find leather scraps"));
            Assert.Contains("Fell oak trees, right here in the Meadows.", Where("where do i get fine wood"));
            Assert.Contains("Build a beehive, and it will make it for you over time.", Where("where do i get honey"));
            Assert.Contains("Buy it from Haldor, and bring coin.", Where("where do i get a fishing rod"));
            Assert.Contains("Craft it at a workbench, from 10 wood, 8 leather scraps.", Where("where do i get a crude bow"));
            // A converted item: the ingredient's own source, then the conversion.
            Assert.Contains("Kill a boar, right here in the Meadows, and loot it. Then cook boar meat on a cooking station.", Where("where do i get cooked boar meat"));
            Assert.StartsWith("Leather helmet? I can't say where it comes from, Ragnar.", Where("where do i get a leather helmet"));
        }

        [Fact]
        public void SourcesInTheAskersLandComeFirst()
        {
            Assert.Contains("Fell beech trees, right here in the Meadows.", Where("where do i get wood"));
            Run("move Ragnar 400 0 0");
            Assert.Contains("Kill a greydwarf, right here in the Black Forest, and loot it.", Where("where do i get wood"));
            Assert.Contains("Kill a boar, in the Meadows, and loot it.", Where("where do i get leather scraps"));
            Assert.Equal("the Black Forest", Get<string>("curLand"));
            // TopList: this land, then no land, then elsewhere, cut at max; without biomes, input order.
            var l = new List<string> { "boar", "troll", "raspberrybush", "x", "oak trees" };
            Assert.Equal("troll (right here in the Black Forest), raspberrybush, boar (the Meadows), oak trees (the Meadows or the Plains)", Call("TopList", l, 5, true));
            Assert.Equal("troll (right here in the Black Forest), raspberrybush", Call("TopList", l, 2, true));
            Assert.Equal("boar, troll, raspberrybush, oak trees", Call("TopList", l, 5, false));
        }
    }
}
