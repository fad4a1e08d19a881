// Stand-in for the game engine's UnityEngine, which can't run here: only the members the mod uses,
// reading a device whose state the host or a test sets.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // The engine's values; a mouse button n reads as Mouse0 + n.
    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        A = 97,
        Mouse0 = 323
    }

    public struct Vector2
    {
        public float x, y;

        public static Vector2 zero => new Vector2();
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class MonoBehaviour
    {
    }

    // The patched members are not inlined, as the engine's are native calls.
    public static class Input
    {
        // Keys and mouse buttons down this frame and the one before.
        public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> HeldBefore = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static Vector3 Pointer;
        public static Vector2 Scroll;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetKey(KeyCode key) => Held.Contains(key);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetKeyDown(KeyCode key) => Held.Contains(key) && !HeldBefore.Contains(key);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetKeyUp(KeyCode key) => !Held.Contains(key) && HeldBefore.Contains(key);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetMouseButton(int button) => Held.Contains(KeyCode.Mouse0 + button);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetMouseButtonDown(int button) =>
            Held.Contains(KeyCode.Mouse0 + button) && !HeldBefore.Contains(KeyCode.Mouse0 + button);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetMouseButtonUp(int button) =>
            !Held.Contains(KeyCode.Mouse0 + button) && HeldBefore.Contains(KeyCode.Mouse0 + button);

        public static Vector2 mouseScrollDelta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Scroll;
        }

        public static Vector3 mousePosition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Pointer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out var value) ? value : 0f;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float GetAxisRaw(string axisName) => Axes.TryGetValue(axisName, out var value) ? value : 0f;

        public static bool anyKeyDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Held.Except(HeldBefore).Any();
        }
    }
}
