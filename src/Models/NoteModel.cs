/*
 * Describes one saved note as XML elements. A new note starts from these defaults: a 320 by 300
 * rectangle at the origin, full opacity, 10-point regular Verdana and an open state.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace CurlyNotes.Models
{
    public class NoteModel
    {
        #region Properties

        [XmlElement("Text")]
        public string Text { get; set; }

        [XmlElement("Bounds")]
        public Rectangle Bounds { get; set; } = new Rectangle(0, 0, 320, 300);

        /// <summary>
        /// Text has no initializer, so it defaults to null, and this number defaults to 0.
        /// </summary>
        [XmlElement("ColorScheme")]
        public int ColorScheme { get; set; }

        [XmlElement("Opacity")]
        public double Opacity { get; set; } = 1.0;

        [XmlElement("Font")]
        public FontModel FontInfo { get; set; } = new FontModel
        {
            Family = "Verdana",
            Size = 10f,
            Style = FontStyle.Regular,
        };

        [XmlElement("IsOpen")]
        public bool IsOpen { get; set; } = true;

        #endregion
    }
}
