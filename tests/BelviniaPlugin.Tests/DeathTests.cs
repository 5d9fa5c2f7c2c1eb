// Rules of the death remark (what killed the local player, and the line the insult level picks
// a few seconds later) and of the forge watch (gear that rises or vanishes at a forge).
using System;
using BepInEx.Configuration;
using Host;
using UnityEngine;
using Xunit;

namespace Belvinia.Tests
{
    public class DeathTests : HostTest
    {
        // Draws the same index every time (cut to the range asked), so the column and insult are known.
        class Fixed : System.Random { readonly int n; public Fixed(int n) { this.n = n; } public override int Next(int max) { return Math.Min(n, max - 1); } }

        string Die(HitData.HitType type, Character by = null)
        {
            player.Damage(new HitData { m_hitType = type, m_attacker = by, m_damage = new HitData.DamageTypes { m_damage = 1000f } });
            player.Respawn();
            return Get<string>("pendingDeath");
        }

        [Fact]
        public void TheCauseComesFromTheAttackerThenTheHitTypeThenTheAilments()
        {
            Run("spawn Troll 20 0 30 Troll", "spawn Eikthyr -20 0 30 Eikthyr", "hit Ragnar 1000 Troll");
            player.Respawn();
            Assert.Equal("creature", Get<string>("pendingDeath"));
            Assert.Equal("Troll", Get<string>("pendingKiller"));
            // Another attacker beats the hit type; a boss is "boss". His own hit falls through.
            Assert.Equal("boss", Die(HitData.HitType.Fall, Commands.Find("Eikthyr").GetComponent<Character>()));
            Assert.Equal("Eikthyr", Get<string>("pendingKiller"));
            Assert.Equal("fall", Die(HitData.HitType.Fall, player));
            Assert.Null(Get<string>("pendingKiller"));
            // The hit type beats the ailments.
            SEMan se = player.GetSEMan();
            se.AddStatusEffect("Burning");
            Assert.Equal("hotwater", Die(HitData.HitType.Water));
            Assert.Equal("fire", Die(HitData.HitType.EnemyHit));
            // Cold overrides an earlier burn, a later poison or burn does not override cold, smoke ends the scan.
            se.AddStatusEffect("Frost");
            se.AddStatusEffect("Poison");
            se.AddStatusEffect("Burned");
            Assert.Equal("cold", Die(HitData.HitType.EnemyHit));
            se.GetStatusEffects().Clear();
            se.AddStatusEffect("Smoked");
            se.AddStatusEffect("Frost");
            Assert.Equal("smoke", Die(HitData.HitType.EnemyHit));
            se.GetStatusEffects().Clear();
            Assert.Equal("other", Die(HitData.HitType.EnemyHit));
        }

        [Fact]
        public void TheLineComesThreeSecondsLaterFromTheColumnsOfTheInsultLevel()
        {
            TakeHead();
            NoTips();
            string Speak(string level, int draw, Action die)
            {
                Get<ConfigEntry<string>>("rudeLevel").Value = level;
                Set("random", new Fixed(draw));
                Hush();
                die();
                Run("wait 2.5");
                Assert.Equal("", Said);
                Run("wait 1");
                return Said;
            }
            // Off: a clean line (columns 1 and 2) with the name; the others: a rude line (3 and
            // 4) with an insult for "dipshit", mild at Ribbing, harsh at Rude, a capital kept.
            Assert.Equal("A long drop. Look before you leap, Ragnar.", Speak("Off", 1, () => Die(HitData.HitType.Fall)));
            Assert.Equal("Gravity beat you, numbskull.", Speak("Ribbing", 0, () => Die(HitData.HitType.Fall)));
            Assert.Equal("Dumbass, the ground doesn't move. You do.", Speak("Rude", 2, () => Die(HitData.HitType.Fall)));
            Run("spawn Troll 20 0 30 Troll");
            Assert.Equal("That Troll finished you, Ragnar. Take it slower.", Speak("Off", 0, () => { Run("hit Ragnar 1000 Troll"); player.Respawn(); }));
            // A cause with no row of its own takes the last row.
            Assert.Equal("You died, Ragnar. Not sure how. Don't do it again.", Speak("Off", 0, () => { Set("pendingDeath", "lost"); Set("deathTime", Time.time); }));
            // After twenty minutes the remark is dropped.
            Hush();
            Set("pendingDeath", "fall");
            Set("deathTime", Time.time - 1201f);
            Run("wait 0.5");
            Assert.Null(Get<string>("pendingDeath"));
            Assert.Equal("", Said);
        }
    }

    public class ForgeTests : HostTest
    {
        ItemDrop.ItemData sword;

        // Carries a new bronze sword (limit 4), or drops it, and lets the watch see the change.
        void Carry(int q)
        {
            sword = ObjectDB.instance.GetItemPrefab("SwordBronze").GetComponent<ItemDrop>().m_itemData.Clone();
            sword.m_quality = q;
            player.GetInventory().AddItem(sword);
            Run("wait 1");
        }

        void Drop() { player.GetInventory().RemoveItem(sword); Run("wait 1"); }

        void Quiet() { Hush(); Get<System.Collections.Generic.Dictionary<string, float>>("lastShown").Remove("forge_win"); }

        [Fact]
        public void AQualityRiseAtAForgeOrPastTheLimitIsCheered()
        {
            TakeHead();
            NoTips();
            Carry(1);
            Hush();
            // A rise within the limit: cheered only with a forge within 12 units; past it, anywhere.
            sword.m_quality = 2;
            Run("wait 1");
            Assert.Equal("", Said);
            sword.m_quality = 3;
            Run("spawn forge 5 0 27 forge_potential", "wait 1");
            Assert.Contains(Said, Lines("ForgeWinLines"));
            Run("move forge_potential 100 0 100");
            Quiet();
            sword.m_quality = 5;
            Run("wait 1");
            Assert.Contains(Said, Lines("ForgeWinLines"));
            // Replaced by a new piece of the same name and higher quality: a rebuild, judged by
            // the new piece, not a loss.
            Quiet();
            player.GetInventory().RemoveItem(sword);
            Carry(6);
            Assert.Contains(Said, Lines("ForgeWinLines"));
            Assert.DoesNotContain("left the inventory", log.ToString());
        }

        [Fact]
        public void GearAtItsLimitThatVanishesAtAForgeIsMourned()
        {
            TakeHead();
            NoTips();
            Carry(4);
            Hush();
            // Away from a forge a vanished piece stays quiet, and is logged.
            Drop();
            Assert.Equal("", Said);
            Assert.Contains("Belvinia forge watch: $item_swordbronze left the inventory (quality 4), no forge nearby, so I stayed quiet", log.ToString());
            // At a forge, a piece below its limit that vanishes is not a loss either.
            Run("spawn forge 5 0 27 forge_potential");
            Carry(3);
            Drop();
            Assert.Equal("", Said);
            Carry(4);
            Drop();
            Assert.Contains(Said, Lines("ForgeLoseLines"));
        }
    }
}
