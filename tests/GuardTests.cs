/*
 * Checks that the plugin's Harmony patches on Input hide keys, mouse buttons, pointer, scroll and
 * axes while GameInputGuard is both Active and Enabled, pass only keys that AllowKey accepts, and
 * give back the real readings once either flag is cleared. Each test starts from the state the
 * constructor builds.
 */
using System;
using System.Linq;
using DSPRemoteSaves;
using HarmonyLib;
using UnityEngine;
using Xunit;

// One class: the guard and the device are static, so its tests must not run side by side.
public class GuardTests
{
    /// <summary>
    /// Runs once for the type, so the patches are installed a single time, which the patch count
    /// below relies on.
    /// </summary>
    static GuardTests() => new Plugin().Awake();

    /// <summary>
    /// xUnit builds a new instance for each test, so this resets the shared static guard and Input
    /// state every time.
    /// </summary>
    public GuardTests()
    {
        GameInputGuard.Active = true;
        GameInputGuard.Enabled = true;
        GameInputGuard.AllowKey = null;
        Input.Held.Clear();
        Input.Held.UnionWith(new[] { KeyCode.A, KeyCode.Escape, KeyCode.Mouse0 });
        Input.HeldBefore.Clear();
        // Space and button 1 were held before but are not held now, so unguarded, their Up reads
        // are true.
        Input.HeldBefore.UnionWith(new[] { KeyCode.Space, KeyCode.Mouse0 + 1 });
        Input.Pointer = new Vector3(5f, 6f, 0f);
        Input.Scroll.y = 1f;
        Input.Axes["Horizontal"] = 1f;
    }

    [Fact]
    public void AwakePatchesEveryInputMember()
    {
        // Eleven is one patch for each member the other tests read.
        Assert.Equal(11, Harmony.GetAllPatchedMethods().Count(m => m.DeclaringType == typeof(Input)));
    }

    [Fact]
    public void KeysBlockUnlessAllowed()
    {
        Assert.False(Input.GetKey(KeyCode.Escape));
        GameInputGuard.AllowKey = k => k == KeyCode.Escape;
        Assert.True(Input.GetKey(KeyCode.Escape));
        Assert.True(Input.GetKeyDown(KeyCode.Escape));
        Assert.False(Input.GetKey(KeyCode.A));
        Assert.False(Input.GetKeyDown(KeyCode.A));
        // Space was just released, which unguarded reads true, but AllowKey rejects it.
        Assert.False(Input.GetKeyUp(KeyCode.Space));
        Assert.False(Input.anyKeyDown);
    }

    [Fact]
    public void ThrowingAllowKeyReachesCaller()
    {
        GameInputGuard.AllowKey = k => throw new InvalidOperationException();
        Assert.Throws<InvalidOperationException>(() => Input.GetKey(KeyCode.A));
    }

    [Fact]
    public void MouseAndAxesReadEmpty()
    {
        GameInputGuard.AllowKey = k => true;
        Assert.False(Input.GetMouseButton(0));
        Assert.False(Input.GetMouseButtonDown(0));
        Assert.False(Input.GetMouseButtonUp(1));
        // The pointer reads as a far negative point, not as zero, even with every key allowed.
        Assert.Equal(new Vector3(-10000f, -10000f, 0f), Input.mousePosition);
        Assert.Equal(Vector2.zero, Input.mouseScrollDelta);
        Assert.Equal(0f, Input.GetAxis("Horizontal"));
        Assert.Equal(0f, Input.GetAxisRaw("Horizontal"));
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void ClearingEitherFlagReleases(bool active, bool enabled)
    {
        GameInputGuard.Active = active;
        GameInputGuard.Enabled = enabled;
        // A throwing AllowKey shows that it is never called while the guard is released.
        GameInputGuard.AllowKey = k => throw new InvalidOperationException();
        Assert.True(Input.GetKey(KeyCode.A));
        Assert.True(Input.GetKeyUp(KeyCode.Space));
        Assert.True(Input.anyKeyDown);
        Assert.True(Input.GetMouseButton(0));
        Assert.Equal(new Vector3(5f, 6f, 0f), Input.mousePosition);
        Assert.Equal(1f, Input.mouseScrollDelta.y);
        Assert.Equal(1f, Input.GetAxis("Horizontal"));
        Assert.Equal(1f, Input.GetAxisRaw("Horizontal"));
    }
}
