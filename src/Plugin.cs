using BepInEx;
using HarmonyLib;

namespace DSPRemoteSaves
{
    // The mod's start: the loader creates it and the engine calls Awake once.
    [BepInPlugin("DSPRemoteSaves", "DSPRemoteSaves", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        internal void Awake()
        {
            // PatchAll would skip GameInputGuard, whose patches sit on its methods alone.
            new Harmony("DSPRemoteSaves").CreateClassProcessor(typeof(GameInputGuard)).Patch();
        }
    }
}
