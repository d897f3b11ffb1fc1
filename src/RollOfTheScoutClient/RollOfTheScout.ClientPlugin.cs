/*
 * Boots the client side of the mod once BepInEx creates the plug-in. Awake binds the config file.
 * It then adds a MilesSoulLocal component to the plug-in's own GameObject, passing the logger's
 * info and warning methods as its output. Last, it hooks five game methods with one Harmony
 * instance, so gem toggles, healing and super-jump actions, finished clones and fed items run the
 * MilesLocal patch methods around the game's code.
 */
using System;
using System.Reflection;
using BepInEx;
using HarmonyLib;
using RollOfTheScout.Shared;

namespace RollOfTheScoutClient
{
    /// <summary>
    /// 客户端插件：BepInEx 创建它，Awake 绑定配置、启动 MilesSoulLocal 并打上它的全部补丁。
    /// </summary>
    [BepInPlugin(Guid, "RollOfTheScoutClient", "1.0.0")]
    public sealed class ClientPlugin : BaseUnityPlugin
    {
        public const string Guid = MilesSoulLocal.ModId + ".client";

        private void Awake()
        {
            ClientConfig.Initialize(Config);
            gameObject.AddComponent<MilesSoulLocal>().Configure(Logger.LogInfo, Logger.LogWarning);

            var harmony = new Harmony(Guid);
            Type gemUse = typeof(MilesLocalGemUsePatch);
            Patch(harmony, AccessTools.Method(typeof(AmuletBase), nameof(AmuletBase.Toggle)), gemUse,
                nameof(MilesLocalGemUsePatch.ToggleGemPrefix), nameof(MilesLocalGemUsePatch.ToggleGemPostfix));
            Patch(harmony, AccessTools.Method(typeof(Action_HealingGem), nameof(Action_HealingGem.RunAction)), gemUse,
                nameof(MilesLocalGemUsePatch.HealingGemPrefix), nameof(MilesLocalGemUsePatch.HealingGemPostfix));
            Patch(harmony, AccessTools.Method(typeof(Action_SuperJumpAmulet), nameof(Action_SuperJumpAmulet.RunAction)), gemUse,
                nameof(MilesLocalGemUsePatch.SuperJumpPrefix), nameof(MilesLocalGemUsePatch.SuperJumpPostfix));
            // FinishClone is looked up by its single bool parameter. The clone patch has only a
            // postfix, so null goes in as the prefix name.
            Patch(harmony, AccessTools.Method(typeof(Action_CloneSelectedItem), nameof(Action_CloneSelectedItem.FinishClone), new[] { typeof(bool) }),
                typeof(MilesLocalClonePatch), null, nameof(MilesLocalClonePatch.Postfix));
            Patch(harmony, AccessTools.Method(typeof(Item), nameof(Item.FeedItem)), typeof(MilesLocalFeedPatch),
                nameof(MilesLocalFeedPatch.Prefix), nameof(MilesLocalFeedPatch.Postfix));
        }

        /// <summary>
        /// A null prefix name gives Harmony no prefix at all, since a HarmonyMethod needs a named
        /// method; a postfix is always given.
        /// </summary>
        private static void Patch(Harmony harmony, MethodInfo original, Type patches, string? prefix, string postfix) =>
            harmony.Patch(original, prefix == null ? null : new HarmonyMethod(patches, prefix), new HarmonyMethod(patches, postfix));
    }
}
