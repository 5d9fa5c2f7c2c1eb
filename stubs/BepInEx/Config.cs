// Stand-in for BepInEx's settings: a config file of "[Section]" headers and "Key = Value" lines,
// each after a "# description" comment, and the entries bound to it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace BepInEx.Configuration
{
    public abstract class ConfigEntryBase
    {
        public ConfigFile ConfigFile { get; }
        public string Section { get; }
        public string Key { get; }
        public string Description { get; }
        public object DefaultValue { get; }
        public abstract object BoxedValue { get; }

        protected ConfigEntryBase(ConfigFile file, string section, string key, string description, object defaultValue)
        {
            ConfigFile = file;
            Section = section;
            Key = key;
            Description = description;
            DefaultValue = defaultValue;
        }

        internal static string Write(object v)
        {
            return v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v.ToString();
        }

        internal static object Read(Type t, string text)
        {
            if (t == typeof(string)) return text;
            if (t.IsEnum) return Enum.Parse(t, text, true);
            return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
        }
    }

    public class ConfigEntry<T> : ConfigEntryBase
    {
        T value;

        internal ConfigEntry(ConfigFile file, string section, string key, T defaultValue, T value, string description)
            : base(file, section, key, description, defaultValue)
        {
            this.value = value;
        }

        public T Value
        {
            get { return value; }
            set
            {
                // Setting Value here only stores it and may save; BepInEx also clamps the value to
                // any acceptable range and raises SettingChanged events, which this stub does not.
                this.value = value;
                if (ConfigFile.SaveOnConfigSet) ConfigFile.Save();
            }
        }

        public override object BoxedValue { get { return value; } }
    }

    public class ConfigFile
    {
        readonly string path;
        readonly Dictionary<string, string> stored = new Dictionary<string, string>();
        readonly List<ConfigEntryBase> entries = new List<ConfigEntryBase>();

        /// <summary>While true, binding or setting an entry writes the file at once.</summary>
        public bool SaveOnConfigSet { get; set; }

        public ConfigFile(string configPath, bool saveOnInit)
        {
            path = configPath;
            SaveOnConfigSet = true;
            if (File.Exists(path))
            {
                string section = "";
                foreach (string raw in File.ReadAllLines(path))
                {
                    string line = raw.Trim();
                    if (line.StartsWith("[") && line.EndsWith("]")) section = line.Substring(1, line.Length - 2);
                    else if (!line.StartsWith("#") && line.Contains("="))
                    {
                        int eq = line.IndexOf('=');
                        stored[section + "/" + line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                    }
                }
            }
            else if (saveOnInit) Save();
        }

        /// <summary>The entry for section and key: its stored value, or the default, which is then written.</summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description = null)
        {
            T value = defaultValue;
            string text;
            if (stored.TryGetValue(section + "/" + key, out text))
            {
                try { value = (T)ConfigEntryBase.Read(typeof(T), text); }
                catch (Exception) { }
            }
            // Binding the same section and key twice adds a second entry here, so Save writes that
            // key twice; BepInEx instead returns the entry already bound.
            ConfigEntry<T> e = new ConfigEntry<T>(this, section, key, defaultValue, value, description);
            entries.Add(e);
            if (SaveOnConfigSet) Save();
            return e;
        }

        /// <summary>Writes every bound entry, grouped by section in the order first bound.</summary>
        public void Save()
        {
            List<string> sections = new List<string>();
            foreach (ConfigEntryBase e in entries) if (!sections.Contains(e.Section)) sections.Add(e.Section);
            StringBuilder sb = new StringBuilder();
            foreach (string s in sections)
            {
                sb.Append('[').Append(s).Append("]\n\n");
                foreach (ConfigEntryBase e in entries)
                {
                    if (e.Section != s) continue;
                    // Only the description is written as a comment here, while BepInEx also writes
                    // setting-type and default-value comment lines.
                    if (!string.IsNullOrEmpty(e.Description)) sb.Append("# ").Append(e.Description).Append('\n');
                    sb.Append(e.Key).Append(" = ").Append(ConfigEntryBase.Write(e.BoxedValue)).Append("\n\n");
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, sb.ToString());
        }
    }
}
