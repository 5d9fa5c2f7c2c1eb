// Stand-in for BepInEx: the plug-in attribute and base class, its info, the log, the folders and
// a chainloader that loads the plug-ins of an assembly.
using System;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }
        public Version Version { get; }

        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = new Version(Version);
        }
    }

    public class PluginInfo
    {
        public BepInPlugin Metadata { get; internal set; }
        public string Location { get; internal set; }
    }

    /// <summary>The BepInEx folders, under a BepInEx folder in the working directory.</summary>
    public static class Paths
    {
        public static string BepInExRootPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "BepInEx"); } }
        public static string ConfigPath { get { return Path.Combine(BepInExRootPath, "config"); } }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected ManualLogSource Logger { get; }
        public ConfigFile Config { get; }
        public PluginInfo Info { get; }

        protected BaseUnityPlugin()
        {
            BepInPlugin meta = GetType().GetCustomAttribute<BepInPlugin>();
            Info = new PluginInfo { Metadata = meta, Location = GetType().Assembly.Location };
            Logger = new ManualLogSource(meta.Name);
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, meta.GUID + ".cfg"), true);
        }
    }
}

namespace BepInEx.Logging
{
    /// <summary>Prints "[Level  :Source] text" lines to the console.</summary>
    public class ManualLogSource
    {
        public string SourceName { get; }

        public ManualLogSource(string sourceName) { SourceName = sourceName; }

        public void LogInfo(object data) { Log("Info", data); }
        public void LogWarning(object data) { Log("Warning", data); }
        public void LogError(object data) { Log("Error", data); }

        void Log(string level, object data) { Console.WriteLine("[" + level.PadRight(7) + ":" + SourceName + "] " + data); }
    }
}

namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        /// <summary>Adds each [BepInPlugin] class of the assembly to one object that survives scene loads.</summary>
        public static void LoadPlugins(Assembly assembly)
        {
            GameObject manager = new GameObject("BepInEx_Manager");
            UnityEngine.Object.DontDestroyOnLoad(manager);
            foreach (Type t in assembly.GetTypes())
                if (typeof(BaseUnityPlugin).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<BepInPlugin>() != null)
                    manager.AddComponent(t);
        }
    }
}
