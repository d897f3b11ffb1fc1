/*
 * Checks the client config as it is written to and read back from a .cfg file. The file's language
 * follows the UI culture, edited values survive a restart, and ClassListKey and ClassListMode are
 * read with their fallbacks.
 */
using System;
using System.Globalization;
using System.IO;
using BepInEx.Configuration;
using RollOfTheScoutClient;
using UnityEngine;
using Xunit;

namespace RollOfTheScout.Tests
{
    public class ConfigTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, so the first Start always finds no file and
        /// writes the defaults.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), "RollOfTheScout.Tests", Guid.NewGuid().ToString("N"), "client.cfg");
        private readonly CultureInfo _ui = CultureInfo.CurrentUICulture;

        /// <summary>
        /// Start changes the process-wide UI culture, so it is put back after every test.
        /// </summary>
        public void Dispose() => CultureInfo.CurrentUICulture = _ui;

        private string Start(string uiLanguage)
        {
            CultureInfo.CurrentUICulture = new CultureInfo(uiLanguage);
            // Start reads the file right after Initialize, so it relies on Initialize writing the
            // file out.
            ClientConfig.Initialize(new ConfigFile(_path));
            return File.ReadAllText(_path);
        }

        [Theory]
        [InlineData("zh-CN", "通用", "职业显示-按键", "职业显示-模式", "头顶职业前缀", "## 按哪个键在【客机自己的屏幕】上显示")]
        [InlineData("de-DE", "General", "ClassListKey", "ClassListMode", "NamePrefix", "## 1 = shown while the key is held")]
        public void TheConfigFileIsInChineseForAChineseUiAndInEnglishOtherwise(string ui, string section, string key, string mode, string prefix, string description)
        {
            string file = Start(ui);
            Assert.StartsWith("[" + section + "]", file);
            Assert.Contains("\n" + key + " = Tab\n", file);
            Assert.Contains("\n" + mode + " = 1\n", file);
            Assert.Contains("\n" + prefix + " = false\n", file);
            Assert.Contains(description, file);
        }

        [Fact]
        public void AValueEditedInTheFileIsReadBackOnTheNextStart()
        {
            string file = Start("en-US");
            // Rewrites two values in the saved text. The second Start builds a new ConfigFile on
            // the same path, which takes them over the defaults.
            File.WriteAllText(_path, file.Replace("ClassListKey = Tab", "ClassListKey = F1").Replace("NamePrefix = false", "NamePrefix = true"));
            Start("en-US");
            Assert.Equal("F1", ClientConfig.ClassListKey.Value);
            Assert.True(ClientConfig.NamePrefix.Value);
            Assert.Equal(KeyCode.F1, ClientConfig.ParseKey());
        }

        [Theory]
        [InlineData(" leftalt ", KeyCode.LeftAlt)]
        [InlineData("Mouse2", KeyCode.Mouse2)]
        [InlineData("", KeyCode.Tab)]
        [InlineData("NoSuchKey", KeyCode.Tab)]
        public void TheKeyNameIsTrimmedAndCaseBlindWithTabForEmptyOrUnknown(string name, KeyCode key)
        {
            Start("en-US");
            // A non-Tab result first shows that ParseKey follows the value. That makes the Tab
            // given below for empty or unknown names a real fallback, not an unchanged result.
            ClientConfig.ClassListKey.Value = "BackQuote";
            Assert.Equal(KeyCode.BackQuote, ClientConfig.ParseKey());
            ClientConfig.ClassListKey.Value = name;
            Assert.Equal(key, ClientConfig.ParseKey());
        }

        /// <summary>
        /// Digits and the words of either language select a mode, ignoring case and surrounding
        /// spaces. "hold or toggle" gives 1, so hold is matched before toggle. Anything else, empty
        /// included, gives 2.
        /// </summary>
        [Theory]
        [InlineData("1", 1)]
        [InlineData(" 3 ", 3)]
        [InlineData("按住显示", 1)]
        [InlineData("HOLD", 1)]
        [InlineData("切换", 3)]
        [InlineData("Toggle", 3)]
        [InlineData("hold or toggle", 1)]
        [InlineData("2", 2)]
        [InlineData("", 2)]
        [InlineData("anything", 2)]
        public void TheModeIsHoldFiveSecondsOrToggleFromDigitsOrWords(string value, int mode)
        {
            Start("en-US");
            ClientConfig.ClassListMode.Value = value;
            Assert.Equal(mode, ClientConfig.ClassListModeKind());
        }
    }
}
