/*
 * Maps a saved swatch name to a fixed Material Design colour and applies it as the primary colour
 * of the running app's theme through PaletteHelper. The lookup table is built once and only read
 * after that.
 */
using System.Collections.Generic;
using System.Windows.Media;
using MaterialDesignThemes.Wpf;

namespace WpfSmartConnect
{
    /// <summary>
    /// Sets the theme's primary colour from the swatch name that the colour-theme screen saves
    /// (Settings.PrimaryColor); an unknown or empty name leaves the theme as it is.
    /// </summary>
    static class ThemeManagerHelper
    {
        // Material Design 500 shades
        static readonly Dictionary<string, Color> Swatches = new Dictionary<string, Color>
        {
            { "yellow", Color.FromRgb(0xFF, 0xEB, 0x3B) }, { "amber", Color.FromRgb(0xFF, 0xC1, 0x07) },
            { "deeporange", Color.FromRgb(0xFF, 0x57, 0x22) }, { "lightblue", Color.FromRgb(0x03, 0xA9, 0xF4) },
            { "teal", Color.FromRgb(0x00, 0x96, 0x88) }, { "cyan", Color.FromRgb(0x00, 0xBC, 0xD4) },
            { "pink", Color.FromRgb(0xE9, 0x1E, 0x63) }, { "green", Color.FromRgb(0x4C, 0xAF, 0x50) },
            { "deeppurple", Color.FromRgb(0x67, 0x3A, 0xB7) }, { "indigo", Color.FromRgb(0x3F, 0x51, 0xB5) },
            { "lightgreen", Color.FromRgb(0x8B, 0xC3, 0x4A) }, { "blue", Color.FromRgb(0x21, 0x96, 0xF3) },
            { "lime", Color.FromRgb(0xCD, 0xDC, 0x39) }, { "red", Color.FromRgb(0xF4, 0x43, 0x36) },
            { "orange", Color.FromRgb(0xFF, 0x98, 0x00) }, { "purple", Color.FromRgb(0x9C, 0x27, 0xB0) },
            { "bluegrey", Color.FromRgb(0x60, 0x7D, 0x8B) }, { "grey", Color.FromRgb(0x9E, 0x9E, 0x9E) },
            { "brown", Color.FromRgb(0x79, 0x55, 0x48) },
        };

        public static void ChangeColor(string name)
        {
            // The null check comes first because Dictionary.TryGetValue throws on a null key. The
            // lookup is case-sensitive, so "Blue" or "deep-orange" falls through to the early
            // return like any other unknown name.
            if (name == null || !Swatches.TryGetValue(name, out var color))
            {
                return;
            }
            var palette = new PaletteHelper();
            // This is a read-modify-write: the current theme is fetched, only its primary colour
            // is changed, and SetTheme applies the result, so the theme's other settings stay as
            // they were.
            var theme = palette.GetTheme();
            theme.SetPrimaryColor(color);
            palette.SetTheme(theme);
        }
    }
}
