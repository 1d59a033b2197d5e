/*
 * Root "Attributes" element listing filter condition attributes. Each one comes from a repeated
 * "Attribute" element with no wrapping list element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Data
{
    [XmlRoot("Attributes")]
    public class FilterConditionAttrInfo
    {
        /// <summary>
        /// フィルタ条件属性の一覧
        /// </summary>
        [XmlElement("Attribute")]
        public List<FilterConditionAttr> Attributes { get; set; }
    }
}
