/*
 * Holds two shared, mutable palettes: six note background colors and six black text colors. The
 * properties can't be reassigned, but ConfigurationService replaces their contents from the saved
 * file and copies them back when saving.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CurlyNotes.Services
{
    public class ColorSchemeService
    {
        public static List<Color> NoteColors { get; } = new List<Color>()
        {
            Color.FromArgb(255, 255, 128),
            Color.FromArgb(128, 192, 255),
            Color.FromArgb(128, 255, 128),
            Color.FromArgb(255, 128, 128),
            Color.FromArgb(192, 128, 255),
            Color.FromArgb(255, 192, 255)
        };

        public static List<Color> TextColors { get; } = new List<Color>()
        {
            Color.FromArgb(0, 0, 0),
            Color.FromArgb(0, 0, 0),
            Color.FromArgb(0, 0, 0),
            Color.FromArgb(0, 0, 0),
            Color.FromArgb(0, 0, 0),
            Color.FromArgb(0, 0, 0)
        };
    }
}
