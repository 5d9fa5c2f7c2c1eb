// Stand-in for the game's input side: the chat window, the player's keyboard controller, the
// camera's mouse capture, and the open/closed state of the inventory, menu and map windows.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class InventoryGui
{
    public static bool m_visible;

    public static bool IsVisible() { return m_visible; }
}

public class Menu
{
    public static bool m_visible;

    public static bool IsVisible() { return m_visible; }
}

public class Minimap
{
    public static bool m_visible;

    public static bool IsOpen() { return m_visible; }
}

public class Talker
{
    public enum Type { Whisper, Normal, Shout, Ping }
}

public class Chat : MonoBehaviour
{
    public static Chat instance;

    public List<string> m_messages = new List<string>();
    public bool m_focused;                  // true while the chat input field has the keyboard

    private void Awake() { instance = this; }
    private void OnDestroy() { if (instance == this) instance = null; }

    public bool HasFocus() { return m_focused; }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SendText(Talker.Type type, string text)
    {
        string name = Player.m_localPlayer != null ? Player.m_localPlayer.GetPlayerName() : "";
        m_messages.Add(name + ": " + text);
    }
}

// Moves the player along the world axes with held W/A/S/D at m_speed metres per second.
public class PlayerController : MonoBehaviour
{
    public float m_speed = 5f;

    private void Update()
    {
        if (!TakeInput()) return;
        Vector3 dir = Vector3.zero;
        if (Input.GetKey(KeyCode.W)) dir.z += 1f;
        if (Input.GetKey(KeyCode.S)) dir.z -= 1f;
        if (Input.GetKey(KeyCode.D)) dir.x += 1f;
        if (Input.GetKey(KeyCode.A)) dir.x -= 1f;
        if (dir.x == 0f && dir.z == 0f) return;
        transform.position = transform.position + dir.normalized * (m_speed * Time.deltaTime);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool TakeInput()
    {
        return !InventoryGui.IsVisible() && !Menu.IsVisible() && !(Chat.instance != null && Chat.instance.HasFocus());
    }
}

// Locks and hides the cursor each frame unless the inventory, menu or map is open.
public class GameCamera : MonoBehaviour
{
    private void LateUpdate() { UpdateMouseCapture(); }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateMouseCapture()
    {
        bool free = InventoryGui.IsVisible() || Menu.IsVisible() || Minimap.IsOpen();
        Cursor.lockState = free ? CursorLockMode.None : CursorLockMode.Locked;
        Cursor.visible = free;
    }
}
