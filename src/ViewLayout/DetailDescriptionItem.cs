/*
 * XmlSerializer class for one detail pane attribute in UAViewLyt.xml; LayoutInfoReader drops
 * entries named (NONE) and shows the ja or en text, falling back to the name.
 */
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.ViewLayout
{
    /// <summary>
    /// Definition classes for UAViewLyt.xml
    /// </summary>
    public class DetailDescriptionItem
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("description_ja")]
        public string DescriptionJA { get; set; }

        [XmlAttribute("description_en")]
        public string DescriptionEN { get; set; }
    }
}
