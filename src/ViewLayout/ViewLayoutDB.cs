/*
 * XmlSerializer root classes for UAViewLyt.xml: a ViewSettings root with an optional
 * FileDescription and repeated ViewSetting elements without a wrapper. A ViewSetting is either a
 * group entry, with an empty User, or a user entry naming its Group. LayoutInfoReader merges each
 * user entry onto the group entry with the same Group.
 */
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.ViewLayout
{
    /// <summary>
    /// Definition classes for UAViewLyt.xml
    /// </summary>
    [XmlRoot("ViewSettings")]
    public class ViewLayoutDB
    {
        [XmlElement(ElementName = "FileDescription")]
        public FileDescription FileDescription { get; set; }

        [XmlElement("ViewSetting")]
        public List<ViewSetting> ViewSettings { get; set; }
    }

    public class ViewSetting
    {
        [XmlAttribute(AttributeName = "User")]
        public string User { get; set; }

        [XmlAttribute(AttributeName = "Group")]
        public string Group { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        [XmlElement("ViewCommon")]
        public ViewCommon ViewCommon { get; set; }

        [XmlElement("View")]
        public List<View> Views { get; set; }
    }
}
