/*
 * Holds a font's family, size and style as XML elements so a note's font can be serialized.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace CurlyNotes
{
    public class FontModel
    {
        [XmlElement]
        public string Family { get; set; }

        [XmlElement]
        public float Size { get; set; }

        [XmlElement]
        public FontStyle Style { get; set; }
    }
}
