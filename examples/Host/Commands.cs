// The host's typed commands. Each returns the text it shows; objects are found by name, members
// by reflection, and text arguments are converted to the parameter's type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Text commands for the example host, dispatched by Run. Each returns the text to print, and
    /// the reflection helpers below let "set" and "call" reach objects, components, carried items
    /// or static types by name.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// One frame at 30 frames a second. Wait and the commands that wait for their effects
        /// advance time in steps of this size.
        /// </summary>
        const float Step = 1f / 30f;
        /// <summary>
        /// Covers public and non-public, instance and static members, so Set and Match reach
        /// private fields and static methods alike.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Program trims each line and skips blank ones, so a holds at least the command word. A
        /// missing argument makes an index read throw, which Program prints as an error line.
        /// </summary>
        public static string Run(string line)
        {
            string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // rest keeps the raw text after the first space, inner spacing included, and only chat
            // uses it: "chat hello  there" sends "hello  there".
            string rest = a.Length > 1 ? line.Substring(line.IndexOf(' ') + 1) : "";
            switch (a[0])
            {
                // Commands that act on the game run at least one frame afterwards, so the effect
                // has happened before the next command; hold and release do not advance time.
                case "wait": Wait(F(a[1])); return "";
                case "key": Input.PressKey(Key(a[1])); Wait(Step); return "";
                case "hold": Input.HoldKey(Key(a[1])); return "";
                case "release": Input.ReleaseKey(Key(a[1])); return "";
                case "chat": Chat.instance.SendText(Talker.Type.Normal, rest); Wait(Step); return "";
                case "click": GUI.QueueClick(F(a[1]), F(a[2])); Wait(Step); return "";
                case "screen": return Screen();
                case "objects": return Objects(a.Length > 1 ? a[1] : "");
                // The played list is cleared after reading, so each call reports only sounds since
                // the previous one, with a trailing newline only when there were any.
                case "sounds": { string s = string.Join("\n", AudioSource.Played); AudioSource.Played.Clear(); return s.Length > 0 ? s + "\n" : ""; }
                case "spawn": World.Spawn(a[1], F(a[2]), F(a[3]), F(a[4]), a.Length > 5 ? a[5] : null); return "";
                case "move": Find(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4])); return "";
                // The value is rebuilt from the remaining words with single spaces, so "set Boar
                // m_name big  boar" sets "big boar".
                case "set": return Set(a[1], a[2], string.Join(" ", a.Skip(3)));
                case "call": return Call(a[1], a[2], a.Skip(3).ToArray());
                case "hit":
                    {
                        HitData hit = new HitData();
                        hit.m_damage.m_damage = F(a[2]);
                        if (a.Length > 3) hit.m_attacker = Find(a[3]).GetComponent<Character>();
                        Find(a[1]).GetComponent<Character>().Damage(hit);
                        Wait(Step);
                        return "";
                    }
            }
            throw new ArgumentException("unknown command " + a[0]);
        }

        public static void Wait(float seconds)
        {
            // Seconds become a whole number of frames, never fewer than one: 0.1 gives 3 frames,
            // while 0 and 0.01 both give 1.
            for (int i = Math.Max(1, (int)Math.Round(seconds / Step)); i > 0; i--) Engine.Frame(Step);
        }

        /// <summary>
        /// Invariant culture, so "1.5" parses the same whatever the machine's locale.
        /// </summary>
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
        static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }

        /// <summary>The active object of that name.</summary>
        public static GameObject Find(string name)
        {
            // The first exact, case-sensitive name match wins. The ArgumentException thrown on no
            // match is what Targets catches to try other kinds of target.
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (t.name == name) return t.gameObject;
            throw new ArgumentException("no object " + name);
        }

        static string Screen()
        {
            var sb = new StringBuilder();
            foreach (GUI.Drawn d in GUI.LastPass)
            {
                if (d.kind == "Texture" && d.color.a <= 0f) continue;
                // One line per drawn element, such as "Button [10,20 100x30] OK = 1 a=1": the
                // rectangle rounded to whole numbers, alpha to at most two decimals, and a value
                // only for kinds other than Label and Texture.
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0} [{1:0},{2:0} {3:0}x{4:0}] {5}{6} a={7:0.##}\n", d.kind, d.rect.x, d.rect.y,
                    d.rect.width, d.rect.height, d.text, d.kind == "Label" || d.kind == "Texture" ? "" : " = " + d.value.ToString(CultureInfo.InvariantCulture), d.color.a);
            }
            return sb.ToString();
        }

        static string Objects(string filter)
        {
            var sb = new StringBuilder();
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (filter.Length > 0 && t.name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) < 0) continue;
                MeshFilter mf = t.GetComponent<MeshFilter>();
                Renderer r = t.GetComponent<Renderer>();
                sb.Append(t.name).Append(" pos ").Append(t.position).Append(" rot ").Append(t.rotation * Vector3.forward)
                    .Append(" scale ").Append(t.lossyScale);
                if (mf != null && mf.sharedMesh != null) sb.Append(" mesh ").Append(mf.sharedMesh.name);
                if (r != null && r.sharedMaterials.Length > 0 && r.sharedMaterials[0] != null) sb.Append(" colour ").Append(r.sharedMaterials[0].color);
                sb.Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>The object of that name and its components, an item the player carries by that prefab name, or the type of that name for statics.</summary>
        static IEnumerable<object> Targets(string name)
        {
            GameObject go = null;
            try { go = Find(name); } catch (ArgumentException) { }
            ItemDrop.ItemData item = go == null ? Carried(name) : null;
            if (go != null)
            {
                // The GameObject comes before its components, so Set and Call try its own members
                // first, then each component in the order GetComponents returns them.
                yield return go;
                foreach (Component c in go.GetComponents<Component>()) yield return c;
            }
            else if (item != null) yield return item;
            else
            {
                // The name must be a full type name in the game's assembly, or a UnityEngine type
                // name without its namespace. As Targets is an iterator, this throw happens while
                // Set or Call enumerates.
                System.Type t = typeof(Player).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name);
                if (t == null) throw new ArgumentException("no object or type " + name);
                yield return t;
            }
        }

        static ItemDrop.ItemData Carried(string prefab)
        {
            return World.player.GetInventory().GetAllItems().Find(i => i.m_dropPrefab != null && i.m_dropPrefab.name == prefab);
        }

        /// <summary>
        /// A Type target stands for static members: they are looked up on the type and used with a
        /// null instance.
        /// </summary>
        static System.Type TypeOf(object target) { return target as System.Type ?? target.GetType(); }
        static object On(object target) { return target is System.Type ? null : target; }

        static string Set(string name, string member, string value)
        {
            // The first target with a matching member takes the value. A field beats a property of
            // the same name, and a read-only property sends the search on to the next target.
            foreach (object target in Targets(name))
            {
                FieldInfo f = TypeOf(target).GetField(member, Any);
                if (f != null) { f.SetValue(On(target), Convert(value, f.FieldType)); return ""; }
                PropertyInfo p = TypeOf(target).GetProperty(member, Any);
                if (p != null && p.CanWrite) { p.SetValue(On(target), Convert(value, p.PropertyType)); return ""; }
            }
            throw new ArgumentException("no member " + member + " on " + name);
        }

        /// <summary>METHOD may be a chain such as GetSEMan.AddStatusEffect: each step is called on the last result.</summary>
        static string Call(string name, string method, string[] args)
        {
            // Every step of the chain but the last is called with no arguments; only the final
            // method gets args.
            string[] chain = method.Split('.');
            foreach (object target in Targets(name))
            {
                object on = target;
                int i = 0;
                for (; i < chain.Length; i++)
                {
                    object[] use = i == chain.Length - 1 ? args : new string[0];
                    MethodInfo m = Match(TypeOf(on), chain[i], use, out object[] values);
                    // A step with no match abandons this target, and the next target starts the
                    // chain again from the beginning; methods already invoked keep their effects.
                    if (m == null) break;
                    on = m.Invoke(On(on), values);
                    // Void methods and null results print nothing. Exceptions from the invoked
                    // method arrive wrapped, which is why Program prints the inner message.
                    if (i == chain.Length - 1) { Wait(Step); return on != null ? on + "\n" : ""; }
                }
            }
            throw new ArgumentException("no method " + method + " on " + name);
        }

        static MethodInfo Match(System.Type type, string name, object[] args, out object[] values)
        {
            values = null;
            // Text parameters take anything, so overloads with fewer of them are tried first.
            foreach (MethodInfo m in type.GetMethods(Any).OrderBy(m => m.GetParameters().Count(p => p.ParameterType == typeof(string))))
            {
                ParameterInfo[] ps = m.GetParameters();
                // Name and argument count must both match. Example: with Foo(int) and Foo(string)
                // and the argument "5", Foo(int) has fewer text parameters, is tried first and
                // wins.
                if (m.Name != name || ps.Length != args.Length) continue;
                // Any conversion failure rejects this overload and moves on to the next;
                // conversions already made, such as an item added to the inventory, stay.
                try { values = ps.Select((p, i) => Convert((string)args[i], p.ParameterType)).ToArray(); return m; }
                catch (Exception) { }
            }
            return null;
        }

        /// <summary>Text to a value: numbers, flags, enums, "x,y,z" vectors, object names, or an item prefab name for item data.</summary>
        static object Convert(string s, System.Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s, true);
            // "1,2,3" gives (1, 2, 3); fewer than three parts throws.
            if (t == typeof(Vector3)) { string[] v = s.Split(','); return new Vector3(F(v[0]), F(v[1]), F(v[2])); }
            if (t == typeof(ItemDrop.ItemData))
            {
                // An item the player carries by that prefab name, else a new one added to the inventory.
                ItemDrop.ItemData have = Carried(s);
                if (have != null) return have;
                ItemDrop.ItemData data = ObjectDB.instance.GetItemPrefab(s).GetComponent<ItemDrop>().m_itemData.Clone();
                // Linking the drop prefab lets Carried find this item by the same name, so later
                // calls reuse it instead of adding another.
                data.m_dropPrefab = ObjectDB.instance.GetItemPrefab(s);
                World.player.GetInventory().AddItem(data);
                return data;
            }
            // Components are fetched by the parameter type's simple name on the named object; if
            // there is none, this throws.
            if (typeof(Component).IsAssignableFrom(t)) return Find(s).GetComponent(t.Name) ?? throw new ArgumentException("no " + t.Name + " on " + s);
            if (t == typeof(GameObject)) return Find(s);
            // Everything else, such as ints, floats and bools, goes through ChangeType with the
            // invariant culture.
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }
    }
}
