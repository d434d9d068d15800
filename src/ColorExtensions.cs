/*
 * Treats a color as dark unless brightness exceeds 0.5 or green is 180 or more.
 */
using System.Drawing;

namespace CurlyNotes
{
    public static class ColorExtensions
    {
        public static bool IsDark(this Color color)
        {
            if (color.GetBrightness() > 0.5 || color.G >= 180)
            {
                return false;
            }
            return true;
        }
    }
}
