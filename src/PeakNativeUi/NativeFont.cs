/*
 * Picks a TextMeshPro font asset that can draw both a CJK test character and Latin 'A', and caches
 * it in a static field so later calls return at once. Candidates come from the fallback swapper's
 * main base font, then a scan of all loaded font assets, then, if that finds nothing with 'A', the
 * fonts on PlayerName text. A name-matched "thin" font wins first, then any CJK font with 'A',
 * then the Daruma base, then TMP's default font if it has CJK. If none fits, null is returned and
 * nothing is cached, so the next call searches again.
 */
using System;
using TMPro;
using UnityEngine;

namespace PeakNativeUi
{
    public static class NativeFont
    {
        /// <summary>
        /// Set only on success, so a failed search is retried on every call.
        /// </summary>
        private static TMP_FontAsset _resolved;

        public static TMP_FontAsset Resolve()
        {
            if (_resolved != null) return _resolved;

            TMP_FontAsset darumaBase = null;
            TMP_FontAsset anyWithA = null;
            TMP_FontAsset excellent = null;

            try
            {
                FontFallbackSwapper swapper = FontFallbackSwapper.instance;
                if (swapper != null && swapper.mainBaseFont != null) darumaBase = swapper.mainBaseFont;
            }
            catch { }

            try
            {
                // FindObjectsOfTypeAll also returns loaded assets that no scene object uses, so
                // fonts that are loaded but unused still count.
                var all = Resources.FindObjectsOfTypeAll<TMP_FontAsset>();
                for (int i = 0; i < all.Length; i++)
                {
                    TMP_FontAsset f = all[i];
                    // Fonts without the CJK test character are skipped, so every candidate from
                    // this scan can draw CJK. The swapper's font skips this check and is tested at
                    // the final fallback instead.
                    if (f == null || !HasCjk(f)) continue;
                    if (darumaBase == null && f.name != null && f.name.IndexOf("Daruma", StringComparison.OrdinalIgnoreCase) >= 0) darumaBase = f;
                    if (anyWithA == null && HasChar(f, 'A')) anyWithA = f;
                    if (excellent == null && HasChar(f, 'A') && LooksThin(f)) excellent = f;
                }
            }
            catch { }

            // PlayerName text is only checked when the scan found no CJK font with 'A'. The first
            // match there ends the loop.
            if (excellent == null && anyWithA == null)
            {
                try
                {
                    var names = Resources.FindObjectsOfTypeAll<PlayerName>();
                    for (int i = 0; i < names.Length; i++)
                    {
                        var pn = names[i];
                        if (pn == null || pn.text == null || pn.text.font == null) continue;
                        var f = pn.text.font;
                        if (!HasCjk(f) || !HasChar(f, 'A')) continue;
                        anyWithA = f;
                        if (excellent == null && LooksThin(f)) excellent = f;
                        break;
                    }
                }
                catch { }
            }

            if (excellent != null) return _resolved = excellent;
            if (anyWithA != null) return _resolved = anyWithA;
            // The Daruma base is only used if it really has both the CJK character and 'A'.
            if (darumaBase != null && HasCjk(darumaBase) && HasChar(darumaBase, 'A')) return _resolved = darumaBase;

            try
            {
                TMP_FontAsset d = TMP_Settings.defaultFontAsset;
                if (d != null && HasCjk(d)) return _resolved = d;
            }
            catch { }
            return null;
        }

        private static bool LooksThin(TMP_FontAsset f)
        {
            // Goes by name alone. "Daruma" is rejected even when the name also holds a listed
            // word, so "Daruma Sans" returns false.
            if (f == null || string.IsNullOrEmpty(f.name)) return false;
            string n = f.name;
            if (n.IndexOf("Daruma", StringComparison.OrdinalIgnoreCase) >= 0) return false;
            return n.IndexOf("Noto", StringComparison.OrdinalIgnoreCase) >= 0
                || n.IndexOf("Sans", StringComparison.OrdinalIgnoreCase) >= 0
                || n.IndexOf("SourceHan", StringComparison.OrdinalIgnoreCase) >= 0
                || n.IndexOf("Source Han", StringComparison.OrdinalIgnoreCase) >= 0
                || n.IndexOf("CJK", StringComparison.OrdinalIgnoreCase) >= 0
                || n.IndexOf("Chinese", StringComparison.OrdinalIgnoreCase) >= 0
                || n.IndexOf("Hei", StringComparison.OrdinalIgnoreCase) >= 0
                || n.IndexOf("Gothic", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static bool HasChar(TMP_FontAsset font, char c)
        {
            // Fallback fonts are searched but no glyph is added. Any exception counts as "not
            // present".
            try { return font != null && font.HasCharacter(c, true, false); }
            catch { return false; }
        }

        private static bool HasCjk(TMP_FontAsset font)
        {
            try { return font != null && font.HasCharacter('职', true, false); }
            catch { return false; }
        }
    }
}
