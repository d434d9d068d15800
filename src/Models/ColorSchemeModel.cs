using System.Drawing;

namespace CurlyNotes.Models
{
    /// <summary>
    /// A collection of colors defining a note's color scheme.
    /// </summary>
    public class ColorSchemeModel
    {
        #region Properties

        /// <summary>
        /// Gets or sets the base color used to construct this color scheme.
        /// </summary>
        public Color BaseColor { get; set; }

        /// <summary>
        /// Gets or sets the color used for note text.
        /// </summary>
        public Color TextColor { get; set; }

        /// <summary>
        /// Gets or sets the color used for the background of the note and its drag handle.
        /// </summary>
        public Color DragBar { get; set; }

        /// <summary>
        /// Gets or sets the color used for the close button.
        /// </summary>
        public Color CloseBox { get; set; }

        /// <summary>
        /// Gets or sets a color that appears light.
        /// </summary>
        public Color Light { get; set; }

        /// <summary>
        /// Gets or sets a color that appears dark.
        /// </summary>
        public Color Dark { get; set; }

        /// <summary>
        /// Gets or sets a color that appears very dark.
        /// </summary>
        public Color DarkDark { get; set; }

        /// <summary>
        /// Gets or sets the color used for the resize handle.
        /// </summary>
        public Color ResizeBox { get; set; }

        /// <summary>
        /// Gets or sets the color used for the background of the resize handle.
        /// </summary>
        public Color ResizeBoxBack { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorSchemeModel"/> class.
        /// </summary>
        /// <param name="baseColor">The base color of the note.</param>
        /// <param name="textColor">The color of the note's text.</param>
        public ColorSchemeModel(Color baseColor, Color textColor)
        {
            BaseColor = baseColor;
            TextColor = textColor;

            // Dark bases get lighter accents and light bases get darker ones, so the accents
            // contrast with the note either way.
            if (ColorExtensions.IsDark(baseColor))
            {
                // For example, base (40,40,40) gives DragBar (71,71,71) and CloseBox
                // (135,135,135).
                DragBar = AlterColor(baseColor, 31);
                CloseBox = AlterColor(baseColor, 95);
                ResizeBox = AlterColor(baseColor, 95);
                ResizeBoxBack = AlterColor(baseColor, 31);
            }
            else
            {
                // For example, base (255,255,128) gives DragBar (224,224,97) and CloseBox
                // (160,160,33).
                DragBar = AlterColor(baseColor, -31);
                CloseBox = AlterColor(baseColor, -95);
                ResizeBox = AlterColor(baseColor, -95);
                ResizeBoxBack = AlterColor(baseColor, -31);
            }

            // These three shifts ignore darkness, so on a light base Light can clip to 255. For
            // example, base (255,255,128) gives Light (255,255,159).
            Light = AlterColor(baseColor, 31);
            Dark = AlterColor(baseColor, -95);
            // For example, base (128,192,255) gives DarkDark (0,39,102), with the red channel
            // clamped.
            DarkDark = AlterColor(baseColor, -153);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Alters a specific color by adding an amount to the red, green, and blue components to ensure 
        /// each is in the range of 0 to 255.
        /// </summary>
        /// <param name="color">The color to alter.</param>
        /// <param name="amount">The amount by which to change the color.</param>
        /// <returns>A color appropriate for the given settings.</returns>
        private static Color AlterColor(Color color, int amount)
        {
            // The same amount is added to each channel and each result is clamped separately, so
            // large shifts can change the hue once a channel hits 0 or 255.
            return Color.FromArgb(
                Clamp(color.R + amount, 0, 255),
                Clamp(color.G + amount, 0, 255),
                Clamp(color.B + amount, 0, 255));
        }

        /// <summary>
        /// Clamps a value between two limits to ensure it's within their bounds.
        /// </summary>
        /// <param name="value">The value to clamp.</param>
        /// <param name="lower">The lower limits of the range.</param>
        /// <param name="upper">The upper limits of the range.</param>
        private static int Clamp(int value, int lower, int upper)
        {
            if (value < lower)
            {
                return lower;
            }
            else if (value > upper)
            {
                return upper;
            }
            return value;
        }

        #endregion
    }
}
