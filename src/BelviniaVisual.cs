/*
 * Makes the item's model render when the item is instantiated, and holds the patch callbacks that
 * connect the plugin to the game. While the menu is open and free look is off, the capture and
 * input hooks free the cursor and report no input. The block, death and chat hooks forward events
 * to the plugin instance. The ObjectDB hook builds the item prefab once from a trophy template and
 * registers it. The scene hook registers that same prefab, so it does nothing until the ObjectDB
 * hook has succeeded.
 */
using System;
using System.Collections.Concurrent;
using BepInEx;
using HarmonyLib;
using UnityEngine;
using UnityEngine.Rendering;

public class BelviniaItemVisual : MonoBehaviour
{
    private void Awake()
    {
        // The true argument includes inactive children, so a BelviniaModel child that is disabled on
        // the template is still switched on.
        foreach (MeshRenderer r in GetComponentsInChildren<MeshRenderer>(true))
            if (r.gameObject.name == "BelviniaModel")
            { r.gameObject.SetActive(true); r.enabled = true; }

        if (BelviniaPlugin.Instance != null) BelviniaPlugin.Instance.LogVisual(gameObject);
    }
}

public static class BelviniaPatches
{
    public static bool CapturePrefix()
    {
        if (!BelviniaPlugin.MenuOpen) return true;
        if (BelviniaPlugin.FreeLook) return true;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        // Returning false skips the game's own method, so the cursor stays free while the menu is
        // up.
        return false;
    }

    public static void BlockPost(Humanoid __instance, bool __result)
    { BelviniaPlugin p = BelviniaPlugin.Instance; if (p != null && __result) p.OnBlocked(__instance); }

    public static void DeathPost(Character __instance)
    { BelviniaPlugin p = BelviniaPlugin.Instance; if (p != null) p.OnCharacterDied(__instance); }

    public static void ChatSentPost(string text)
    { BelviniaPlugin p = BelviniaPlugin.Instance; if (p != null) p.OnChatSent(text); }

    public static void TakeInputPost(ref bool __result)
    {
        if (BelviniaPlugin.MenuOpen && !BelviniaPlugin.FreeLook) __result = false;
    }

    public static void ObjectDBPost(ObjectDB __instance)
    {
        BelviniaPlugin p = BelviniaPlugin.Instance;
        if (p == null) return;
        try
        {
            // An empty item list means the database is not filled yet, so the hook waits for a
            // later call instead of looking up a template that is not there.
            if (__instance.m_items == null
                || __instance.m_items.Count == 0) return;
            if (p.itemPrefab == null)
            {
                GameObject template = __instance.GetItemPrefab("TrophyDeer");
                if (template == null || !p.BuildItemPrefab(template)) return;
            }
            if (!__instance.m_items.Contains(p.itemPrefab))
                __instance.m_items.Add(p.itemPrefab);
            // Adding the prefab to the list is not enough, because lookups by hash read this
            // private dictionary, so the prefab is also stored there under the StableHash of its
            // name.
            System.Collections.Generic.Dictionary<int, GameObject> byHash =
                Traverse.Create(__instance).Field("m_itemByHash")
                    .GetValue<System.Collections.Generic.Dictionary<int, GameObject>>();
            if (byHash != null)
                byHash[BelviniaPlugin.StableHash(p.itemPrefab.name)] = p.itemPrefab;
        }
#pragma warning disable 0168
        catch (Exception e) { p.LogWarn("Belvinia could not register the item: " + e.Message); }
#pragma warning restore 0168
    }

    public static void ZNetScenePost(ZNetScene __instance)
    {
        BelviniaPlugin p = BelviniaPlugin.Instance;
        if (p == null || p.itemPrefab == null) return;
        try
        {
            GameObject prefab = p.itemPrefab;
            if (!__instance.m_prefabs.Contains(prefab))
                __instance.m_prefabs.Add(prefab);
            System.Collections.Generic.Dictionary<int, GameObject> byName =
                Traverse.Create(__instance).Field("m_namedPrefabs")
                    .GetValue<System.Collections.Generic.Dictionary<int, GameObject>>();
            if (byName != null)
                byName[BelviniaPlugin.StableHash(prefab.name)] = prefab;
        }
#pragma warning disable 0168
        catch (Exception e) { p.LogWarn("Belvinia could not register the item in the scene: " + e.Message); }
#pragma warning restore 0168
    }
}
