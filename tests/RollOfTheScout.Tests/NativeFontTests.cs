/*
 * Checks how NativeFont.Resolve picks a font and caches it, using TMP font assets made on the
 * spot. Resolve keeps what it found in a static field. So each test starts with no fonts, labels,
 * swapper or default font, and with that field cleared by reflection.
 */
using System.Reflection;
using PeakNativeUi;
using TMPro;
using UnityEngine;
using Xunit;

namespace RollOfTheScout.Tests
{
    public class NativeFontTests
    {
        public NativeFontTests() => Reset();

        private static void ForgetCachedFont() =>
            typeof(NativeFont).GetField("_resolved", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

        private static void Reset()
        {
            ForgetCachedFont();
            foreach (TMP_FontAsset font in Resources.FindObjectsOfTypeAll<TMP_FontAsset>()) Object.Destroy(font);
            foreach (PlayerName label in Resources.FindObjectsOfTypeAll<PlayerName>()) Object.Destroy(label.gameObject);
            FontFallbackSwapper.instance = null;
            TMP_Settings.defaultFontAsset = null;
        }

        /// <summary>A font that can show Chinese and 'A'; one not loaded is out of the asset scan.</summary>
        private static TMP_FontAsset Font(string name, string characters = "A职", bool loaded = true)
        {
            var font = new TMP_FontAsset(name, characters);
            // Destroying the font takes it out of the asset scan, while the returned object can
            // still be set as a label or base font.
            if (!loaded) Object.Destroy(font);
            return font;
        }

        [Fact]
        public void AThinFontComesFirstThenAnyWithChineseAndAThenTheDefaultOnChineseAlone()
        {
            Font("Latin Sans", "A");
            Font("Plain");
            Font("NotoSansSC");
            // NotoSansSC wins over Plain even though Plain was made first. Latin Sans lacks the
            // Chinese character and is passed over.
            Assert.Equal("NotoSansSC", NativeFont.Resolve().name);

            Reset();
            Font("Plain");
            Font("Daruma Sans");
            // Without such a font, the first scanned font with both characters wins.
            Assert.Equal("Plain", NativeFont.Resolve().name);

            Reset();
            Font("Hei CJK", "职");
            TMP_Settings.defaultFontAsset = Font("Default", "职");
            // No font has both characters, so the default TMP font is used, since it has the
            // Chinese one.
            Assert.Equal("Default", NativeFont.Resolve().name);
        }

        [Fact]
        public void PlayerNameLabelsThenTheBaseFontServeWhenNoLoadedAssetDoes()
        {
            new GameObject("Swapper").AddComponent<FontFallbackSwapper>().mainBaseFont = Font("Base", loaded: false);
            Assert.Equal("Base", NativeFont.Resolve().name);

            ForgetCachedFont();
            var label = new GameObject("PlayerName").AddComponent<PlayerName>();
            label.text = label.gameObject.AddComponent<TMP_Text>();
            label.text.font = Font("Label", loaded: false);
            // With the cache cleared, a PlayerName label's font is taken over the swapper's base
            // font.
            Assert.Equal("Label", NativeFont.Resolve().name);
        }

        [Fact]
        public void AFoundFontIsCachedAndNoResultIsNot()
        {
            Font("Latin", "A");
            // A null result is not cached, so the next call scans again and finds Plain. After
            // that Plain stays, even once NotoSansSC exists.
            Assert.Null(NativeFont.Resolve());
            Font("Plain");
            Assert.Equal("Plain", NativeFont.Resolve().name);
            Font("NotoSansSC");
            Assert.Equal("Plain", NativeFont.Resolve().name);
        }
    }
}
