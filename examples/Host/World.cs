// The small world the example host plays in: a player with a hip bone, a camera, the game's
// databases filled with a few items, recipes, pieces, creatures and world objects, weather,
// biomes, global keys and a text table. Prefabs sit under an inactive holder, as assets would;
// Spawn puts copies of them into the world.
using System;
using System.Collections.Generic;
using System.Reflection;
using BepInEx.Bootstrap;
using UnityEngine;
using Type = ItemDrop.ItemData.ItemType;
using Skill = Skills.SkillType;

namespace Host
{
    /// <summary>
    /// Start fills the static fields below, and the private helpers rely on them: Prefab needs
    /// prefabs and scene, Item and Drop need db, and the text helpers need loc, so they work only
    /// from BuildDatabases on.
    /// </summary>
    public static class World
    {
        public static Player player;
        /// <summary>
        /// The inactive parent of every prefab, so the templates stay out of play while Spawn
        /// places active copies.
        /// </summary>
        static GameObject prefabs;
        static ObjectDB db;
        static ZNetScene scene;
        static Localization loc;

        /// <summary>
        /// Builds the world, has the chainloader load the plug-in, then starts the game's databases.
        /// beforeLoad runs just before the plug-in loads.
        /// </summary>
        public static void Start(Action beforeLoad = null)
        {
            Engine.Reset();
            InventoryGui.m_visible = Menu.m_visible = Minimap.m_visible = false;
            prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            // One text table for the whole run: the plug-in keeps the first one it finds.
            if (Localization.m_instance == null) Localization.m_instance = new Localization();
            loc = Localization.m_instance;
            WorldGenerator.instance = new WorldGenerator();
            WorldGenerator.instance.AddZone(400f, 0f, 150f, BiomeSector.BlackForest);
            WorldGenerator.instance.AddZone(-400f, 0f, 150f, BiomeSector.Swamp);
            WorldGenerator.instance.AddZone(0f, 400f, 150f, BiomeSector.Mountain);
            WorldGenerator.instance.AddZone(0f, -600f, 150f, BiomeSector.AshLands);
            GameObject sys = new GameObject("Game");
            sys.AddComponent<ZNet>();
            // The global key is added before the plug-in loads, so it is already there when the
            // plug-in first runs.
            sys.AddComponent<ZoneSystem>().m_globalKeys.Add("defeated_eikthyr");
            EnvMan env = sys.AddComponent<EnvMan>();
            env.m_dayLengthSec = 1800;
            env.m_environmentDuration = 600;
            // Weather below refers to environments by these names.
            foreach (string e in new[] { "Clear", "Misty", "Rain", "ThunderStorm", "Snow", "Ashrain" }) env.m_environments.Add(new EnvSetup { m_name = e });
            // Weights are relative within a biome: the Meadows are clear 4 times in 6, and misty
            // or rainy once each.
            Weather(env, BiomeSector.Meadows, "Clear", 4f, "Misty", 1f, "Rain", 1f);
            Weather(env, BiomeSector.BlackForest, "Clear", 2f, "Rain", 1f, "ThunderStorm", 1f);
            Weather(env, BiomeSector.Swamp, "Rain", 3f, "ThunderStorm", 1f);
            Weather(env, BiomeSector.Mountain, "Snow", 2f, "Clear", 1f);
            Weather(env, BiomeSector.AshLands, "Ashrain", 1f);
            sys.AddComponent<Chat>();

            // At this point the systems exist, but there are no databases, prefabs or player yet.
            beforeLoad?.Invoke();
            Chainloader.LoadPlugins(typeof(BelviniaPlugin).Assembly);
            // The databases are built only after the plug-in has loaded, and the player is spawned
            // after them, since Spawn looks prefabs up in those tables.
            BuildDatabases();

            // Setting the local player lets game code and the plug-in find this player.
            player = Spawn("Player", 0f, 0f, 0f, "Ragnar").GetComponent<Player>();
            Player.m_localPlayer = player;
            player.m_playerName = "Ragnar";
            foreach (Skill k in new[] { Skill.Axes, Skill.Bows, Skill.WoodCutting })
            {
                // Axes start at level 18 and the other two skills at 6; each skill also gets
                // display text under "skill_" plus its lower-cased name.
                player.m_skills.m_skills.Add(new Skills.Skill { m_info = new Skills.SkillDef { m_skill = k }, m_level = k == Skill.Axes ? 18f : 6f });
                loc.m_translations["skill_" + k.ToString().ToLower()] = k == Skill.WoodCutting ? "Woodcutting" : k.ToString();
            }
            GameObject cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<GameCamera>();
            // Parented without keeping its world position, so the local offset below puts the
            // camera 1.8 up and 3.5 back in the player's own space.
            cam.transform.SetParent(player.transform, false);
            cam.transform.localPosition = new Vector3(0f, 1.8f, -3.5f);
            Spawn("piece_workbench", 6f, 0f, 6f, null);
            // The given names let Commands.Find reach these copies by exactly "Boar" and "Oak1".
            Spawn("Boar", 30f, 0f, 30f, "Boar");
            Spawn("Beech1", -20f, 0f, 10f, null);
            Spawn("Oak1", 14f, 0f, 29f, "Oak1"); // one of the oaks that hold the head at the default chance
            // One frame of the same size Commands uses runs before the host reads its first
            // command.
            Engine.Frame(1f / 30f);
        }

        /// <summary>
        /// Takes pairs of name and weight. Each weight must be a float literal, since unboxing an
        /// int or double as float throws, and an odd count throws on the missing weight.
        /// </summary>
        static void Weather(EnvMan env, BiomeSector b, params object[] namesAndWeights)
        {
            BiomeEnvSetup set = new BiomeEnvSetup { m_biome = b };
            for (int i = 0; i < namesAndWeights.Length; i += 2)
                set.m_environments.Add(new EnvEntry { m_environment = (string)namesAndWeights[i], m_weight = (float)namesAndWeights[i + 1] });
            env.m_biomes.Add(set);
        }

        /// <summary>A copy of a prefab placed in the world; a name given replaces the copy's name.</summary>
        public static GameObject Spawn(string prefab, float x, float y, float z, string name)
        {
            // Prefab registers every prefab, items included, in the scene list, so the item table
            // is only a fallback for names the scene lacks.
            GameObject p = ZNetScene.instance.GetPrefab(prefab) ?? ObjectDB.instance.GetItemPrefab(prefab);
            if (p == null) throw new ArgumentException("no prefab " + prefab);
            GameObject go = UnityEngine.Object.Instantiate(p, new Vector3(x, y, z), Quaternion.identity);
            // Without a name, the copy keeps whatever name Instantiate gives it.
            if (name != null) go.name = name;
            return go;
        }

        // ---- databases ----

        static void BuildDatabases()
        {
            // Filled while inactive, then woken, as a loaded scene would be.
            GameObject dbGo = new GameObject("ObjectDB");
            // Both holders stay inactive while their lists fill and are activated at the end of
            // this method.
            dbGo.SetActive(false);
            db = dbGo.AddComponent<ObjectDB>();
            GameObject sceneGo = new GameObject("ZNetScene");
            sceneGo.SetActive(false);
            scene = sceneGo.AddComponent<ZNetScene>();

            // Items come first, because the recipes, pieces, conversions and drops below find them
            // by name through Drop.
            Item("Wood", "Wood", Type.Material, 2f);
            Item("FineWood", "Fine wood", Type.Material, 2f);
            Item("Stone", "Stone", Type.Material, 2f);
            Item("Flint", "Flint", Type.Material, 1f);
            Item("Resin", "Resin", Type.Material, 0.3f);
            Item("LeatherScraps", "Leather scraps", Type.Material, 0.5f);
            Item("DeerHide", "Deer hide", Type.Material, 1f);
            Item("RawMeat", "Boar meat", Type.Material, 1f);
            // Food sets health, stamina and burn time on the item that Item returns.
            Food(Item("CookedMeat", "Cooked boar meat", Type.Consumable, 1f), 30f, 10f, 1200f);
            Food(Item("Raspberry", "Raspberries", Type.Consumable, 0.1f), 7f, 20f, 600f);
            Food(Item("Mushroom", "Mushroom", Type.Consumable, 0.1f), 15f, 15f, 900f);
            Item("Honey", "Honey", Type.Consumable, 0.2f);
            Item("CopperOre", "Copper ore", Type.Material, 10f);
            Item("Copper", "Copper", Type.Material, 12f);
            Item("TinOre", "Tin ore", Type.Material, 10f);
            Item("Tin", "Tin", Type.Material, 12f);
            Item("Bronze", "Bronze", Type.Material, 6f);
            Item("MeadBaseTasty", "Tasty mead base", Type.Material, 1f);
            Food(Item("MeadTasty", "Tasty mead", Type.Consumable, 1f), 0f, 80f, 600f);
            // The deer trophy gets an empty child transform named "attach".
            Item("TrophyDeer", "Deer trophy", Type.Trophy, 2f).AddChild("attach");
            Item("TrophyBoar", "Boar trophy", Type.Trophy, 2f);
            Item("HardAntler", "Hard antler", Type.Material, 1f);
            // Damage values are passed by name, and any left out stay 0, so the grappling hook has
            // no damage at all.
            Weapon("AxeFlint", "Flint axe", Type.OneHandedWeapon, Skill.Axes, slash: 20f, chop: 15f);
            Weapon("Club", "Club", Type.OneHandedWeapon, Skill.Clubs, blunt: 12f);
            Weapon("Bow", "Crude bow", Type.Bow, Skill.Bows, pierce: 22f);
            Weapon("SwordBronze", "Bronze sword", Type.OneHandedWeapon, Skill.Swords, slash: 55f);
            Weapon("FishingRod", "Fishing rod", Type.OneHandedWeapon, Skill.Fishing, blunt: 1f);
            Weapon("Grapple", "Grappling hook", Type.OneHandedWeapon, Skill.None);
            Item("Cultivator", "Cultivator", Type.Tool, 5f);
            // Weapon returns the item data, so armour can be set on its shared data inline.
            Weapon("ShieldWood", "Wood shield", Type.Shield, Skill.Blocking).m_shared.m_armor = 0f;
            Weapon("HelmetLeather", "Leather helmet", Type.Helmet, Skill.None).m_shared.m_armor = 2f;
            Weapon("ArmorBronzeChest", "Bronze plate cuirass", Type.Chest, Skill.None).m_shared.m_armor = 8f;

            // Requirements follow as pairs of item name and amount: the workbench costs 10 Wood.
            CraftingStation bench = Station("piece_workbench", "Workbench", "Wood", 10);
            CraftingStation forge = Station("forge", "Forge", "Stone", 4, "Copper", 6);
            Station("piece_cauldron", "Cauldron", "Tin", 10);
            Recipe("AxeFlint", bench, "Wood", 4, "Flint", 6);
            Recipe("Club", bench, "Wood", 6);
            Recipe("Bow", bench, "Wood", 10, "LeatherScraps", 8);
            Recipe("Bronze", forge, "Copper", 2, "Tin", 1);
            Recipe("SwordBronze", forge, "Wood", 2, "Bronze", 8, "LeatherScraps", 2);
            Recipe("ArmorBronzeChest", forge, "Bronze", 5, "DeerHide", 2);

            // Piece returns the GameObject, so the working component is added on top and gets its
            // own name token.
            Smelter smelter = Piece("smelter", "Smelter", "Stone", 20).AddComponent<Smelter>();
            smelter.m_name = "$piece_smelter";
            loc.m_translations["piece_smelter"] = "Smelter";
            Conv(smelter.m_conversion, "CopperOre", "Copper");
            Conv(smelter.m_conversion, "TinOre", "Tin");
            CookingStation cook = Piece("piece_cookingstation", "Cooking station", "Flint", 2).AddComponent<CookingStation>();
            cook.m_name = "$piece_cookingstation";
            Conv(cook.m_conversion, "RawMeat", "CookedMeat");
            Fermenter ferm = Piece("fermenter", "Fermenter", "FineWood", 30).AddComponent<Fermenter>();
            ferm.m_name = "$piece_fermenter";
            loc.m_translations["piece_fermenter"] = "Fermenter";
            Conv(ferm.m_conversion, "MeadBaseTasty", "MeadTasty");
            Piece("piece_beehive", "Beehive", "FineWood", 10).AddComponent<Beehive>().m_honeyItem = Drop("Honey");
            Piece("itemstandh", "Item stand", "FineWood", 1).AddComponent<ItemStand>();
            Piece("piece_bed", "Bed", "Wood", 8);
            Prefab("Karve").AddComponent<Ship>();

            Creature("Boar", "Boar", Character.Faction.AnimalsVeg, 10f, "RawMeat", "LeatherScraps", "TrophyBoar");
            // Tame has to follow Creature, because it finds the boar in the scene list by name; it
            // adds a taming time and the foods the boar will consume.
            Tame("Boar", 1800f, "Raspberry", "Mushroom");
            Creature("Deer", "Deer", Character.Faction.AnimalsVeg, 10f, "RawMeat", "DeerHide", "TrophyDeer");
            // Creature returns the Character, so damage modifiers can be set inline.
            Creature("Greydwarf", "Greydwarf", Character.Faction.ForestMonsters, 40f, "Wood", "Stone", "Resin").m_damageModifiers.m_fire = HitData.DamageModifier.Weak;
            Character troll = Creature("Troll", "Troll", Character.Faction.ForestMonsters, 600f, "FineWood");
            troll.m_damageModifiers.m_pierce = HitData.DamageModifier.Resistant;
            troll.m_damageModifiers.m_fire = HitData.DamageModifier.Weak;
            Creature("Skeleton", "Skeleton", Character.Faction.Undead, 60f, "Flint").m_damageModifiers.m_blunt = HitData.DamageModifier.VeryWeak;
            Creature("Eikthyr", "Eikthyr", Character.Faction.Boss, 500f, "HardAntler").m_boss = true;
            // The player prefab gets a child named Hips, 0.95 above its origin.
            Prefab("Player", typeof(Player), typeof(ZNetView), typeof(PlayerController)).AddChild("Hips").localPosition = new Vector3(0f, 0.95f, 0f);

            // Pickables point at the item prefab's GameObject, not at its ItemDrop.
            Prefab("RaspberryBush").AddComponent<Pickable>().m_itemPrefab = Drop("Raspberry").gameObject;
            Prefab("Pickable_Mushroom").AddComponent<Pickable>().m_itemPrefab = Drop("Mushroom").gameObject;
            Prefab("Pickable_Flint").AddComponent<Pickable>().m_itemPrefab = Drop("Flint").gameObject;
            Prefab("sapling_carrot").AddComponent<Plant>();
            Drops(Prefab("MineRock_Copper").AddComponent<MineRock5>().m_dropItems, "CopperOre", "Stone");
            Drops(Prefab("MineRock_Tin").AddComponent<MineRock>().m_dropItems, "TinOre");
            Drops(Prefab("Beech1").AddComponent<TreeBase>().m_dropWhenDestroyed, "Wood");
            Drops(Prefab("Oak1").AddComponent<TreeBase>().m_dropWhenDestroyed, "FineWood");
            Trader haldor = Prefab("Haldor").AddComponent<Trader>();
            haldor.m_name = "$npc_haldor";
            haldor.m_items.Add(new Trader.TradeItem { m_prefab = Drop("FishingRod") });

            loc.m_translations["npc_haldor"] = "Haldor";
            // Activated last, once every list is filled.
            dbGo.SetActive(true);
            sceneGo.SetActive(true);
        }

        /// <summary>
        /// The child keeps its local placement rather than its world placement, and the returned
        /// transform lets callers position it, as is done for Hips.
        /// </summary>
        static Transform AddChild(this GameObject go, string name)
        {
            GameObject c = new GameObject(name);
            c.transform.SetParent(go.transform, false);
            return c.transform;
        }

        /// <summary>
        /// Every prefab gets a ZNetView and joins the scene list. Extra types are added only when
        /// no component with the same simple name exists, so passing ZNetView again adds nothing.
        /// </summary>
        static GameObject Prefab(string name, params System.Type[] comps)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(prefabs.transform, false);
            go.AddComponent<ZNetView>();
            foreach (System.Type t in comps) if (go.GetComponent(t.Name) == null) go.AddComponent(t);
            scene.m_prefabs.Add(go);
            return go;
        }

        /// <summary>
        /// The name must already have been registered by Item; an unknown name leaves Find with
        /// null, and the GetComponent call on it throws.
        /// </summary>
        static ItemDrop Drop(string name) { return db.m_items.Find(g => g.name == name).GetComponent<ItemDrop>(); }

        /// <summary>
        /// The text token is "item_" plus the lower-cased name, so "FineWood" gets
        /// "$item_finewood", shown as "Fine wood". Materials and consumables stack to 50,
        /// everything else to 1.
        /// </summary>
        static GameObject Item(string name, string text, Type type, float weight)
        {
            GameObject go = Prefab(name, typeof(ItemDrop));
            ItemDrop.ItemData.SharedData s = go.GetComponent<ItemDrop>().m_itemData.m_shared;
            string token = "item_" + name.ToLower();
            loc.m_translations[token] = text;
            s.m_name = "$" + token;
            s.m_itemType = type;
            s.m_weight = weight;
            s.m_maxStackSize = type == Type.Material || type == Type.Consumable ? 50 : 1;
            db.m_items.Add(go);
            return go;
        }

        static void Food(GameObject item, float health, float stamina, float seconds)
        {
            ItemDrop.ItemData.SharedData s = item.GetComponent<ItemDrop>().m_itemData.m_shared;
            s.m_food = health; s.m_foodStamina = stamina; s.m_foodBurnTime = seconds;
        }

        /// <summary>
        /// Every weapon, shields and armour included, weighs 2 and has a maximum quality of 4. The
        /// damage set replaces the item's whole damage value.
        /// </summary>
        static ItemDrop.ItemData Weapon(string name, string text, Type type, Skill skill, float slash = 0f, float blunt = 0f, float pierce = 0f, float chop = 0f)
        {
            ItemDrop.ItemData d = Item(name, text, type, 2f).GetComponent<ItemDrop>().m_itemData;
            d.m_shared.m_skillType = skill;
            d.m_shared.m_maxQuality = 4;
            d.m_shared.m_damages = new HitData.DamageTypes { m_slash = slash, m_blunt = blunt, m_pierce = pierce, m_chop = chop };
            return d;
        }

        /// <summary>
        /// Pairs of item name and amount, where each amount must be an int literal, since the cast
        /// unboxes. For example, "Stone", 20 gives one requirement of 20 Stone.
        /// </summary>
        static Piece.Requirement[] Needs(object[] itemsAndAmounts)
        {
            var r = new List<Piece.Requirement>();
            for (int i = 0; i < itemsAndAmounts.Length; i += 2)
                r.Add(new Piece.Requirement { m_resItem = Drop((string)itemsAndAmounts[i]), m_amount = (int)itemsAndAmounts[i + 1] });
            return r.ToArray();
        }

        /// <summary>
        /// Unlike items and creatures, a piece's text token is its bare prefab name, so the smelter
        /// piece shows "$smelter".
        /// </summary>
        static GameObject Piece(string name, string text, params object[] needs)
        {
            GameObject go = Prefab(name, typeof(Piece));
            Piece p = go.GetComponent<Piece>();
            loc.m_translations[name] = text;
            p.m_name = "$" + name;
            p.m_resources = Needs(needs);
            return go;
        }

        static CraftingStation Station(string name, string text, params object[] needs)
        {
            // The station shares the piece's token and requirements.
            CraftingStation s = Piece(name, text, needs).AddComponent<CraftingStation>();
            s.m_name = "$" + name;
            return s;
        }

        static void Recipe(string item, CraftingStation station, params object[] needs)
        {
            // Each recipe is named "Recipe_" plus the item name.
            db.m_recipes.Add(new Recipe { name = "Recipe_" + item, m_item = Drop(item), m_craftingStation = station, m_resources = Needs(needs) });
        }

        static void Conv(List<ItemConversion> list, string from, string to)
        {
            list.Add(new ItemConversion { m_from = Drop(from), m_to = Drop(to) });
        }

        static void Drops(DropTable table, params string[] items)
        {
            // Each drop entry is a new DropData with only its item set.
            foreach (string i in items) table.m_drops.Add(new DropTable.DropData { m_item = Drop(i).gameObject });
        }

        static Character Creature(string name, string text, Character.Faction faction, float health, params string[] drops)
        {
            // The Character is read back through GetComponent<Character>, so one of these types
            // has to be a Character. The text token is "enemy_" plus the lower-cased name.
            GameObject go = Prefab(name, typeof(Humanoid), typeof(MonsterAI), typeof(CharacterDrop));
            Character c = go.GetComponent<Character>();
            string token = "enemy_" + name.ToLower();
            loc.m_translations[token] = text;
            c.m_name = "$" + token;
            c.m_faction = faction;
            c.m_health = health;
            foreach (string d in drops) go.GetComponent<CharacterDrop>().m_drops.Add(new CharacterDrop.Drop { m_prefab = Drop(d).gameObject });
            return c;
        }

        static void Tame(string creature, float seconds, params string[] food)
        {
            GameObject go = scene.m_prefabs.Find(g => g.name == creature);
            go.AddComponent<Tameable>().m_tamingTime = seconds;
            foreach (string f in food) go.GetComponent<MonsterAI>().m_consumeItems.Add(Drop(f));
        }
    }
}
