using System.Collections.Generic;
using System.Xml.Serialization;


namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Data
{

    /// <summary>
    /// One attribute usable in filter conditions. formatType is written with the XmlEnum names
    /// Time, String or Numeric. Options has no XML attribute, so it is serialized as an element.
    /// </summary>
    public class FilterConditionAttr
    {

        /// <summary>
        /// データの種類
        /// </summary>
        public enum FormatType
        {
            /// <summary>
            /// 時刻
            /// </summary>
            [XmlEnum("Time")]
            Time,

            /// <summary>
            /// 文字列
            /// </summary>
            [XmlEnum("String")]
            String,

            /// <summary>
            /// 数値
            /// </summary>
            [XmlEnum("Numeric")]
            Numeric
        }

        /// <summary>
        /// データの種類
        /// </summary>
        [XmlAttribute("formatType")]
        public FormatType Type { get; set; }

        /// <summary>
        /// 属性の名前
        /// </summary>
        [XmlAttribute("name")]
        public string AttrName { get; set; }

        /// <summary>
        /// ComboBoxを使用する場合にのみ参照される。ComboBoxの表示内容
        /// </summary>
        public List<Option> Options { get; set; }
    }
}
