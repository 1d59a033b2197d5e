/*
 * XmlSerializer class for one column of a view in UAViewLyt.xml: the attribute name plus Japanese
 * and English display texts, one of which LayoutInfoReader chooses by culture.
 */
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.ViewLayout
{
    /// <summary>
    /// Definition classes for UAViewLyt.xml
    /// </summary>
    public class ColumnAttribute
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("description_ja")]
        public string DescriptionJA { get; set; }

        [XmlAttribute("description_en")]
        public string DescriptionEN { get; set; }
    }
}
