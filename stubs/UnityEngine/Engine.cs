// Stand-in for Unity's engine: the frame driver the host calls (Engine.Frame/Reset), and Time,
// Input, KeyCode, Screen, Cursor and Random.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Reset hooks of other engine assemblies (the audio module clears its play log here).
        public static event Action OnReset;

        /// <summary>
        /// One frame: time advances, Start runs once per behaviour, then Update, LateUpdate and one
        /// OnGUI pass on every enabled behaviour of an active object.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.BeginFrame();
            foreach (MonoBehaviour mb in Running())
                if (!mb.started && Live(mb)) { mb.started = true; Send(mb, "Start"); }
            foreach (MonoBehaviour mb in Running()) if (Runs(mb)) Send(mb, "Update");
            foreach (MonoBehaviour mb in Running()) if (Runs(mb)) Send(mb, "LateUpdate");
            GUI.BeginPass();
            foreach (MonoBehaviour mb in Running()) if (Runs(mb)) Send(mb, "OnGUI");
            GUI.EndPass();
            Input.EndFrame();
        }

        /// <summary>Destroys every object and puts all static state back to its start.</summary>
        public static void Reset()
        {
            Object.DestroyAll();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Input.Clear();
            GUI.Clear();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            Random.InitState(0);
            Screen.width = 1920;
            Screen.height = 1080;
            Shader.ResetAvailable();
            RenderTexture.active = null;
            OnReset?.Invoke();
        }

        private static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (Object o in Object.live.Values) if (o is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        private static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
        private static bool Runs(MonoBehaviour mb) => mb.started && Live(mb);

        // Calls a message method (any visibility, found up the type chain); like Unity, an
        // exception is logged and the frame goes on.
        internal static void Send(MonoBehaviour mb, string message)
        {
            Type type = mb.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = m;
            }
            if (m == null) return;
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine("[Error  : Unity] " + type.Name + "." + message + ": " + e.InnerException); }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Clear, Return, Pause, Escape, Space, Delete,
        Quote, Comma, Minus, Period, Slash, Semicolon, Equals, LeftBracket, Backslash, RightBracket, BackQuote,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter,
        UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Numlock, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        // Host side: a press is "down" for the next frame only; a held key also goes down once.
        public static void PressKey(KeyCode k) => queued.Add(k);
        public static void HoldKey(KeyCode k) { if (held.Add(k)) queued.Add(k); }
        public static void ReleaseKey(KeyCode k) => held.Remove(k);

        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKey(KeyCode k) => held.Contains(k) || down.Contains(k);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

        internal static void BeginFrame() { down.UnionWith(queued); queued.Clear(); }
        internal static void EndFrame() => down.Clear();
        internal static void Clear() { held.Clear(); queued.Clear(); down.Clear(); }
    }

    /// <summary>A seeded xorshift128 generator whose state can be saved and restored.</summary>
    public static class Random
    {
        [Serializable]
        public struct State
        {
            public uint s0, s1, s2, s3;
        }

        private static State st;

        static Random() { InitState(0); }

        public static State state { get => st; set => st = value; }

        public static void InitState(int seed)
        {
            uint s = (uint)seed;
            st.s0 = s;
            st.s1 = st.s0 * 1812433253u + 1u;
            st.s2 = st.s1 * 1812433253u + 1u;
            st.s3 = st.s2 * 1812433253u + 1u;
        }

        private static uint Next()
        {
            uint t = st.s0 ^ (st.s0 << 11);
            st.s0 = st.s1; st.s1 = st.s2; st.s2 = st.s3;
            st.s3 = st.s3 ^ (st.s3 >> 19) ^ t ^ (t >> 8);
            return st.s3;
        }

        // 0 to 1, both ends included.
        public static float value => (Next() & 0x7FFFFFu) / (float)0x7FFFFF;
        public static float Range(float min, float max) => min + (max - min) * value;
        // min included, max excluded.
        public static int Range(int min, int max) => max > min ? min + (int)(Next() % (uint)(max - min)) : min;
    }
}
