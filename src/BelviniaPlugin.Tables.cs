/*
 * Holds every dialogue pool and data table the head reads. Pools read through Pick or an explicit
 * Replace may carry {name} (SwarmLines carries {NAME}, WhereOpeners {item}, DeathTalk {killer});
 * pools shown as they are carry no placeholder. Row tables keep the shapes their callers index:
 * IdleLines has one row per idle stage, the tier tables one row per damage or armour tier,
 * DeathTalk rows are [cause, clean, clean, rude, rude] with "other" last, the token tables start
 * each row with a lower-case token, StandTalk and PairTalk rows are [line0, line1], and PairTalk's
 * order is shared by every client. TreeLands is read from static code, so everything here is
 * static readonly.
 */
using BepInEx;

public partial class BelviniaPlugin : BaseUnityPlugin
{
    // ---- ambient talk (shown as is, no placeholders) ----
    static readonly string[] Banter = {
        "Odin gave an eye for wisdom. I gave my whole body. Guess who got the better deal.",
        "Every tree in this land looks at me funny. They know what happened to the last oak.",
        "I once advised a king. He ignored me too. He is also dead." };
    /// <summary>
    /// Three taunts about the player's swing, plans and running; none contains braces, so they are
    /// shown exactly as written.
    /// </summary>
    static readonly string[] SmartassLines = {
        "You swing that thing like it owes you money and you want to forgive the debt.",
        "I have seen draugr with better plans than yours, and they have no brains left.",
        "Wisdom is knowing when to run. You have some catching up to do." };
    /// <summary>
    /// Three jokes, each holding its question and its answer in one string, so any single pick is a
    /// complete joke.
    /// </summary>
    static readonly string[] DadJokes = {
        "What does a troll call a longhouse? A snack with a door.",
        "Why did the boar cross the meadow? To get away from you, obviously.",
        "How many draugr does it take to light a torch? None. They like the dark, and the smell." };
    /// <summary>
    /// Three survival tips on food, rest and repair that name no biome, unlike the Tip pools below.
    /// </summary>
    static readonly string[] GeneralTips = {
        "Eat three different foods before a fight. An empty belly makes a short life.",
        "Rest by a fire under a roof. Rested warriors stay on their feet longer.",
        "Repair your gear at the bench before you leave. Broken steel is just heavy." };

    // ---- biome tips (chosen by biome, shown as is) ----
    static readonly string[] TipMeadows = {
        "The Meadows are gentle. Hunt boar and deer, and practise before anything bites back.",
        "Pick raspberries and mushrooms here. Your stomach will thank me later." };
    /// <summary>
    /// Black Forest tips, one on dodging rather than blocking trolls and one naming copper and tin
    /// as the way to bronze.
    /// </summary>
    static readonly string[] TipBlackForest = {
        "Trolls hit like falling trees. Dodge them, don't block them.",
        "Copper and tin hide in the Black Forest. Bronze is your next step." };
    /// <summary>
    /// Swamp tips on poison resistance and on iron in the sunken crypts; both lines stand alone
    /// with no substitution.
    /// </summary>
    static readonly string[] TipSwamp = {
        "The Swamp is wet, poisonous and rude. Bring poison resistance and a mace.",
        "Iron lies in the sunken crypts. Keep your torch dry and your back to a wall." };
    /// <summary>
    /// Mountain tips on frost resistance and wolf packs, in the same two-line shape as each other
    /// biome pool here.
    /// </summary>
    static readonly string[] TipMountain = {
        "The Mountains will freeze you solid. Find frost resistance before you climb.",
        "Wolves hunt in packs up here. Fight them where they cannot circle you." };
    /// <summary>
    /// Plains tips on deathsquitos and fuling villages; neither line names the player.
    /// </summary>
    static readonly string[] TipPlains = {
        "Deathsquitos are small, fast and fatal. Keep your shield up and your blade ready.",
        "Fulings guard their villages well. Do not charge in alone." };
    /// <summary>
    /// Mistlands tips on the wisp that pushes back the mist and on seeker swarms.
    /// </summary>
    static readonly string[] TipMistlands = {
        "In the Mistlands you cannot see a thing. Find a wisp to push the mist back.",
        "Seekers swarm. Pick your ground and keep the high rocks near." };
    /// <summary>
    /// Ashlands tips on fire resistance, a sturdy ship and healing early.
    /// </summary>
    static readonly string[] TipAsh = {
        "The Ashlands burn. Bring fire resistance and a ship that can take a beating.",
        "Everything here wants you charred. Heal early, retreat earlier." };
    /// <summary>
    /// Deep North tips on the cold and on telling someone where you went.
    /// </summary>
    static readonly string[] TipNorth = {
        "The Deep North is cold enough to crack stone. Wear every warm thing you own.",
        "Few come back from the Deep North. Tell someone where you went." };
    /// <summary>
    /// Ocean tips on serpents and wind; this pool speaks of open water rather than a land.
    /// </summary>
    static readonly string[] TipOcean = {
        "Serpents rise from the deep water. Stay near the coast in a storm.",
        "Steer with the wind, not against it. The sea forgives nothing." };

    // ---- bosses (BossKeys in progression order, BossTips in the same order) ----
    static readonly string[] BossKeys = {
        "defeated_eikthyr", "defeated_gdking", "defeated_bonemass", "defeated_dragon",
        "defeated_goblinking", "defeated_queen", "defeated_fader" };
    /// <summary>
    /// Seven tips, one per boss. Entry i describes the boss whose key is BossKeys[i]; for example,
    /// index 3 pairs defeated_dragon with the Moder tip. Adding, removing or reordering a boss
    /// means editing both arrays together so their lengths and positions stay matched.
    /// </summary>
    static readonly string[] BossTips = {
        "Eikthyr, the great stag, waits in the Meadows. Offer deer trophies at his altar and bring arrows.",
        "The Elder rules the Black Forest. Burn ancient seeds at his altar and bring fire.",
        "Bonemass rots in the Swamp. Blades do little to him; bring a mace and poison resistance.",
        "Moder nests high in the Mountains. Her eggs call her down, and her frost comes with her.",
        "Yagluth lies in the Plains, old and angry. Bring the fuling totems and a strong shield.",
        "The Queen hides in the Mistlands behind a sealed door. Find the pieces of its key first.",
        "Fader waits deep in the Ashlands. Bring fire resistance and more courage than sense." };

    // ---- activity remarks (shown as is) ----
    static readonly string[] CookLines = {
        "Cooking? Don't burn it. I can smell everything and I can't leave.",
        "Turn the meat. No, the other way. Fine, let it burn." };
    /// <summary>
    /// Smelter remarks in the same two-line shape as CookLines, with no placeholder.
    /// </summary>
    static readonly string[] SmeltLines = {
        "Keep feeding that smelter. Ore and coal, ore and coal. Riveting.",
        "A smelter is a furnace with ambitions. So are you." };
    /// <summary>
    /// Crafting remarks; the first teases the player's measuring, and the second warns that things
    /// outside bite.
    /// </summary>
    static readonly string[] CraftLines = {
        "Measure twice, cut once. You measured zero times, but carry on.",
        "Crafting something? Make it sturdy. Things out there bite." };
    /// <summary>
    /// Farming remarks; neither line addresses the player by name.
    /// </summary>
    static readonly string[] FarmLines = {
        "Farming. Slow, honest work. I approve, from a safe distance.",
        "Plant them apart, or they sulk and refuse to grow. Like people." };

    // ---- biome lore: rows ["keys", reply, ...], "!" for questions only, "$" for a whole word ----
    static readonly string[][] BiomeInfo = {
        new string[] { "meadows|!meadow$",
            "The Meadows, {name}: soft grass, lazy boars, and nothing that hits back much. Enjoy it while it lasts.",
            "The gentlest land of all. Even I could survive there, and I have no legs." },
        new string[] { "black forest|!forest$",
            "The Black Forest is dark, thick and full of greydwarfs who throw rocks. Bring a torch, {name}.",
            "Trolls, ore and too many trees. The Black Forest is where the soft days end." } };

    // ---- where to find things ----
    static readonly string[] WhereOpeners = {
        "{item}? Listen closely, {name}.",
        "Ah, {item}. I know this one, {name}." };
    /// <summary>
    /// Closing quips with neither {item} nor {name}, so they read the same after any opener.
    /// </summary>
    static readonly string[] WhereQuips = {
        "You're welcome.",
        "Wisdom, free of charge. Don't get used to it." };
    /// <summary>
    /// Each row has exactly two entries: an item name, written with its capital and space as in
    /// "Dragon egg", and a finished answer with no placeholder.
    /// </summary>
    static readonly string[][] WhereOverrides = {
        new string[] { "Dragon egg", "They sit on altars high in the Mountains. Carry it gently, and slowly." },
        new string[] { "Queen bee", "Break a wild beehive and hope the queen comes out with the angry part." } };
    // Rows [key in the tree prefab name, land, ...]; lands use LandName's labels.
    static readonly string[][] TreeLands = {
        new string[] { "beech", "the Meadows" },
        new string[] { "birch", "the Meadows", "the Plains" },
        new string[] { "oak", "the Meadows", "the Plains" },
        new string[] { "fir", "the Black Forest", "the Mountains" },
        new string[] { "pine", "the Black Forest" },
        new string[] { "swamp", "the Swamp" },
        new string[] { "ygg", "the Mistlands" } };

    // ---- chat answers ----
    static readonly string[] ForecastIntros = {
        "Let me taste the wind, {name}.",
        "The sky talks to me, {name}. It mostly complains." };
    /// <summary>
    /// Fortune lines; each holds {name} once and no other placeholder.
    /// </summary>
    static readonly string[] FortuneLines = {
        "I see a long road for you, {name}, and most of it uphill.",
        "Your future holds glory, {name}. Also a troll. Mostly the troll." };
    /// <summary>
    /// Replies about love; each holds {name} once.
    /// </summary>
    static readonly string[] LoveLines = {
        "Love you? I'm a head, {name}. But if I had a heart, you could borrow it.",
        "You carry me everywhere, {name}. That's more than most marriages." };

    // ---- finding the head ----
    static readonly string[] TreeLines = {
        "Psst. Up here. In the oak. Yes, the talking head. Come closer.",
        "Hello? Anyone? I've been stuck in this trunk for an age." };
    /// <summary>
    /// Lines for taking the head from the oak; both address the player through {name}.
    /// </summary>
    static readonly string[] PickupLines = {
        "Careful with the hair, {name}. It took centuries.",
        "Ah, {name}. Finally, someone with taste." };
    /// <summary>
    /// Farewell lines, each with {name}, in the same shape as PickupLines.
    /// </summary>
    static readonly string[] GoodbyeLines = {
        "Leaving, {name}? Fine. I'll just sit here and be wise at nobody.",
        "Farewell, {name}. Mind the trees on your way out." };

    // ---- heads set down: rows [line0, line1]; PairTalk order is shared over the network ----
    static readonly string[][] StandTalk = {
        new string[] { "Is {name} staring at us?", "Let them stare. We are the most interesting things here." },
        new string[] { "Nice view from this stand.", "You face the wall. {name} set you up wrong." } };
    /// <summary>
    /// Two-head exchanges in which every line uses {name}. Because the row order is shared by every
    /// client, a build that inserts, removes or reorders rows no longer matches clients running the
    /// old order.
    /// </summary>
    static readonly string[][] PairTalk = {
        new string[] { "Greetings, {name}. Your head looks less wise than me.", "Bold words from a head on a belt, {name}." },
        new string[] { "Where did you find yours, {name}?", "In an oak, same as you, {name}. We all come from oaks." } };

    // ---- reactions to the world (Pick pools, {name}) ----
    static readonly string[] FallLines = {
        "That was a long way down, {name}. The ground won.",
        "Legs still attached, {name}? Lucky. I know what it's like without." };
    /// <summary>
    /// Lines for a heavy hit; both hold {name}.
    /// </summary>
    static readonly string[] BigHitLines = {
        "Ouch. That one went right through, {name}.",
        "You're leaking, {name}. Back off and heal." };
    /// <summary>
    /// Stagger lines; {name} closes the first and the second.
    /// </summary>
    static readonly string[] StaggerLines = {
        "Steady, {name}! Find your feet.",
        "Wobbling like a drunk at a feast. Shake it off, {name}." };
    /// <summary>
    /// General dungeon lines; only the first holds {name}, and string replacement leaves the second
    /// line unchanged because it has no placeholder.
    /// </summary>
    static readonly string[] DungeonLines = {
        "Underground again, {name}. Watch the corners.",
        "Dark, damp and full of teeth. Lovely." };
    /// <summary>
    /// Crypt lines; both hold {name}.
    /// </summary>
    static readonly string[] CryptLines = {
        "A crypt. It smells like old death and wet socks, {name}.",
        "Draugr in here. Quiet steps, {name}." };
    /// <summary>
    /// Frost cave lines; only the second contains {name}.
    /// </summary>
    static readonly string[] FrostCaveLines = {
        "A frost cave. My ears would freeze, if I still had warm ones.",
        "Cold in here, {name}. Keep moving or keep still forever." };
    /// <summary>
    /// Burial chamber lines; only the first uses {name}.
    /// </summary>
    static readonly string[] ForestDungeonLines = {
        "A burial chamber. Skeletons rattle in places like this, {name}.",
        "Old bones and old treasure. Mind the first, grab the second." };
    /// <summary>
    /// Dvergr mine lines; only the first uses {name}.
    /// </summary>
    static readonly string[] MineLines = {
        "Dvergr tunnels. Touch nothing that glows, {name}.",
        "An infested mine. Those clicking noises are not friendly." };
    /// <summary>
    /// Northern cave lines; only the first uses {name}.
    /// </summary>
    static readonly string[] NorthDungeonLines = {
        "Even the caves up north are cold-hearted, {name}.",
        "This place was built by something bigger than you. Be careful." };
    /// <summary>
    /// Lines for a rotten, burning place; only the first uses {name}.
    /// </summary>
    static readonly string[] PutridLines = {
        "That smell is not me, {name}. I promise.",
        "Everything in here is rotten or burning. Pick your poison." };
    /// <summary>
    /// Lines about setting sail; only the first uses {name}.
    /// </summary>
    static readonly string[] ShipLines = {
        "Setting sail, {name}? Try not to hit anything.",
        "A ship. Wonderful. I get seasick and I have no stomach." };
    /// <summary>
    /// Boiling-sea lines; only the first uses {name}.
    /// </summary>
    static readonly string[] BoilLines = {
        "The sea is boiling, {name}. That's not a figure of speech.",
        "Keep the hull out of that water, or we cook." };
    /// <summary>
    /// Fishing lines; only the first uses {name}.
    /// </summary>
    static readonly string[] FishLines = {
        "Fishing, {name}? Patience is a virtue. You have other virtues.",
        "The fish can see you. Stand still." };
    /// <summary>
    /// Lines about holding a grappling hook; only the first uses {name}.
    /// </summary>
    static readonly string[] GrappleEquipLines = {
        "A grappling hook? Don't swing me around, {name}.",
        "You plan to fly now? Hang on to me." };
    /// <summary>
    /// Lines about swinging through the air on the hook; only the first uses {name}.
    /// </summary>
    static readonly string[] GrappleUseLines = {
        "Wheee. I hate this, {name}.",
        "Next time warn me before we fly." };
    /// <summary>
    /// Lines praising a block; only the first uses {name}.
    /// </summary>
    static readonly string[] BlockLines = {
        "Good block, {name}!",
        "Shield up, head safe. I like that order." };
    /// <summary>
    /// Training dummy lines; only the first uses {name}.
    /// </summary>
    static readonly string[] DummyLines = {
        "Beating up a dummy, {name}? It's not fighting back.",
        "Practice is wise. I approve, but the dummy doesn't." };

    // ---- forge, bed, burning, idling, weight ----
    static readonly string[] ForgeWinLines = {
        "It held! Better than before, {name}. Don't push your luck.",
        "The forge was kind today, {name}. Now walk away." };
    /// <summary>
    /// Lines for a forge loss, opposite to ForgeWinLines above; both use {name}.
    /// </summary>
    static readonly string[] ForgeLoseLines = {
        "Gone. The forge ate it, {name}. I did say.",
        "That's the price of greed, {name}. I'd laugh, but I'm above it." };
    /// <summary>
    /// Lines for going to bed at night; only the first uses {name}.
    /// </summary>
    static readonly string[] BedInLines = {
        "Sleep well, {name}. I'll keep watch.",
        "Off to bed. Dream of anything but trolls." };
    /// <summary>
    /// Lines for a daytime nap, set apart from BedInLines by their mention of daylight and noon.
    /// </summary>
    static readonly string[] BedNapLines = {
        "A nap in broad daylight, {name}? How lordly.",
        "Resting your eyes at noon. I've seen warriors do worse." };
    /// <summary>
    /// Lines for waking in the morning; only the first uses {name}.
    /// </summary>
    static readonly string[] WakeMorningLines = {
        "Morning, {name}. You snore, by the way.",
        "Up with the sun. Let's go and annoy something." };
    /// <summary>
    /// Lines for waking while the night is still out; only the first uses {name}.
    /// </summary>
    static readonly string[] WakeEarlyLines = {
        "Up already, {name}? The night is still out there.",
        "Couldn't sleep? Neither could I. I never can." };
    /// <summary>
    /// Lines while the player is on fire; only the first uses {name}.
    /// </summary>
    static readonly string[] BurnLines = {
        "You're on fire, {name}! Water! Anything!",
        "Burning! Roll, run, do something!" };
    /// <summary>
    /// Lines for when the fire goes out, which follow on from BurnLines; only the first uses
    /// {name}.
    /// </summary>
    static readonly string[] BurnOutLines = {
        "Fire's out. You smell like a cookpot, {name}.",
        "Still alive. Singed, but alive." };
    /// <summary>
    /// Lines for sitting down; only the first uses {name}.
    /// </summary>
    static readonly string[] SitLines = {
        "Sitting down, {name}? Good. My neck thanks you.",
        "A rest. Wise. I'll talk, you listen." };
    /// <summary>
    /// Lines for carrying too much; only the first uses {name}.
    /// </summary>
    static readonly string[] HeavyLines = {
        "You're carrying a mountain, {name}. Drop something that isn't me.",
        "Too heavy. You walk like a lox with a limp." };
    /// <summary>
    /// Four rows of two lines, one row per idle stage, so stage indices run from 0 to 3; for
    /// example, the third stage reads row 2. Placement of {name} varies by row: row 3 has it only
    /// in its second line, and rows 0 and 2 only in their first.
    /// </summary>
    static readonly string[][] IdleLines = {
        new string[] { "Standing still, {name}? Admiring the view?", "Are we waiting for something?" },
        new string[] { "{name}, the trees are starting to grow on you.", "Still here. Still standing. Riveting." },
        new string[] { "I could recite the whole history of the nine realms in this time, {name}.", "Hello? Did you fall asleep standing up?" },
        new string[] { "Fine. I'll talk to myself. I'm better company anyway.", "{name}, I think you've turned into a tree." } };

    // ---- weapons by kind (equip lines and weapon remarks) ----
    static readonly string[] BowLines = {
        "A bow, {name}. Keep your distance and your arrows many.",
        "Aim for the head. Not mine." };
    /// <summary>
    /// Crossbow lines; both hold {name}, unlike most weapon pools here.
    /// </summary>
    static readonly string[] CrossbowLines = {
        "A crossbow. Slow to load, quick to end arguments, {name}.",
        "Point it away from me, {name}." };
    /// <summary>
    /// Staff and magic lines; only the first uses {name}.
    /// </summary>
    static readonly string[] MagicLines = {
        "Magic, {name}? The Vanir would be proud. Or jealous.",
        "A staff. Careful, the sparky end goes forward." };
    /// <summary>
    /// Blood magic lines; only the first uses {name}.
    /// </summary>
    static readonly string[] BloodLines = {
        "Blood magic, {name}? Raising the dead is rude without asking.",
        "Dark arts. I'd object, but I'm a talking head." };
    /// <summary>
    /// Sword lines; only the first uses {name}.
    /// </summary>
    static readonly string[] SwordLines = {
        "A sword. Classic, {name}. Pointy end first.",
        "A fine blade. Try not to cut me." };
    /// <summary>
    /// Axe lines; only the first uses {name}.
    /// </summary>
    static readonly string[] AxeLines = {
        "An axe, {name}. Good for trees and worse for whatever annoys you.",
        "Swing it like you mean it." };
    /// <summary>
    /// Mace lines; only the first uses {name}.
    /// </summary>
    static readonly string[] MaceLines = {
        "A mace. Subtle as a falling rock, {name}. I like it.",
        "Bones break nicely with one of those." };
    /// <summary>
    /// Spear lines; only the first uses {name}.
    /// </summary>
    static readonly string[] SpearLines = {
        "A spear. Keep them at arm's length and then some, {name}.",
        "Poke, step back, poke again. Simple." };
    /// <summary>
    /// Polearm lines; only the first uses {name}.
    /// </summary>
    static readonly string[] PoleLines = {
        "A polearm, {name}. Sweep them off their feet.",
        "Long reach. Mind the trees when you swing it." };
    /// <summary>
    /// Knife lines; only the first uses {name}.
    /// </summary>
    static readonly string[] KnifeLines = {
        "A knife. Quick and quiet, {name}.",
        "Small blade, big grudges. Strike from behind." };
    /// <summary>
    /// Pickaxe lines; both hold {name}.
    /// </summary>
    static readonly string[] PickLines = {
        "A pickaxe. Digging for treasure, {name}?",
        "That's a tool, {name}, not a weapon. Well, it can be both." };
    /// <summary>
    /// Bare-fist lines; only the first uses {name}.
    /// </summary>
    static readonly string[] FistLines = {
        "Fists, {name}? Bold. Foolish, but bold.",
        "Punching things. The oldest tradition of them all." };
    /// <summary>
    /// Weapon lines that name no weapon kind, unlike the pools above; only the first uses {name}.
    /// </summary>
    static readonly string[] GenericWeaponLines = {
        "A new weapon, {name}. Let's see what it can do.",
        "Odd thing to hold. I'm sure you know best. You don't." };
    /// <summary>
    /// Lines about loosing arrows; only the first uses {name}.
    /// </summary>
    static readonly string[] BowUseLines = {
        "Nice shot, {name}. Or at least, a shot.",
        "Loose! Now do it again." };
    /// <summary>
    /// Lines about casting; only the first uses {name}.
    /// </summary>
    static readonly string[] MagicUseLines = {
        "Sparks and fury, {name}. Very dramatic.",
        "Careful, you'll singe my eyebrows." };
    /// <summary>
    /// Lines about swinging a melee weapon; only the first uses {name}.
    /// </summary>
    static readonly string[] MeleeUseLines = {
        "Hit it harder, {name}!",
        "That's the spirit. More swinging, less thinking." };
    /// <summary>
    /// Seven rows of two lines, one row per weapon tier, so tier indices run from 0 to 6, rising
    /// from a stick in row 0 to a mountain-splitting blade in row 6. Only the first line of each
    /// row holds {name}.
    /// </summary>
    static readonly string[][] TierWeaponLines = {
        new string[] { "That's more of a stick than a weapon, {name}.", "Humble start. Everyone begins somewhere." },
        new string[] { "Decent enough, {name}. It'll scare a boar.", "Not bad. Not good either. Not bad." },
        new string[] { "Now that has some bite, {name}.", "A proper weapon. Try not to drop it in a swamp." },
        new string[] { "Strong steel, {name}. The trolls will notice.", "That'll make things think twice." },
        new string[] { "Now we're talking, {name}. That's a killer.", "Heavy hitter. Treat it well." },
        new string[] { "A weapon for heroes, {name}. Act like one.", "Even Odin would nod at that." },
        new string[] { "That could split a mountain, {name}. Please don't.", "The finest blade in the nine realms, near enough." } };

    // ---- other gear ----
    static readonly string[] WispLines = {
        "A wisp! Finally I can see where you're dragging me, {name}.",
        "Light in the mist. Almost as bright as me." };
    /// <summary>
    /// Strength belt lines; only the first uses {name}.
    /// </summary>
    static readonly string[] BeltLines = {
        "A strength belt, {name}. Now carry me in style.",
        "More muscle. Don't let it go to your head. I'm the head." };
    /// <summary>
    /// Trinket lines; only the first uses {name}.
    /// </summary>
    static readonly string[] TrinketLines = {
        "A trinket, {name}? Shiny. What does it do?",
        "Nice bauble. Don't let the trolls see it." };
    /// <summary>
    /// Seven armour tiers in the same shape as TierWeaponLines, rising from near-clothing in row 0
    /// to armour the gods would wear in row 6. Only each row's first line holds {name}.
    /// </summary>
    static readonly string[][] TierArmorLines = {
        new string[] { "That's barely clothing, {name}.", "Armour? That's a tablecloth." },
        new string[] { "A little padding, {name}. Better than skin.", "It'll stop a twig. Maybe." },
        new string[] { "Now you look like you've seen a fight, {name}.", "Sturdy. I approve." },
        new string[] { "Solid armour, {name}. Things will bounce off.", "You clank now. Very warrior-like." },
        new string[] { "Good plate, {name}. Nothing small will trouble you.", "Looking fierce. Mostly." },
        new string[] { "That's armour fit for a jarl, {name}.", "You look like a fortress on legs." },
        new string[] { "Nothing in the nine realms will dent that, {name}.", "The gods themselves would wear that." } };
    /// <summary>
    /// Each row is three strings long: a lower-case token, here "club" or "mistwalker", and then
    /// two lines at indices 1 and 2. Only the line at index 1 holds {name}.
    /// </summary>
    static readonly string[][] SpecialWeaponLines = {
        new string[] { "club", "A wooden club, {name}. How primitive. I love it.", "Bonk. That's the whole plan, isn't it?" },
        new string[] { "mistwalker", "Mistwalker, {name}. It glows, which is more than I can say for you.", "A blade that lights the dark. Wise choice." } };
    /// <summary>
    /// Same three-string shape, with the tokens "troll" and "bronze"; only the line at index 1
    /// holds {name}.
    /// </summary>
    static readonly string[][] SpecialArmorLines = {
        new string[] { "troll", "Troll leather, {name}. You smell like a troll now.", "Sneaky armour. Good for sneaky people." },
        new string[] { "bronze", "Bronze! Shiny, sturdy, loud, {name}.", "The Bronze Age begins. Well done." } };

    // ---- combat ----
    static readonly string[] BattleLines = {
        "Here they come, {name}! Weapons up!",
        "Fight! And try not to drop me." };
    /// <summary>
    /// Shouted lines that use {NAME} rather than {name}. .NET string replacement matches case, so
    /// substituting only {name} would leave these untouched.
    /// </summary>
    static readonly string[] SwarmLines = {
        "{NAME}, THERE ARE TOO MANY OF THEM! BACK OFF!",
        "TOO MANY, {NAME}! FIND A CHOKE POINT!" };
    /// <summary>
    /// Kill remarks; both hold {name}.
    /// </summary>
    static readonly string[] KillLines = {
        "Got it, {name}. One less problem.",
        "Down it goes. Nicely done, {name}." };
    /// <summary>
    /// Boss kill lines; both hold {name}.
    /// </summary>
    static readonly string[] BossKillLines = {
        "You did it, {name}! A boss down! I'll tell the Allfather myself!",
        "Victory, {name}! Songs will be sung. Terrible songs, but songs." };
    /// <summary>
    /// Lines for a companion's death; both hold {name}.
    /// </summary>
    static readonly string[] PetDeathLines = {
        "Your companion has fallen, {name}. It was a good beast.",
        "Rest now, loyal friend. I'm sorry, {name}." };
    /// <summary>
    /// Lines for a raised skeleton falling apart; both hold {name}.
    /// </summary>
    static readonly string[] SkeletonDeathLines = {
        "Your skeleton fell apart, {name}. Again.",
        "Back to dust it goes. Raise another, {name}." };
    /// <summary>
    /// Token rows for enemies, "greydwarf" and "troll", each followed by two clean lines; only the
    /// first line of each row uses {name}.
    /// </summary>
    static readonly string[][] EnemyTalk = {
        new string[] { "greydwarf", "Greydwarfs, {name}. Watch for flying rocks.", "Those stumps throw things. Duck!" },
        new string[] { "troll", "Troll, {name}! Dodge the club!", "That's a troll. Keep moving and hit its legs." } };
    /// <summary>
    /// Rude counterparts with the same tokens in the same order as EnemyTalk, so row i of both
    /// describes the same enemy. Both lines in every row use {name}. Adding an enemy to one table
    /// and not the other breaks that match.
    /// </summary>
    static readonly string[][] EnemyTalkRude = {
        new string[] { "greydwarf", "Another damn greydwarf. Kick its mossy ass, {name}.", "Shut that shrub up, {name}." },
        new string[] { "troll", "Holy shit, a troll. Run or fight, {name}, but don't stand there.", "Big, blue and ugly. Stab the bastard, {name}." } };

    // ---- death causes: rows [cause, clean, clean, rude, rude], "other" last ----
    static readonly string[][] DeathTalk = {
        new string[] { "boss", "{killer} got you, {name}. Bring better gear next time.", "{killer} won this round. Learn the pattern, {name}.",
            "{killer} flattened you, dipshit. Maybe read the tips.", "Dipshit, you fought {killer} in your underwear?" },
        new string[] { "creature", "That {killer} finished you, {name}. Take it slower.", "Killed by that {killer}. We'll get it back, {name}.",
            "That {killer}, dipshit? Really?", "Dipshit. That {killer} did you in. I'll never live it down." },
        new string[] { "cold", "You froze, {name}. Find some warm clothes.", "Cold took you. Fire and furs, {name}.",
            "Froze to death, dipshit. It's called a cape.", "Dipshit. Ice, meet head." },
        new string[] { "smoke", "The smoke got you, {name}. Build a chimney.", "Choked on smoke. Air needs a way out, {name}.",
            "Smoked like a ham, dipshit.", "Dipshit, fires need vents." },
        new string[] { "fire", "You burned, {name}. Stay out of the flames.", "Fire took you. Water next time, {name}.",
            "You walked into fire, dipshit.", "Dipshit. Fire is hot. Who knew." },
        new string[] { "fall", "The ground won, {name}.", "A long drop. Look before you leap, {name}.",
            "Gravity beat you, dipshit.", "Dipshit, the ground doesn't move. You do." },
        new string[] { "drown", "You drowned, {name}. Watch your stamina in water.", "The water took you. Swim less far, {name}.",
            "Drowned, dipshit. Swimming needs breath.", "Dipshit. Boats exist." },
        new string[] { "poison", "Poison got you, {name}. Bring a cure.", "You rotted from inside. Resist poison next time, {name}.",
            "Poisoned, dipshit. Drink the mead.", "Dipshit, the green stuff is bad." },
        new string[] { "hotwater", "The water boiled you, {name}. Stay in the boat.", "Boiled alive. Not the swim I'd pick, {name}.",
            "You boiled yourself, dipshit.", "Dipshit. Hot sea, no swimming." },
        new string[] { "edge", "You fell off the world, {name}. Literally.", "The edge of the world is not a view point, {name}.",
            "Off the edge, dipshit. Well done.", "Dipshit, the world is flat and you found the end." },
        new string[] { "tree", "A tree fell on you, {name}. Shout timber next time.", "Crushed by timber. Step aside when it tips, {name}.",
            "A tree got you, dipshit. A tree.", "Dipshit. Trees fall down. That's the point." },
        new string[] { "other", "You died, {name}. Not sure how. Don't do it again.", "Back from the dead, {name}. Welcome.",
            "You died, dipshit. Impressive.", "Dipshit. Whatever you did, don't." } };

    // ---- companions: tamed creatures (rows [token in the object name, line, ...]) ----
    static readonly string[][] TamedTalk = {
        new string[] { "wolf", "Good wolf. Don't eat me, please, {name} needs me.", "That wolf looks at me like a snack, {name}." },
        new string[] { "boar", "Your boar is judging us, {name}.", "A pet boar. Bacon with feelings." } };
}
