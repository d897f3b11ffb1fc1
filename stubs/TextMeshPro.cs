// Stand-in for TextMeshPro (TMPro), not TextMeshPro itself: written from what our code calls.
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
        private readonly HashSet<char> _characters;

        public List<TMP_FontAsset> fallbackFontAssetTable = new List<TMP_FontAsset>();

        public TMP_FontAsset(string name, string characters)
        {
            this.name = name;
            _characters = new HashSet<char>(characters);
        }

        /// <summary>
        /// tryAddCharacter would add a glyph from the font's source file, which no stand-in font has.
        /// </summary>
        public bool HasCharacter(char character, bool searchFallbacks = false, bool tryAddCharacter = false) =>
            _characters.Contains(character)
            || searchFallbacks && fallbackFontAssetTable.Exists(f => f != null && f.HasCharacter(character, true, tryAddCharacter));
    }

    public static class TMP_Settings
    {
        public static TMP_FontAsset defaultFontAsset { get; set; }
    }

    public class TMP_Text : MonoBehaviour
    {
        public TMP_FontAsset font { get; set; }
    }
}
