/*
 * Holds an RGB color as three XML attributes so it can be serialized. FromColor drops the alpha
 * channel, and ToColor always returns a fully opaque color.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;

namespace CurlyNotes.Models
{
    public class ColorModel
    {
        /// <summary>
        /// Each component starts at 255, so an attribute missing from the XML reads as 255.
        /// </summary>
        [XmlAttribute]
        public Int32 Red = 255;

        [XmlAttribute]
        public Int32 Green = 255;

        [XmlAttribute]
        public Int32 Blue = 255;

        public static ColorModel FromColor(Color color)
        {
            return new ColorModel()
            {
                Red = color.R,
                Green = color.G,
                Blue = color.B,
            };
        }

        public Color ToColor()
        {
            return Color.FromArgb(Red, Green, Blue);
        }
    }
}
