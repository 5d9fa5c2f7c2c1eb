// Stand-in for the game's databases and network layer: the item database (ObjectDB), the prefab
// and instance registry (ZNetScene, ZNetView, ZDO), network time (ZNet), the text table
// (Localization) and the stable string hash the game keys its tables with.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;

public static class StringExtensionMethods
{
    // Deterministic across runs: two interleaved djb2-style sums (even and odd characters).
    public static int GetStableHashCode(this string str)
    {
        int a = 5381, b = a;
        for (int i = 0; i < str.Length; i += 2)
        {
            a = ((a << 5) + a) ^ str[i];
            if (i == str.Length - 1) break;
            b = ((b << 5) + b) ^ str[i + 1];
        }
        return a + (b * 1566083941);
    }
}

public class ObjectDB : MonoBehaviour
{
    public static ObjectDB instance;

    public List<GameObject> m_items = new List<GameObject>();
    public List<Recipe> m_recipes = new List<Recipe>();

    private Dictionary<int, GameObject> m_itemByHash = new Dictionary<int, GameObject>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        instance = this;
        UpdateItemHashes();
    }

    private void OnDestroy() { if (instance == this) instance = null; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CopyOtherDB(ObjectDB other)
    {
        m_items = new List<GameObject>(other.m_items);
        m_recipes = new List<Recipe>(other.m_recipes);
        UpdateItemHashes();
    }

    private void UpdateItemHashes()
    {
        m_itemByHash.Clear();
        foreach (GameObject go in m_items)
            if (go != null) m_itemByHash[go.name.GetStableHashCode()] = go;
    }

    public GameObject GetItemPrefab(string name) { return GetItemPrefab(name.GetStableHashCode()); }

    public GameObject GetItemPrefab(int hash)
    {
        GameObject go;
        return m_itemByHash.TryGetValue(hash, out go) ? go : null;
    }
}

public class ZNetScene : MonoBehaviour
{
    public static ZNetScene instance;

    public List<GameObject> m_prefabs = new List<GameObject>();

    private Dictionary<int, GameObject> m_namedPrefabs = new Dictionary<int, GameObject>();
    internal Dictionary<ZDO, ZNetView> m_instances = new Dictionary<ZDO, ZNetView>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        instance = this;
        foreach (GameObject go in m_prefabs)
            if (go != null) m_namedPrefabs[go.name.GetStableHashCode()] = go;
    }

    private void OnDestroy() { if (instance == this) instance = null; }

    public GameObject GetPrefab(string name)
    {
        GameObject go;
        return m_namedPrefabs.TryGetValue(name.GetStableHashCode(), out go) ? go : null;
    }
}

public class ZNetView : MonoBehaviour
{
    private ZDO m_zdo;

    private void Awake()
    {
        // Every view gets a fresh, empty ZDO of its own here, while the game's views take theirs
        // from the network's shared object store.
        m_zdo = new ZDO();
        if (ZNetScene.instance != null) ZNetScene.instance.m_instances[m_zdo] = this;
    }

    private void OnDestroy()
    {
        if (ZNetScene.instance != null && m_zdo != null) ZNetScene.instance.m_instances.Remove(m_zdo);
        m_zdo = null;
    }

    public bool IsValid() { return m_zdo != null; }
    public ZDO GetZDO() { return m_zdo; }
}

/// <summary>
/// This ZDO holds only int and string values, kept under the names themselves; the game's ZDO also
/// holds floats, longs, vectors and other kinds.
/// </summary>
public class ZDO
{
    private readonly Dictionary<string, int> m_ints = new Dictionary<string, int>();
    private readonly Dictionary<string, string> m_strings = new Dictionary<string, string>();

    public int GetInt(string name, int defaultValue = 0)
    {
        int v;
        return m_ints.TryGetValue(name, out v) ? v : defaultValue;
    }

    public string GetString(string name, string defaultValue = "")
    {
        string v;
        return m_strings.TryGetValue(name, out v) ? v : defaultValue;
    }

    public void Set(string name, int value) { m_ints[name] = value; }
    public void Set(string name, string value) { m_strings[name] = value; }
}

public class ZNet : MonoBehaviour
{
    public static ZNet instance;

    public double m_netTime;

    private void Awake() { instance = this; }
    private void OnDestroy() { if (instance == this) instance = null; }
    /// <summary>
    /// Network time here starts at zero and only adds frame time, whereas in the game it is the
    /// world's time, kept with the save and synced between peers.
    /// </summary>
    private void Update() { m_netTime += Time.deltaTime; }

    public double GetTimeSeconds() { return m_netTime; }
}

public class Localization
{
    public static Localization m_instance;
    public static Localization instance { get { return m_instance; } }

    // Token (without the leading '$') -> text.
    public Dictionary<string, string> m_translations = new Dictionary<string, string>();

    private static readonly Regex Token = new Regex(@"\$[A-Za-z0-9_]+");

    // Replaces every known "$token" in the text; unknown tokens stay as they are.
    public string Localize(string text)
    {
        if (string.IsNullOrEmpty(text)) return text;
        return Token.Replace(text, m =>
        {
            string v;
            return m_translations.TryGetValue(m.Value.Substring(1), out v) ? v : m.Value;
        });
    }
}
