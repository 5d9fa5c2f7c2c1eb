/*
 * Turns the player's typed questions and in-game events into lines for the head to speak. Answer
 * tests a question against keyword groups in a fixed order and hands it to topic answerers that
 * return null when they have nothing. It ends on a random fallback, so it always yields a line.
 * Death events and the periodic watchers for forge results, weapons, beds, burning, idling, weight
 * and tamed animals each throttle themselves with a next-scan time and compare against fields that
 * hold the previous state, so they speak only on a change. Kill and pet lines go onto the sched
 * queue, which RunSched drains once each entry is due, and CoolScale stretches the kill and tamed
 * cooldowns by chattiness and company.
 */
using System;
using System.Collections.Generic;
using BepInEx;
using HarmonyLib;
using UnityEngine;

// Belvinia, the severed head from Norse myth, who kept the well of wisdom.
// Hangs from the player's hip. Odin's advisor: the smartest man in the
// nine realms, forever opinionated, sometimes funny, often unimpressed.
public partial class BelviniaPlugin : BaseUnityPlugin
{
    /// <summary>
    /// Returns a reply for personal and chatty questions, or null so Answer moves on to its later
    /// checks. Groups are tested from top to bottom and the first group with any matching phrase
    /// wins. Each group picks one of two lines through One, and some of those lines have the
    /// player's name spliced in.
    /// </summary>
    string SmallTalk(string q, string nm)
    {
        if (Has(q, new string[] { "how old", "your age", "when were you born", "birthday" }))
            return One(new string[] {
                "Older than the oak you pulled me from, " + nm + ". Older than your longhouse, your clan and your grandmother's grandmother. I stopped counting around the third Ragnarok rumour.",
                "Ancient. The Vanir took my head long before you were born, and Odin kept me talking. I have been counting ever since, but I lose track around the thousandth winter." });
        if (Has(q, new string[] { "where are you from", "where were you born", "your home", "where do you live" }))
            return One(new string[] {
                "I was born beside the well of wisdom, under the roots of Yggdrasil. Now I live on your belt. It's a downgrade, but the view is better.",
                "Belvinia's well, in the roots of the world tree. These days, wherever your hip happens to be." });
        if (Has(q, new string[] { "are you alive", "are you real", "are you dead", "are you a ghost", "are you human" }))
            return One(new string[] {
                "Alive? Debatable. Real? Very. I'm a talking head. What more do you want?",
                "I was beheaded and preserved with herbs by Odin. Whether that counts as alive, I leave to the philosophers." });
        if (Has(q, new string[] { "favourite colour", "favorite colour", "favourite color", "favorite color", "what colour", "what color" }))
            return One(new string[] {
                "Gold, like my eyes. Next would be the blue of a clear sky, if I were ever allowed to see one.",
                "Whatever colour the tint slider has me today." });
        if (Has(q, new string[] { "favourite food", "favorite food", "what do you eat", "do you eat", "are you hungry" }))
            return One(new string[] {
                "I haven't eaten since before your language existed. But I hear honey is nice.",
                "Food? I'm a head with no stomach. I live vicariously through your cooking." });
        if (Has(q, new string[] { "do you sleep", "are you tired", "do you dream" }))
            return One(new string[] {
                "I haven't slept in centuries. I dream a little, mostly of having arms.",
                "Sleep is for heads with necks. I just stare." });
        // "family" is a bare word, so any question that contains it lands here, not only questions
        // about the head's relatives.
        if (Has(q, new string[] { "are you married", "do you have a wife", "do you have a girlfriend", "do you have a boyfriend", "are you single", "have kids", "family" }))
            return One(new string[] {
                "A severed head isn't much of a catch. I'm married to the well of wisdom, if you must know.",
                "No wife, no kids. Just you, and a very long belt." });
        if (Has(q, new string[] { "who made you", "who created you", "who is your master", "who is your father" }))
            return One(new string[] {
                "Odin kept me, the Aesir sent me, and a modder in a text editor wrote my lines. Take your pick.",
                "The Aesir, the Vanir, and a very stubborn programmer. I'll let you decide who to blame." });
        if (Has(q, new string[] { "are you smart", "are you wise", "are you clever", "how smart" }))
            return One(new string[] {
                "I am the smartest man in the nine realms. It says so on the tin. Ask me anything.",
                "Wisest in all the nine realms. Which, given the competition, is not as hard as it sounds." });
        if (Has(q, new string[] { "do you hate me", "are you mad", "are you angry", "do you like me" }))
            return One(new string[] {
                "Hate you? Never. I just complain a lot. It's my love language.",
                "I like you fine, " + nm + ". You carry me around, and you never put me down in the swamp." });
        if (Has(q, new string[] { "are you scared", "are you afraid", "do you fear" }))
            return One(new string[] {
                "Of what? Dying again? I did that already. It was fine.",
                "Only of being left at the bottom of a lake. Please don't do that." });
        if (Has(q, new string[] { "are you happy", "are you sad", "are you lonely", "how are you", "how do you feel" }))
            return One(new string[] {
                "I'm a head on a belt at the edge of the world. Could be worse. You could be a draugr.",
                "Content. Mostly. Ask me again after the next troll." });
        if (Has(q, new string[] { "what do you want", "what is your purpose", "why are you here", "why do you exist" }))
            return One(new string[] {
                "To keep you alive and tell you things you won't listen to. It's a very small purpose, but it's mine.",
                "Odin said, 'Go and talk.' So I talk." });
        if (Has(q, new string[] { "do you like this", "do you like valheim", "do you like it here", "favourite biome", "favorite biome" }))
            return One(new string[] {
                "I like the Meadows. Gentle, sunny, nothing trying to eat me. Everything after that is a mistake.",
                "Valheim? A fine place to be beheaded in." });
        if (Has(q, new string[] { "tell me a secret", "any secrets", "what do you know" }))
            return One(new string[] {
                "A secret? The boars are afraid of fire. Don't tell them I told you.",
                "I know where every well in the nine realms is. I just can't tell you, because wisdom has a price." });
        // All of these phrases, greetings and partings alike, draw from the same two parting
        // lines, whatever the time of day.
        if (Has(q, new string[] { "good morning", "good night", "goodnight", "good evening", "see you", "goodbye", "bye" }))
            return One(new string[] {
                "Sleep well, " + nm + ". I'll keep watch. Badly.",
                "Farewell, " + nm + ". Don't die while I'm not looking." });
        if (Has(q, new string[] { "i'm bored", "im bored", "i am bored" }))
            return One(new string[] {
                "Bored? Go and kill something. Or sit by the fire and let me tell you a joke. They're terrible.",
                "Idle hands. Build something, or go and find the next boss." });
        if (Has(q, new string[] { "i'm scared", "im scared", "i am scared" }))
            return One(new string[] {
                "Fear is sensible here. Keep your shield up and your back to a wall. I'm right here.",
                "It's alright, " + nm + ". Take a breath and light a fire." });
        return null;
    }

    /// <summary>
    /// Builds the head's reply by trying checks in a fixed order, so an earlier match shadows later
    /// ones. Topic answerers return null when they have nothing, and control then falls through to
    /// the next check. The final fallback means a line always comes back.
    /// </summary>
    string Answer(string q, Player lp, string nm)
    {
        // Jokes, insults, fortunes and love lines come first, so a question containing "joke" gets
        // a joke even if it also names a creature or a biome.
        if (Has(q, new string[] { "joke", "funny", "make me laugh" }))
            return DadJokes[random.Next(DadJokes.Length)];
        if (Has(q, new string[] { "insult", "roast", "smartass", "sarcas" }))
            return SmartassLines[random.Next(SmartassLines.Length)];
        if (Has(q, new string[] { "fortune", "my future", "foretell", "prophecy", "prophesy", "omen", "what lies ahead", "in store", "my fate", "read my palm" }))
            return FortuneLines[random.Next(FortuneLines.Length)].Replace("{name}", nm);
        // "like me" and "do you like" are broad, so a question such as "do you like it here" gets
        // a love line before SmallTalk is ever tried.
        if (Has(q, new string[] { "love you", "love me", "do you love", "like me", "do you like", "care about me" }))
            return LoveLines[random.Next(LoveLines.Length)].Replace("{name}", nm);

        // pigs and hogs are all boars to the lookups below
        string norm = q.Replace("pigs", "boar").Replace("pig", "boar").Replace("piglet", "boar").Replace("hog", "boar");
        if (Has(norm, new string[] { "tame", "taming", "domesticate", "breed" }))
        {
            string tame = TameAnswer(norm);
            if (tame != null) return tame;
        }
        // The trailing space in "beat " requires a word break after it, so "beat the troll"
        // matches here but "beats" does not.
        if (Has(norm, new string[] { "kill", "slay", "beat ", "defeat", "weak", "hunt", "fight" }))
        {
            string kill = KillAnswer(norm);
            if (kill != null) return kill;
        }
        // Where and biome answers are tried without any keyword gate. Each one decides for itself
        // whether the question fits and returns null otherwise.
        string where = WhereAnswer(q, nm, lp);
        if (where != null) return where;
        string biome = BiomeAnswer(q, nm);
        if (biome != null) return biome;
        // The region keywords only gate the call. If NorthAnswer returns null, the question
        // carries on to the Ashlands check and beyond.
        if (Has(q, new string[] { "deep north", "winding", "morkhalla", "mörkhalla", "jotun", "kall", "fimbul", "intricate", "malicious" }))
        {
            string north = NorthAnswer(q);
            if (north != null) return north;
        }
        if (Has(q, new string[] { "ashlands", "ash lands", "boiling", "drakkar", "bonemaw", "charred", "fortress", "putrid", "morgen", "lava", "fader" }))
        {
            string ash = AshAnswer(q);
            if (ash != null) return ash;
        }
        string small = SmallTalk(q, nm);
        if (small != null) return small;

        if (Has(q, new string[] { "thank" }))
            return "Don't mention it, " + nm + ". Truly. I have a reputation to keep.";
        if (Has(q, new string[] { "who are you", "your name", "what are you" }))
            return "I am Belvinia, keeper of wisdom, severed from my body and hung from a belt. It's a living.";
        if (Has(q, new string[] { "help", "what can i ask", "what can you" }))
            return "Ask me about: how to make something, your best skill, where you are, the next boss, the weather, the time, your health, food, copper, tin, iron, silver, building, a joke, or an insult. Start with my name.";
        // These three substrings all lead to the same fixed text about the forge and its idols.
        if (Has(q, new string[] { "potential", "idol", "fop" }))
            return "The Forge of Potential sits somewhere in the Mountains. Feed it an idol of the right tier, a Battle Idol for weapons and tools or a Protection Idol for armor, and it pushes your gear one quality level past its normal limit. Success is about two in three. Failure destroys the item. I would not risk it. Then again, I have no gear to lose.";

        // Descriptive phrasings go to Lookup with false. The crafting branch below calls it again
        // with true, after its own answerers.
        if (Has(q, new string[] { "what is", "what's", "whats", "tell me about", "about the", "about a", "what does", "stats", "describe", "who is", "info", "drop", "health does", "how strong" }))
        {
            string found = Lookup(q, false);
            if (found != null) return found;
        }
        // SkillSummary can return null, and in that case the question keeps falling through.
        if (Has(q, new string[] { "skill", "best at", "good at", "level" }))
        {
            string skills = SkillSummary(lp);
            if (skills != null) return skills;
        }
        // Conversions are tried before recipes, and recipes before the item lookup. A question
        // that fits more than one gets the first answer that is not null.
        if (Has(q, new string[] { "make", "craft", "recipe", "need", "ingredient", "cook", "forge", "build", "how do i", "how to", "brew", "ferment", "smelt", "bake" }))
        {
            string conv = ConversionAnswer(q);
            if (conv != null) return conv;
            string recipe = RecipeAnswer(q);
            if (recipe != null) return recipe;
            string item = Lookup(q, true);
            if (item != null) return item;
        }
        // This branch always returns, with a fixed reply when BossHint is null. Any question still
        // unanswered that contains "next", "fight" or "defeat" therefore ends here and never
        // reaches the checks below.
        if (Has(q, new string[] { "boss", "next", "summon", "fight", "defeat", "altar" }))
        {
            string hint = BossHint();
            return hint != null ? hint : "I have no word on the next boss. Either you have beaten them all, or I have lost track. Likely the second.";
        }
        // This branch also always returns. The biome is passed to BiomeTip as its enum name.
        if (Has(q, new string[] { "where", "biome", "land", "area" }))
        {
            string tip = BiomeTip(lp.GetCurrentBiome().ToString());
            return tip != null ? tip : "I could not say where we are. Somewhere unpleasant, I expect.";
        }
        if (Has(q, new string[] { "weather", "rain", "storm", "snow", "wind", "fog" }))
        {
            // ForecastText gets the lower-cased environment name. When it has no forecast, the raw
            // name is echoed back; if the name is empty, the can't-read line is used instead.
            string env = CurrentEnvName();
            string forecast = ForecastText(env.ToLower(), nm);
            if (forecast != null) return forecast;
            return env.Length > 0 ? "The sky says: " + env + ". I am a head, not a seer. Look up." : "I cannot read the sky just now.";
        }
        // Always returns; IsNightNow picks between the two fixed lines.
        if (Has(q, new string[] { "time", "night", "dark", "day" }))
            return IsNightNow() ? "It is night. Greydwarves, draugr and worse come out. Stay near a fire." : "It is daytime. Make use of the light before it runs out.";
        // The guard needs a health that is not negative and a positive maximum, which also keeps
        // the division off zero. If it fails, the question falls through to the stamina and food
        // checks. Example: 30 of 120 gives 25 percent, and 0.25 is under 0.5, so the warning tail
        // is added.
        if (Has(q, new string[] { "health", "hp", "hurt", "heal", "life" }))
        {
            float hp = CallF(lp, "GetHealth");
            float maxHp = CallF(lp, "GetMaxHealth");
            if (hp >= 0f && maxHp > 0f)
                return "You are at " + Mathf.RoundToInt(hp / maxHp * 100f) + " percent health, " + nm + ". " +
                       (hp / maxHp < 0.5f ? "Eat, rest, or run." : "Not dead yet. Congratulations.");
        }
        // "tired" is also a SmallTalk phrase, and SmallTalk runs earlier, so "are you tired" is
        // answered there; only other stamina questions reach this line.
        if (Has(q, new string[] { "stamina", "tired", "run" }))
            return "Stamina returns faster when you stand still. Food with a lot of stamina helps most.";
        if (Has(q, new string[] { "food", "eat", "hungry", "meal" }))
            return "Eat three different foods. Health food keeps you alive, stamina food keeps you moving. Cooked meat and berries are a start.";
        // The ore and material checks are single substrings tested in this order, so a question
        // naming both copper and tin gets the copper line.
        if (Has(q, new string[] { "copper" }))
            return "Copper hides in the Black Forest, in pale deposits you dig with a pickaxe. Smelt it with tin for bronze.";
        if (Has(q, new string[] { "tin" }))
            return "Tin lies along the shores and water edges of the Black Forest. You need a bronze pickaxe or better to dig it.";
        if (Has(q, new string[] { "iron" }))
            return "Iron is in the Swamp, in the sunken crypts. Dig out the scrap iron, and bring a way to smelt it.";
        if (Has(q, new string[] { "silver" }))
            return "Silver is up in the Mountains. A wishbone from a defeated Bonemass helps you sniff out the veins.";
        if (Has(q, new string[] { "flint" }))
            return "Flint lies at the water edge in the Meadows. Look along the shore, and wear boots.";
        if (Has(q, new string[] { "build", "base", "house", "workbench", "roof" }))
            return "Build under a roof with a workbench and a fire. Comfort matters, and so do walls, because trolls do not knock.";
        if (Has(q, new string[] { "sail", "ship", "boat", "karve", "longship", "raft" }))
            return "Sail with the wind at your back, and drop the sail near shore. Storms will wreck a ship, so watch the sky. Ask me how to build a karve or longship for the materials.";
        if (Has(q, new string[] { "portal" }))
            return "A portal links two spots, and the same name connects them. Metals like ore and bars will not pass through one. Ask me how to build a portal.";
        if (Has(q, new string[] { "trader", "haldor", "coin", "merchant" }))
            return "Haldor the trader keeps a hut somewhere in the Black Forest. Sell him trophies and gems for coins, and look for him with the map.";
        if (Has(q, new string[] { "die", "death", "tombstone", "grave", "corpse" }))
            return "Your gravestone keeps your gear. Run back and get it. Dying also dents your skills a little, so try not to make a habit of it.";
        if (Has(q, new string[] { "sleep", "bed", "rest", "comfort" }))
            return "Rest under a roof, near a fire and a few comfy items, and you earn a rested bonus. A bed lets you sleep through the night once everyone is ready.";
        if (Has(q, new string[] { "mead", "potion", "brew", "ferment" }))
            return "Mead bases are made at a Mead Ketill, then fermented in a fermenter for a couple of days to make the finished mead. Ask me how to make a specific mead for its recipe.";
        if (Has(q, new string[] { "parry", "block", "shield" }))
            return "Block just before the blow lands to parry. It staggers the attacker and opens them to a strong hit. Timing matters more than the shield.";
        if (Has(q, new string[] { "weight", "overweight", "carry", "heavy" }))
            return "Too much weight slows you. Stash what you don't need in a chest, and the Megingjord belt raises your carry limit.";
        // A normalized TameAnswer attempt already ran earlier. Here Lookup gets the raw question
        // first, and the generic taming advice is the last resort.
        if (Has(q, new string[] { "tame", "taming", "pet", "wolf", "boar" }))
        {
            string pet = Lookup(q, false);
            if (pet != null) return pet;
            return "Feed a creature its favourite food in a quiet pen and it slowly tames. Keep them fed or they wander off.";
        }
        // One last Lookup runs with no keyword gate, so a question that only names something
        // Lookup knows still gets its entry.
        string known = Lookup(q, false);
        if (known != null) return known;
        // Greetings are checked after everything else, so a greeting that also asks where we are
        // is answered by the location checks above. The trailing space in "hi " keeps it from
        // matching inside words such as "this".
        if (Has(q, new string[] { "hello", "hi ", "hey", "hail" }))
            return "Hail, " + nm + ". You called? I was busy staring into the void.";
        // Built fresh on each call because the first line carries the player's name.
        string[] fallback = new string[] {
            "A fine question, " + nm + ". I have no idea. Try asking me about the land, the next boss, or a joke.",
            "I am wise, not all-knowing. Ask me something simpler, like where we are.",
            "Hmm. Even my severed head cannot answer that. Say 'Belvinia help' to see what I know.",
        };
        return fallback[random.Next(fallback.Length)];
    }

    /// <summary>
    /// Walks the queue from the end so that RemoveAt does not shift entries still to be visited,
    /// and entries that are not yet due stay for a later call. Kind 0 speaks through s.head and is
    /// dropped silently if s.head or its t is null. Kind 1 goes through Say under the shared "pair"
    /// key, and any other kind goes to RemoteSay with its stored key.
    /// </summary>
    void RunSched()
    {
        int i;
        for (i = sched.Count - 1; i >= 0; i--)
        {
            Sched s = sched[i];
            if (Time.time < s.at) continue;
            sched.RemoveAt(i);
            if (s.kind == 0) { if (s.head != null && s.head.t != null) HeadSay(s.head, s.text, 2.2f); }
            else if (s.kind == 1) Say("pair", s.text, 0f);
            else RemoteSay(s.key, s.text, 2.2f);
        }
    }

    /// <summary>
    /// Swaps the local player's own name for the configured form of address. When the setting is
    /// missing, empty or still "Name", or when the name belongs to someone else, the real name
    /// comes back unchanged.
    /// </summary>
    string Addr(string real)
    {
        string a = address != null ? address.Value : "Name";
        if (string.IsNullOrEmpty(a) || a == "Name") return real;
        Player lp = Player.m_localPlayer;
        if (lp != null && real == lp.GetPlayerName()) return a;
        return real;
    }

    /// <summary>
    /// Handles character deaths inside a catch-all, so a failed field read or lookup only means no
    /// line is spoken. The local player's own death is handed to RecordDeath, deaths on our side
    /// get a condolence, and only kills whose last hit came from the local player get a kill line.
    /// </summary>
    public void OnCharacterDied(Character victim)
    {
        try
        {
            Player lp = Player.m_localPlayer;
            if (lp == null || victim == null) return;
            if (IsDummy(victim)) return;
            if (victim == lp) { RecordDeath(lp); return; }
            // The lower-cased object name drives the skeleton tests below.
            string nm = victim.gameObject.name.ToLower();

            // tamed creatures and the players' side are ours: their deaths
            // get a condolence, never a kill line
            bool ours = victim.IsTamed() || victim.GetFaction() == Character.Faction.Players;
            // The && short-circuits, so skelLogs only counts skeleton deaths, and logging stops
            // after the first six.
            if (nm.Contains("skeleton") && skelLogs++ < 6)
                Logger.LogInfo("Belvinia death: " + nm + " tamed=" + victim.IsTamed() + " faction=" + victim.GetFaction() + " ourSide=" + ours);

            if (ours)
            {
                // 1600 is 40 squared, so only deaths within 40 units of the player count. They
                // also need head talk to be on and a head that is either owned or placed in the
                // world.
                if ((victim.transform.position - lp.transform.position).sqrMagnitude < 1600f && headTalk.Value &&
                    (Owned || worldHead != null) && Time.time >= nextPetLine)
                {
                    bool skeleton = nm.Contains("skeleton");
                    // The cooldown is set before queueing: 10 seconds after a skeleton, 20 after
                    // any other ally.
                    nextPetLine = Time.time + (skeleton ? 10f : 20f);
                    string owner = lp.GetPlayerName();
                    if (string.IsNullOrEmpty(owner)) owner = "friend";
                    string[] lines = skeleton ? SkeletonDeathLines : PetDeathLines;
                    // Kind 1 entries are spoken by RunSched through Say under the "pair" key once
                    // they are due.
                    AddSched(1, null, null, lines[random.Next(lines.Length)].Replace("{name}", Addr(owner)), 0.4f);
                }
                return;
            }

            // The last hit is read through Harmony's Traverse. A missing hit, or an attacker other
            // than the local player, means nothing is said.
            HitData hit = Traverse.Create(victim).Field("m_lastHit").GetValue<HitData>();
            if (hit == null || hit.GetAttacker() != lp) return;
            if (!killTalk.Value || !headTalk.Value) return;
            if (!Owned && worldHead == null) return;
            // Bosses skip the cooldown and the Speaking check but still push the cooldown forward.
            // Example: chattiness 0.5 gives CoolScale 1.45, so the next ordinary kill line waits
            // 36.25 seconds.
            bool boss = victim.IsBoss();
            if (!boss && (Time.time < nextKillLine || Speaking())) return;
            nextKillLine = Time.time + 25f * CoolScale();

            string who = lp.GetPlayerName();
            if (string.IsNullOrEmpty(who)) who = "friend";
            string[] pool = boss ? BossKillLines : KillLines;
            AddSched(1, null, null, pool[random.Next(pool.Length)].Replace("{name}", Addr(who)), 0.5f);
        }
        catch {}
    }

    /// <summary>
    /// Turns chattiness into a cooldown multiplier: 0 gives 2.5 and 1 gives 0.4. A missing setting
    /// counts as 0.5, which gives 1.45. With group quiet on, the multiplier grows by half for each
    /// nearby player, so two nearby players turn 1.45 into 2.9.
    /// </summary>
    float CoolScale()
    {
        float c = chattiness != null ? Mathf.Clamp01(chattiness.Value) : 0.5f;
        float s = Mathf.Lerp(2.5f, 0.4f, c);
        // with other players around, commentary eases off
        if (groupQuiet != null && groupQuiet.Value) s *= 1f + 0.5f * nearPlayers;
        return s;
    }

    /// <summary>
    /// Recolours the head's material only when the hue or amount setting has moved by more than
    /// 0.0001 since the last applied values. The cached values are updated before the _Color check,
    /// so a material without that property is not tested again until a setting changes.
    /// </summary>
    void ApplyTint()
    {
        if (litMat == null) return;
        if (Mathf.Abs(tintHue.Value - lastTintHue) < 0.0001f &&
            Mathf.Abs(tintAmt.Value - lastTintAmt) < 0.0001f) return;
        lastTintHue = tintHue.Value;
        lastTintAmt = tintAmt.Value;
        if (!litMat.HasProperty("_Color")) return;
        // Hue is clamped to 0..1, with saturation fixed at 0.65 and full brightness, and the
        // result is blended from white by the amount. Example: hue 0 gives (1, 0.35, 0.35), and
        // amount 0.5 lands on (1, 0.675, 0.675). Amount 0 leaves the head white.
        Color c = Color.HSVToRGB(Mathf.Clamp01(tintHue.Value), 0.65f, 1f);
        litMat.color = Color.Lerp(Color.white, c, Mathf.Clamp01(tintAmt.Value));
    }

    string Pick(string[] arr, string nm)
    {
        // The array must hold at least one line; with none, the index random.Next(0) returns is
        // out of range.
        return arr[random.Next(arr.Length)].Replace("{name}", nm);
    }

    /// <summary>
    /// Scans every network object instance in the scene for one whose name contains "potential",
    /// ignoring case, within r of pos; distances are compared squared. A missing scene, a missing
    /// table or any exception answers false. The cost grows with the number of objects, and
    /// ForgeWatch calls it at most once per scan.
    /// </summary>
    bool NearForge(Vector3 pos, float r)
    {
        try
        {
            if (ZNetScene.instance == null) return false;
            Dictionary<ZDO, ZNetView> all = Traverse.Create(ZNetScene.instance).Field("m_instances").GetValue<Dictionary<ZDO, ZNetView>>();
            if (all == null) return false;
            foreach (KeyValuePair<ZDO, ZNetView> kv in all)
            {
                ZNetView v = kv.Value;
                if (v == null) continue;
                if (v.name.IndexOf("potential", StringComparison.OrdinalIgnoreCase) < 0) continue;
                if ((v.transform.position - pos).sqrMagnitude < r * r) return true;
            }
        }
        catch {}
        return false;
    }

    // each scan compares gear quality with the last one: a rise past the
    // normal limit, or a rise next to a forge, gets a cheer; gear at its
    // limit that vanishes next to a forge gets a wince. away from a forge
    // a vanished piece stays quiet
    void ForgeWatch(Player p, string nm)
    {
        // Runs at most every 0.4 seconds.
        if (Time.time < nextForgeScan) return;
        nextForgeScan = Time.time + 0.4f;
        List<ItemDrop.ItemData> all = p.GetInventory().GetAllItems();
        if (all == null) return;
        // The snapshot is keyed by the item objects themselves. An item replaced by a new object
        // therefore shows up as one vanished entry plus one new entry, not as a quality change.
        Dictionary<ItemDrop.ItemData, InvSnap> snap = new Dictionary<ItemDrop.ItemData, InvSnap>();
        for (int i = 0; i < all.Count; i++)
        {
            ItemDrop.ItemData it = all[i];
            if (it == null || it.m_shared == null || it.m_shared.m_name == null) continue;
            InvSnap s = new InvSnap();
            s.q = it.m_quality;
            s.name = it.m_shared.m_name;
            s.maxQ = it.m_shared.m_maxQuality;
            // forging only works on gear, not materials or food
            string t = it.m_shared.m_itemType.ToString();
            // Gear is read from the item type's enum name: any type containing "Weapon" or "Bow",
            // plus the five armour and shield types. Only gear can count as lost.
            s.gear = t.Contains("Weapon") || t.Contains("Bow") || t == "Helmet" ||
                     t == "Chest" || t == "Legs" || t == "Shoulder" || t == "Shield";
            snap[it] = s;
        }
        // The first scan only stores a baseline, so items already carried are never mistaken for
        // new or vanished ones.
        if (forgeInit)
        {
            bool win = false, lose = false, nearF = false, nearChecked = false;
            foreach (KeyValuePair<ItemDrop.ItemData, InvSnap> kv in snap)
            {
                InvSnap old;
                // Items that were absent from the previous snapshot have nothing to compare
                // against; they matter only as possible rebuilds below.
                if (!forgeSnap.TryGetValue(kv.Key, out old)) continue;
                if (kv.Value.q <= old.q) continue;
                // A quality above the item's normal maximum counts as a win without a distance
                // check. A rise within the limit counts only when a forge is within 12 units.
                if (kv.Value.q > kv.Value.maxQ) win = true;
                else
                {
                    if (!nearChecked) { nearF = NearForge(p.transform.position, 12f); nearChecked = true; }
                    if (nearF) win = true;
                }
            }
            // gear that vanished: a new piece of the same name with higher
            // quality means it was rebuilt, not lost
            foreach (KeyValuePair<ItemDrop.ItemData, InvSnap> kv in forgeSnap)
            {
                if (snap.ContainsKey(kv.Key)) continue;
                if (!kv.Value.gear) continue;
                bool rebuilt = false;
                foreach (KeyValuePair<ItemDrop.ItemData, InvSnap> nw in snap)
                {
                    // Only items that are new in this scan can stand in for a vanished one.
                    // Example: a sword at quality 4 with a maximum of 4 disappears, and a new
                    // sword of the same name at quality 5 appears. That counts as rebuilt, and
                    // since 5 is above 4 it is also a win.
                    if (forgeSnap.ContainsKey(nw.Key)) continue;
                    if (nw.Value.name == kv.Value.name && nw.Value.q > kv.Value.q)
                    {
                        rebuilt = true;
                        if (nw.Value.q > nw.Value.maxQ) win = true;
                    }
                }
                if (rebuilt) continue;
                // nearChecked lets both loops share a single NearForge call per scan.
                if (!nearChecked) { nearF = NearForge(p.transform.position, 12f); nearChecked = true; }
                if (nearF && kv.Value.q >= kv.Value.maxQ) lose = true; //they lost the fight
                else if (forgeLogs++ < 8) Logger.LogInfo("Belvinia forge watch: " + kv.Value.name +
                    " left the inventory (quality " + kv.Value.q + "), no forge nearby, so I stayed quiet");
            }
            // A win outranks a loss when both happen in the same scan; the result of Say is not
            // used.
            if (win && Say("forge_win", Pick(ForgeWinLines, nm), 15f)) { }
            else if (lose && Say("forge_lose", Pick(ForgeLoseLines, nm), 15f)) { }
        }
        // The new snapshot replaces the old one on every scan, whether or not anything was said,
        // so each change is measured against the scan just before it.
        forgeSnap = snap;
        forgeInit = true;
    }

    /// <summary>
    /// Remarks on a weapon. The pool comes from its skill type; a named-piece table or its damage
    /// tier can take its place.
    /// </summary>
    void WeaponRemarkFor(ItemDrop.ItemData it, string nm)
    {
        if (it == null || it.m_shared == null) return;
        string nameLow = (string.IsNullOrEmpty(it.m_shared.m_name) ? "" : it.m_shared.m_name).ToLower();
        // name pieces also include the prefab name and the translated name
        try
        {
            // If either lookup throws, the name keeps the pieces that were added before the throw.
            if (it.m_dropPrefab != null) nameLow += " " + it.m_dropPrefab.name.ToLower();
            nameLow += " " + LocalizeToken(it.m_shared.m_name).ToLower();
        }
        catch {}
        if (nameLow == spokenWeapon) return; // only that piece has been said, not the whole category
        // The skill type's enum name picks the pool and the tag. The tag is joined to "wpn_" to
        // form the Say key, so all lines in one category share one key.
        string sk = it.m_shared.m_skillType.ToString();
        string[] pool;
        string tag;
        if (sk == "Bows") { pool = BowLines; tag = "bow"; }
        else if (sk == "Crossbows") { pool = CrossbowLines; tag = "xbow"; }
        else if (sk == "ElementalMagic")
        {
            pool = MagicLines; tag = "magic";
        }
        else if (sk == "BloodMagic")
        {
            pool = BloodLines; tag = "blood";
        }
        else if (sk == "Swords") { pool = SwordLines; tag = "sword"; }
        else if (sk == "Axes") { pool = AxeLines; tag = "axe"; }
        else if (sk == "Clubs") { pool = MaceLines; tag = "club"; }
        else if (sk == "Spears") { pool = SpearLines; tag = "spear"; }
        else if (sk == "Polearms") { pool = PoleLines; tag = "pole"; }
        else if (sk == "Knives") { pool = KnifeLines; tag = "knife"; }
        else if (sk == "Pickaxes") { pool = PickLines; tag = "pick"; }
        else if (nameLow.Contains("staff") || nameLow.Contains("dead raiser"))
        {
            // wand types hold both families, so read the name too
            pool = (nameLow.Contains("skeleton") || nameLow.Contains("dead raiser")) ?
                BloodLines : MagicLines;
            tag = "magic";
        }
        else { pool = GenericWeaponLines; tag = "other"; }

        // named pieces have their own lines, used ahead of tier and category
        string[] extra = null;
        // Each SpecialWeaponLines row holds a match token at index 0, followed by its lines. The
        // first row whose token appears in the combined name wins, and its lines are copied
        // without the token.
        for (int j = 0; j < SpecialWeaponLines.Length && extra == null; j++)
            if (nameLow.Contains(SpecialWeaponLines[j][0]))
            {
                string[] a = SpecialWeaponLines[j];
                extra = new string[a.Length - 1];
                for (int k = 1; k < a.Length; k++) extra[k - 1] = a[k];
            }
        if (extra == null)
        {
            // no named lines, so go by total damage: strong pieces always
            // get tier lines, the rest 60% of the time
            float dmg = it.m_shared.m_damages.GetTotalDamage();
            int t = dmg < 1f ? -1 : dmg < 30f ? 0 : // no damage value yet, keep the plain sort
                    dmg < 55f ? 1 : dmg < 75f ? 2 : dmg < 100f ? 3 :
                    dmg < 135f ? 4 : dmg < 170f ? 5 : 6;
            // A tier of -1 never reaches the draw. Example: 60 total damage gives tier 2, which is
            // used 60% of the time; 120 gives tier 4, which is always used. Tiers run from 0 to 6,
            // so TierWeaponLines needs seven rows.
            if (t >= 4 || (t >= 0 && random.Next(100) < 60))
                extra = TierWeaponLines[t];
            else extra = pool; // keep the category line
        }
        // spokenWeapon is set only when Say accepts the line, so a blocked remark is tried again
        // the next time.
        if (Say("wpn_" + tag, Pick(extra, nm), 90f)) spokenWeapon = nameLow;
    }

    /// <summary>
    /// True when any active status effect has an object name or display name containing "burn" in
    /// any case. A missing manager or any exception answers false.
    /// </summary>
    bool HasBurning(Player p)
    {
        try
        {
            SEMan se = p.GetSEMan();
            if (se == null) return false;
            List<StatusEffect> list = se.GetStatusEffects();
            for (int i = 0; list != null && i < list.Count; i++)
            {
                if (list[i] == null) continue;
                string n = (list[i].name + " " + list[i].m_name).ToLower();
                if (n.Contains("burn")) return true;
            }
        }
        catch {}
        return false;
    }

    /// <summary>
    /// Detects the edges of bed and burning states, at most every half second. The bedNow it leaves
    /// behind is also read by IdleWatch.
    /// </summary>
    void BedWatch(Player p, string nm)
    {
        if (Time.time < nextBedScan) return;
        nextBedScan = Time.time + 0.5f;
        bool bed = CallB(p, "InBed");
        bool sleep = CallB(p, "IsSleeping");
        // sleeping counts as in bed too, in case InBed drops first or the
        // skip happens without it ever reading true
        bedNow = bed || sleep;
        // Records a real sleep during this stay, so the getting-up line can tell a night's sleep
        // from a short lie-down.
        if (sleep) sleptThisBed = true;
        // the bed edges
        if (bedNow && !wasBed)
        {
            // Entering the bed resets the flag to whether sleep has already begun, which clears
            // any value left from the previous stay.
            sleptThisBed = sleep;
            if (IsNightNow()) Say("bed_in", Pick(BedInLines, nm), 60f);
            else Say("bed_in", Pick(BedNapLines, nm), 60f);
        }
        else if (!bedNow && wasBed)
        {
            // The morning line needs both a sleep during this stay and daylight on waking;
            // otherwise the early-wake line is used.
            if (sleptThisBed && !IsNightNow()) Say("bed_out", Pick(WakeMorningLines, nm), 30f);
            else Say("bed_out", Pick(WakeEarlyLines, nm), 30f);
            sleptThisBed = false;
        }
        wasBed = bedNow;
        // burning status starting and ending
        bool burn = HasBurning(p);
        if (burn && !wasBurning)
        {
            // burnStart lets the end check ignore burns that last two seconds or less. The dead
            // check keeps a fatal burn from drawing a relief line.
            burnStart = Time.time;
            Say("burn_on", Pick(BurnLines, nm), 15f);
        }
        else if (!burn && wasBurning && !p.IsDead() && Time.time - burnStart > 2f)
        {
            Say("burn_off", Pick(BurnOutLines, nm), 15f);
        }
        wasBurning = burn;
    }

    /// <summary>
    /// Runs every two seconds and covers sitting down, standing still and overloading, each under
    /// its own Say key.
    /// </summary>
    void IdleWatch(Player p, string nm)
    {
        if (Time.time < nextIdleScan) return;
        nextIdleScan = Time.time + 2f;
        Vector3 pos = p.transform.position;
        bool sitting = CallB(p, "IsSitting");
        if (sitting && !wasSitting) Say("sit", Pick(SitLines, nm), 300f);
        wasSitting = sitting;
        // idle: standing in one spot, not sitting and not in bed
        if ((pos - idleAnchor).sqrMagnitude > 4f)
        {
            // Moving more than 2 units (4 is its square) from the anchor restarts the idle clock
            // and the stage count.
            idleAnchor = pos;
            idleSince = Time.time;
            idleStage = 0;
        }
        else if (!sitting && !bedNow)
        {
            // Stages fire after 75, 180, 420 and 900 seconds of stillness, with one line each from
            // IdleLines by stage, so IdleLines needs four rows. The stage advances only when Say
            // accepts, so a refused line is retried on the next scan. After the fourth stage
            // nothing more is said until the player moves.
            float t = Time.time - idleSince;
            float[] gaps = new float[] { 75f, 180f, 420f, 900f };
            if (idleStage < gaps.Length && t >= gaps[idleStage])
            {
                if (Say("idle" + idleStage, Pick(IdleLines[idleStage], nm), 60f)) idleStage++;
            }
        }
        // Sitting or lying in bed is not idling, so the clock and stages start over on standing.
        else { idleSince = Time.time; idleStage = 0; }
        // carrying more than the limit
        try
        {
            // Checked on every scan, whatever the idle state. The guard skips the line when the
            // maximum does not read as positive.
            float max = CallF(p, "GetMaxCarryWeight");
            float now = p.GetInventory().GetTotalWeight();
            if (max > 0f && now > max) Say("heavy", Pick(HeavyLines, nm), 360f);
        }
        catch {}
    }

    /// <summary>
    /// Every six seconds, looks for a living tamed creature within 12 units whose object name
    /// contains a TamedTalk token, and tries one line for the first match.
    /// </summary>
    void TamedWatch(Player p, string nm)
    {
        if (Time.time < nextTamedScan) return;
        nextTamedScan = Time.time + 6f;
        // Skipped while the shared tamed cooldown runs or while a line is already being spoken.
        if (Time.time < nextTamedLine || Speaking()) return;
        List<Character> all = Character.GetAllCharacters();
        if (all == null) return;
        Vector3 lp = p.transform.position;
        for (int i = 0; i < all.Count; i++)
        {
            Character tc = all[i];
            if (tc == null || tc == p || tc.IsDead() || !tc.IsTamed()) continue;
            if ((tc.transform.position - lp).sqrMagnitude > 12f * 12f) continue;
            string cn = tc.gameObject.name.ToLower();
            // Each TamedTalk row holds a match token at index 0 and its lines after it, and 1 +
            // random.Next(Length - 1) never picks the token. Example: a row of four gives Next(3),
            // which yields index 1 to 3.
            for (int k = 0; k < TamedTalk.Length; k++)
            {
                if (!cn.Contains(TamedTalk[k][0])) continue;
                string[] pool = TamedTalk[k];
                // The cooldown is set only when Say accepts the line. Chattiness 1 gives 120 × 0.4
                // = 48 seconds.
                if (Say("tamed_" + pool[0], pool[1 + random.Next(pool.Length - 1)].Replace("{name}", nm), 600f))
                    nextTamedLine = Time.time + 120f * CoolScale();
                // The scan ends at the first matching creature, whether or not the line was said.
                return;
            }
        }
    }
}
