/*
 * Defines the XML shape of the saved configuration: a Configuration root holding a list of named
 * on/off feature flags and two lists of colors.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CurlyNotes.Models
{
    public class FeatureFlag
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public bool Enabled { get; set; }
    }

    [XmlRoot("Configuration")]
    public class ConfigurationModel
    {
        /// <summary>
        /// The initializers make a newly constructed model start with empty lists rather than null
        /// ones.
        /// </summary>
        [XmlArray]
        public List<FeatureFlag> FeatureFlags = new List<FeatureFlag>();

        [XmlArray]
        public List<ColorModel> NoteColors = new List<ColorModel>();

        [XmlArray]
        public List<ColorModel> TextColors = new List<ColorModel>();
    }
}
