// Stand-in for the game's world and weather: biomes (BiomeSector, WorldGenerator), the ground and
// global keys (ZoneSystem), and the weather cycle (EnvMan, EnvSetup, EnvEntry).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum BiomeSector { None, Meadows, BlackForest, Swamp, Mountain, Plains, Mistlands, AshLands, DeepNorth, Ocean }

// Biomes are round zones the host adds; a point in no zone is in m_defaultBiome (Meadows).
public class WorldGenerator
{
    public class BiomeZone
    {
        public float m_x, m_z, m_radius;
        public BiomeSector m_biome;
    }

    public static WorldGenerator instance;

    public List<BiomeZone> m_zones = new List<BiomeZone>();
    public BiomeSector m_defaultBiome = BiomeSector.Meadows;

    public void AddZone(float x, float z, float radius, BiomeSector biome)
    {
        m_zones.Add(new BiomeZone { m_x = x, m_z = z, m_radius = radius, m_biome = biome });
    }

    /// <summary>
    /// The lowRes argument is ignored here, and the biome comes only from the round zones the host
    /// adds, not from the world's terrain as in the game.
    /// </summary>
    public BiomeSector GetBiomeSector(Vector3 point, bool lowRes)
    {
        foreach (BiomeZone zn in m_zones)
        {
            float dx = point.x - zn.m_x, dz = point.z - zn.m_z;
            if (dx * dx + dz * dz <= zn.m_radius * zn.m_radius) return zn.m_biome;
        }
        return m_defaultBiome;
    }

    public static bool IsAshlands(float x, float z) { return BiomeAt(x, z) == BiomeSector.AshLands; }
    public static bool IsDeepnorth(float x, float z) { return BiomeAt(x, z) == BiomeSector.DeepNorth; }

    private static BiomeSector BiomeAt(float x, float z)
    {
        return instance != null ? instance.GetBiomeSector(new Vector3(x, 0f, z), false) : BiomeSector.None;
    }
}

// Flat ground at m_groundHeight, sea at m_waterLevel, and the world's global keys.
public class ZoneSystem : MonoBehaviour
{
    public static ZoneSystem instance;

    public float m_groundHeight;
    public float m_waterLevel = -30f;
    public HashSet<string> m_globalKeys = new HashSet<string>();

    private void Awake() { instance = this; }
    private void OnDestroy() { if (instance == this) instance = null; }

    public void SetGlobalKey(string name) { m_globalKeys.Add(name); }
    public void RemoveGlobalKey(string name) { m_globalKeys.Remove(name); }
    public bool GetGlobalKey(string name) { return m_globalKeys.Contains(name); }
    /// <summary>
    /// Every point gets the same height here, and p is ignored; the game reads the terrain's height
    /// at p.
    /// </summary>
    public float GetGroundHeight(Vector3 p) { return m_groundHeight; }
}

[Serializable]
public class EnvSetup
{
    public string m_name = "";
}

[Serializable]
public class EnvEntry
{
    public string m_environment = "";
    public EnvSetup m_env;
    public float m_weight = 1f;
    public bool m_ashlandsOverride;
    public bool m_deepnorthOverride;
}

[Serializable]
public class BiomeEnvSetup
{
    public BiomeSector m_biome;
    public List<EnvEntry> m_environments = new List<EnvEntry>();
}

// Each weather period (m_environmentDuration seconds of network time) picks one environment of
// the local player's biome by weight, with Unity's Random seeded by the period number.
public class EnvMan : MonoBehaviour
{
    public static EnvMan instance;

    public long m_dayLengthSec = 1200;
    public long m_environmentDuration = 600;
    public List<EnvSetup> m_environments = new List<EnvSetup>();
    public List<BiomeEnvSetup> m_biomes = new List<BiomeEnvSetup>();
    public string m_debugEnv = "";          // when set, this environment is forced

    private EnvSetup m_currentEnv;

    private void Awake() { instance = this; }
    private void OnDestroy() { if (instance == this) instance = null; }

    private void Update()
    {
        if (!string.IsNullOrEmpty(m_debugEnv))
        {
            m_currentEnv = GetEnv(m_debugEnv) ?? new EnvSetup { m_name = m_debugEnv };
            return;
        }
        Player p = Player.m_localPlayer;
        if (p == null || ZNet.instance == null || m_environmentDuration <= 0) return;
        long period = (long)ZNet.instance.GetTimeSeconds() / m_environmentDuration;
        Vector3 pos = p.transform.position;
        List<EnvEntry> entries = GetAvailableEnvironments(p.GetCurrentBiome());
        if (entries == null || entries.Count == 0) { m_currentEnv = null; return; }
        UnityEngine.Random.State keep = UnityEngine.Random.state;
        UnityEngine.Random.InitState((int)period);
        EnvSetup env = SelectWeightedEnvironment(entries);
        UnityEngine.Random.state = keep;
        bool ash = WorldGenerator.IsAshlands(pos.x, pos.z), north = WorldGenerator.IsDeepnorth(pos.x, pos.z);
        foreach (EnvEntry e in entries)
        {
            if (e.m_ashlandsOverride && ash) env = e.m_env;
            if (e.m_deepnorthOverride && north) env = e.m_env;
        }
        m_currentEnv = env;
    }

    public EnvSetup GetCurrentEnvironment() { return m_currentEnv; }

    public EnvSetup GetEnv(string name) { return m_environments.Find(e => e.m_name == name); }

    // The biome's entries, each with m_env resolved from m_environment by name when unset.
    public List<EnvEntry> GetAvailableEnvironments(BiomeSector biome)
    {
        BiomeEnvSetup b = m_biomes.Find(x => x.m_biome == biome);
        if (b == null) return null;
        foreach (EnvEntry e in b.m_environments)
            if (e.m_env == null) e.m_env = GetEnv(e.m_environment);
        return b.m_environments;
    }

    private EnvSetup SelectWeightedEnvironment(List<EnvEntry> environments)
    {
        float total = 0f;
        foreach (EnvEntry e in environments) total += e.m_weight;
        float r = UnityEngine.Random.Range(0f, total);
        float sum = 0f;
        foreach (EnvEntry e in environments)
        {
            sum += e.m_weight;
            if (r < sum) return e.m_env;
        }
        return environments[environments.Count - 1].m_env;
    }
}
