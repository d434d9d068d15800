/*
 * Declares callbacks that hand an implementer a new opacity, a new font or a new color scheme
 * number.
 */
using System.Drawing;

namespace CurlyNotes
{
    public interface INoteStyleHandler
    {
        void OnOpacityChanged(double opacity);

        void OnFontChanged(Font font);

        void OnColorSchemeChanged(int nColorScheme);
    }
}
