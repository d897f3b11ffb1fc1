/*
 * Holds the client-only display settings for the class panel and name prefix, bound through
 * BepInEx. Initialize must run first; before that the entries are null, and the readers fall back
 * to Tab and mode 2. ParseKey and ClassListModeKind cache their last raw string and only re-parse
 * when the stored value changes.
 */
using BepInEx.Configuration;
using System;
using UnityEngine;

namespace RollOfTheScoutClient
{
    /// <summary>
    /// 客户端「只显示、不制裁」配置：职业面板的按键 / 模式 / 名字前缀。
    /// 这些仅影响【客机自己的屏幕】。
    /// </summary>
    public static class ClientConfig
    {
        /// <summary>显示「当前职业分配情况」用的按键名（Unity KeyCode 名，默认 Tab）。</summary>
        public static ConfigEntry<string> ClassListKey { get; private set; } = null!;

        /// <summary>职业分配面板的显示方式："1" / "2" / "3"。</summary>
        public static ConfigEntry<string> ClassListMode { get; private set; } = null!;

        /// <summary>是否把头顶玩家名改写成「【职业】昵称」。默认关闭：该功能每帧执行，与其它头顶名称模组并存时会每帧互相改写文本、导致掉帧。</summary>
        public static ConfigEntry<bool> NamePrefix { get; private set; } = null!;

        /// <summary>
        /// The section and key strings given to BindL feed the BepInEx lookup, so editing them
        /// changes which stored entry a user's saved value is read from.
        /// </summary>
        public static void Initialize(ConfigFile config)
        {
            // 绑定任何条目之前先探测语言。
            ConfigLocalization.DetectLanguage();
            ClassListKey = BindL(config, "通用", "职业显示-按键", "Tab",
                "按哪个键在【客机自己的屏幕】上显示「当前职业分配情况」（由主机广播而来）。\n"
              + "填写 Unity 的 KeyCode 名，例如 Tab、F1、LeftAlt、BackQuote、Mouse2。");
            ClassListMode = BindL(config, "通用", "职业显示-模式", "1",
                "职业分配面板的显示方式（1 / 2 / 3）：\n"
              + "1 = 按住该键时显示，松开立即隐藏；\n"
              + "2 = 按一下显示 5 秒后自动隐藏；\n"
              + "3 = 每按一次在「显示 / 隐藏」之间切换。\n"
              + "默认 1。旧版文字值仍兼容。");
            NamePrefix = BindL(config, "通用", "头顶职业前缀", false,
                "是否把「头顶玩家名称」改写成「【职业】昵称」，例如「张三」→「【先驱】张三」。\n"
              + "「【职业】」用该玩家进入游戏时的皮肤色着色；「昵称」维持原版颜色不变。\n"
              + "职业数据由主机广播而来；本开关只影响【本机屏幕】上看到的名字。\n"
              + "⚠ **默认关闭**：该功能每帧、每个玩家都会执行；若同时装有其它的头顶名称模组\n"
              + "（例如 AlwaysDisplayPlayerName），双方会每帧互相改写文本，导致明显掉帧。\n"
              + "默认 false（关闭）。");
            // Writes the file so newly bound entries appear with their defaults and descriptions.
            config.Save();
        }

        /// <summary>
        /// Every entry goes through ConfigLocalization, which receives the Chinese section, key and
        /// description and returns the text actually bound.
        /// </summary>
        private static ConfigEntry<T> BindL<T>(ConfigFile config, string zhSection, string zhKey,
            T defaultValue, string zhDescription) =>
            config.Bind(
                ConfigLocalization.Section(zhSection),
                ConfigLocalization.Key(zhSection, zhKey),
                defaultValue,
                ConfigLocalization.Desc(zhSection, zhKey, zhDescription));

        /// <summary>
        /// The cache starts at Tab with a null raw string. A null ClassListKey therefore matches at
        /// once and returns Tab.
        /// </summary>
        private static KeyCode _cachedKey = KeyCode.Tab;
        private static string? _cachedKeyRaw;

        private static string? _cachedModeRaw;
        private static int _cachedModeKind; // 1=按住 2=5秒显示 3=切换

        /// <summary>把 ClassListKey 解析为 Unity KeyCode；无法识别时回退到 Tab。</summary>
        public static KeyCode ParseKey()
        {
            string? raw = ClassListKey?.Value;
            if (string.Equals(raw, _cachedKeyRaw)) return _cachedKey;
            _cachedKeyRaw = raw;
            // Parsing trims and ignores case, so " f1 " gives F1. Empty or unknown names give Tab.
            _cachedKey = !string.IsNullOrEmpty(raw) && Enum.TryParse<KeyCode>(raw.Trim(), true, out var key)
                ? key
                : KeyCode.Tab;
            return _cachedKey;
        }

        /// <summary>返回职业面板模式；无法识别（含空值）时返回模式 2（按一下显示 5 秒）。</summary>
        public static int ClassListModeKind()
        {
            // Null becomes an empty string, which differs from the initial null cache, so the
            // first call always parses.
            string raw = ClassListMode?.Value ?? string.Empty;
            if (string.Equals(raw, _cachedModeRaw)) return _cachedModeKind;

            _cachedModeRaw = raw;
            string s = raw.ToLowerInvariant();
            // Mode 1 is checked before mode 3, so text containing both "hold" and "toggle" gives
            // 1. Empty or unmatched text gives 2, not the default "1".
            _cachedModeKind = raw.Trim() == "1" || raw.Contains("按住") || s.Contains("hold")
                ? 1
                : raw.Trim() == "3" || raw.Contains("切换") || s.Contains("toggle")
                ? 3
                : 2; // 5 秒自动隐藏
            return _cachedModeKind;
        }
    }
}
