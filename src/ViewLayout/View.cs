/*
 * XmlSerializer class for one View of a ViewSetting: its type text, matched against
 * LayoutInfoReader's view names, and its columns inside a ColumnAttributes wrapper element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.ViewLayout
{
    /// <summary>
    /// Definition classes for UAViewLyt.xml
    /// </summary>
    public class View
    {
        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("DisplayType")]
        public string DisplayType { get; set; }

        public List<ColumnAttribute> ColumnAttributes { get; set; }
    }
}
