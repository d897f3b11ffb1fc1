/*
 * Gives the config file's section names, keys and descriptions in Chinese or English. Callers pass
 * the Chinese text, which is also the lookup key, and get it back unchanged on a Chinese UI or
 * when no English entry exists. DetectLanguage sets the shared flag from the current UI culture
 * and has to run before the lookups. Until then the flag is false, and every known entry comes out
 * in English.
 */
using System.Collections.Generic;
using System.Globalization;

namespace RollOfTheScoutClient
{
    /// <summary>
    /// 配置文件的中英文本：中文界面用中文原文，其它语言用英文。
    /// The Chinese section, key and description are the lookup keys; text without an English entry
    /// stays Chinese.
    /// </summary>
    public static class ConfigLocalization
    {
        private static bool _chinese;

        private static readonly Dictionary<string, string> Sections = new Dictionary<string, string>
        {
            ["通用"] = "General",
        };

        /// <summary>
        /// Keyed by the Chinese (section, key) pair, so the same Chinese key under another section
        /// finds no English text. The English key and description always replace the Chinese ones
        /// together.
        /// </summary>
        private static readonly Dictionary<(string, string), (string Key, string Description)> Entries =
            new Dictionary<(string, string), (string Key, string Description)>
        {
            [("通用", "职业显示-按键")] = ("ClassListKey",
                "Which key shows the current class assignment (broadcast by the host) on this client's own screen.\n"
              + "Use a Unity KeyCode name, e.g. Tab, F1, LeftAlt, BackQuote, Mouse2."),
            [("通用", "职业显示-模式")] = ("ClassListMode",
                "How the class panel is shown (1 / 2 / 3):\n"
              + "1 = shown while the key is held, hidden as soon as it is released;\n"
              + "2 = one press shows it for 5 seconds, then it hides;\n"
              + "3 = each press switches between shown and hidden.\n"
              + "Default 1. The old word values still work."),
            [("通用", "头顶职业前缀")] = ("NamePrefix",
                "Whether the player names above heads are rewritten as \"[Class] Nickname\", e.g. \"Zhang San\" → \"[Explorer] Zhang San\".\n"
              + "\"[Class]\" is tinted with the skin colour the player joined with; the nickname keeps its original colour.\n"
              + "Class data is broadcast by the host; this switch only changes the names seen on this screen.\n"
              + "⚠ **Off by default**: it runs every frame for every player; with another overhead-name mod installed\n"
              + "(e.g. AlwaysDisplayPlayerName), both rewrite the text every frame, and the frame rate drops noticeably.\n"
              + "Default false (off)."),
        };

        /// <summary>Reads the UI language: Chinese for "zh…", English for anything else.</summary>
        public static void DetectLanguage() =>
            _chinese = CultureInfo.CurrentUICulture.Name.StartsWith("zh", System.StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// For example, on a de-DE UI Section("通用") gives "General". On zh-CN, or for a section
        /// missing from the table, the argument comes back as passed.
        /// </summary>
        public static string Section(string zhSection) =>
            !_chinese && Sections.TryGetValue(zhSection, out string? en) ? en : zhSection;

        public static string Key(string zhSection, string zhKey) =>
            !_chinese && Entries.TryGetValue((zhSection, zhKey), out var en) ? en.Key : zhKey;

        /// <summary>
        /// The Chinese description passed in is returned only on a Chinese UI or when the pair has
        /// no entry; otherwise the English text replaces it whole.
        /// </summary>
        public static string Desc(string zhSection, string zhKey, string zhDescription) =>
            !_chinese && Entries.TryGetValue((zhSection, zhKey), out var en) ? en.Description : zhDescription;
    }
}
