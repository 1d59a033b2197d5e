/*
 * XmlSerializer class for settings shared by all views of one ViewSetting: print and CSV export
 * permissions, the minimum timestamp unit from TimestampDescription, and the detail pane
 * attributes as DetailAttribute items. A null member in a user entry means the group's value is
 * used.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.ViewLayout
{
    /// <summary>
    /// Definition classes for UAViewLyt.xml
    /// </summary>
    public class ViewCommon
    {
        [XmlElement("Print")]
        public Print Print { get; set; }

        [XmlElement("ExportToCSV")]
        public ExportToCSV ExportToCSV { get; set; }

        [XmlElement("TimestampDescription")]
        public TimestampUnit TimestampUnit { get; set; }

        [XmlArray("AttributesInDetailPane")]
        [XmlArrayItem("DetailAttribute")]
        public List<DetailDescriptionItem> AttributesInDetailPane { get; set; }
    }
}
