// Shared set-up: every test gets a fresh world in its own working folder (so its own BepInEx
// config), loads the plug-in through the chainloader as the host does, and reads the plug-in's
// log, its drawn screen and its private state.
using System;
using System.IO;
using System.Reflection;
using HarmonyLib;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belvinia.Tests
{
    public abstract class HostTest : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        protected readonly StringWriter log = new StringWriter();
        readonly TextWriter oldOut = Console.Out;
        readonly string dir;

        protected BelviniaPlugin plugin { get { return BelviniaPlugin.Instance; } }
        protected Player player { get { return World.player; } }

        protected HostTest() : this(null) { }

        /// <summary>prepare runs in the new working folder before the plug-in loads, e.g. to write a config.</summary>
        protected HostTest(Action prepare)
        {
            dir = Directory.CreateTempSubdirectory("belvinia").FullName;
            Directory.SetCurrentDirectory(dir);
            Console.SetOut(log);
            // The game loads a plug-in once per process; each test loads it again, so the last
            // test's patches are taken off first.
            new Harmony("belvinia.head").UnpatchAll("belvinia.head");
            World.Start(prepare);
        }

        protected string ConfigText { get { return File.ReadAllText(Path.Combine(dir, "BepInEx", "config", "belvinia.head.cfg")); } }

        /// <summary>Runs host commands and returns what they printed.</summary>
        protected string Run(params string[] lines)
        {
            string o = "";
            foreach (string l in lines) o += Commands.Run(l);
            return o;
        }

        protected string Screen() { return Run("screen"); }

        protected object Call(string method, params object[] args)
        {
            return typeof(BelviniaPlugin).GetMethod(method, Any).Invoke(plugin, args);
        }

        protected T Get<T>(string field)
        {
            return (T)typeof(BelviniaPlugin).GetField(field, Any).GetValue(plugin);
        }

        protected void Set(string field, object value)
        {
            typeof(BelviniaPlugin).GetField(field, Any).SetValue(plugin, value);
        }

        /// <summary>A dialogue table's lines with {name} filled in.</summary>
        protected static string[] Lines(string table, string name = "Ragnar")
        {
            string[] t = (string[])typeof(BelviniaPlugin).GetField(table, Any).GetValue(null);
            return Array.ConvertAll(t, l => l.Replace("{name}", name));
        }

        /// <summary>Ends the current line, so the head is free to speak.</summary>
        protected void Hush() { Set("speakDuration", 0f); Set("hintText", ""); }

        /// <summary>Turns off tips, so weather and survival lines don't take the head's turn.</summary>
        protected void NoTips() { Get<BepInEx.Configuration.ConfigEntry<bool>>("tips").Value = false; }

        /// <summary>The line the head is saying now.</summary>
        protected string Said { get { return Get<string>("hintText"); } }

        /// <summary>Takes the head from the oak, as a player would, so it is carried.</summary>
        protected void TakeHead()
        {
            Run("move Ragnar 13 0 27", "wait 4.5", "key E", "wait 9");
        }

        public void Dispose()
        {
            Console.SetOut(oldOut);
            Directory.SetCurrentDirectory(Path.GetTempPath());
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }
    }
}
