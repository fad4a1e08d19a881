/*
 * Hides what the player presses from the game by intercepting Unity's static Input queries with
 * Harmony prefixes whenever Active and Enabled are both true. Each prefix checks Blocked on every
 * call. When Blocked is false, the prefix returns true and the real Input method runs unchanged.
 * Keyboard queries also go through BlockKey, where AllowKey can exempt chosen keys, while mouse,
 * axis, scroll and anyKeyDown queries ignore AllowKey. Because the flags are plain static fields
 * read per call, changing them affects the very next query.
 */
using System;
using HarmonyLib;
using UnityEngine;

namespace DSPRemoteSaves
{
    // While Active and Enabled, make the game's native input appear empty.
    internal static class GameInputGuard
    {
        /// <summary>
        /// Both this and Enabled must be true for any prefix to block, and either one being false
        /// lets every query through.
        /// </summary>
        internal static bool Active;
        /// <summary>
        /// Defaults to true, so setting Active alone is enough to start blocking.
        /// </summary>
        internal static bool Enabled = true;
        // Returns true for a key that must not be blocked. Left unset,
        // everything blocks.
        internal static Func<KeyCode, bool> AllowKey;

        private static bool Blocked => Active && Enabled;

        private static bool BlockKey(KeyCode key)
        {
            if (!Blocked) return false;
            // Read once into a local so the null check and the call use the same delegate even if
            // AllowKey is reassigned in between.
            var allow = AllowKey;
            // Example: with Blocked true and AllowKey returning true only for Escape,
            // GetKey(Escape) runs the real method while GetKey(W) reports false.
            return allow == null || !allow(key);
        }

        // Prefix patches only: returning true runs the real method,
        // returning false skips it and uses the supplied result.
        [HarmonyPatch(typeof(Input), "GetKey", typeof(KeyCode))]
        [HarmonyPrefix]
        private static bool GetKeyPrefix(KeyCode __0, ref bool __result)
        {
            // __0 binds Harmony to the first argument by position, here the KeyCode being queried.
            if (!BlockKey(__0)) return true;
            __result = false;
            return false;
        }

        [HarmonyPatch(typeof(Input), "GetKeyDown", typeof(KeyCode))]
        [HarmonyPrefix]
        private static bool GetKeyDownPrefix(KeyCode __0, ref bool __result)
        {
            if (!BlockKey(__0)) return true;
            __result = false;
            return false;
        }

        [HarmonyPatch(typeof(Input), "GetKeyUp", typeof(KeyCode))]
        [HarmonyPrefix]
        private static bool GetKeyUpPrefix(KeyCode __0, ref bool __result)
        {
            if (!BlockKey(__0)) return true;
            __result = false;
            return false;
        }

        [HarmonyPatch(typeof(Input), "GetMouseButton", typeof(int))]
        [HarmonyPrefix]
        private static bool GetMouseButtonPrefix(ref bool __result)
        {
            // The button index is not inspected, so every mouse button is blocked alike.
            if (!Blocked) return true;
            __result = false;
            return false;
        }

        [HarmonyPatch(typeof(Input), "GetMouseButtonDown", typeof(int))]
        [HarmonyPrefix]
        private static bool GetMouseButtonDownPrefix(ref bool __result)
        {
            if (!Blocked) return true;
            __result = false;
            return false;
        }

        [HarmonyPatch(typeof(Input), "GetMouseButtonUp", typeof(int))]
        [HarmonyPrefix]
        private static bool GetMouseButtonUpPrefix(ref bool __result)
        {
            if (!Blocked) return true;
            __result = false;
            return false;
        }

        [HarmonyPatch(typeof(Input), "get_mouseScrollDelta")]
        [HarmonyPrefix]
        private static bool MouseScrollDeltaPrefix(ref Vector2 __result)
        {
            if (!Blocked) return true;
            __result = Vector2.zero;
            return false;
        }

        // Parked off-screen so game UI can't register hover/click.
        [HarmonyPatch(typeof(Input), "get_mousePosition")]
        [HarmonyPrefix]
        private static bool MousePositionPrefix(ref Vector3 __result)
        {
            if (!Blocked) return true;
            __result = new Vector3(-10000f, -10000f, 0f);
            return false;
        }

        [HarmonyPatch(typeof(Input), "GetAxis", typeof(string))]
        [HarmonyPrefix]
        private static bool GetAxisPrefix(ref float __result)
        {
            // The axis name is not inspected, so every named axis reads zero while blocked.
            if (!Blocked) return true;
            __result = 0f;
            return false;
        }

        [HarmonyPatch(typeof(Input), "GetAxisRaw", typeof(string))]
        [HarmonyPrefix]
        private static bool GetAxisRawPrefix(ref float __result)
        {
            if (!Blocked) return true;
            __result = 0f;
            return false;
        }

        [HarmonyPatch(typeof(Input), "get_anyKeyDown")]
        [HarmonyPrefix]
        private static bool AnyKeyDownPrefix(ref bool __result)
        {
            if (!Blocked) return true;
            __result = false;
            return false;
        }
    }
}
