/*
 * XmlSerializer classes for the attribute name list files: a root holding AlarmAttribute entries,
 * each with an id, a visibility code per message view and localized Description texts. AttrName
 * picks the description for the current UI language, and GetDispType maps a column name to the
 * matching visibility.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.ViewLayout
{
    /// <summary>
    /// Definition classes for View Layout Column Attribute Name XML file
    /// </summary>
    [XmlRoot("AlarmAttributes")]
    public class AlarmAttrDispInfos
    {
        [XmlElement("AlarmAttribute")]
        public List<AlarmAttrDispInfo> AlarmAttrDispInfo { get; set; }
    }

    public class AlarmAttrDispInfo
    {
        /// <summary>
        /// Written in the per-view XML attributes as the digits 0, 1 and 2.
        /// </summary>
        public enum DisplayType
        {
            [XmlEnum("0")]
            Invisible = 0,
            [XmlEnum("1")]
            Visible,
            [XmlEnum("2")]
            AlwaysVisible
        }

        [XmlAttribute("AlarmMessageView")]
        public DisplayType AlarmMessageView { get; set; }

        [XmlAttribute("SuppressedMessageView")]
        public DisplayType SuppressedMessageView { get; set; }

        [XmlAttribute("ShelvedMessageView")]
        public DisplayType ShelvedMessageView { get; set; }

        [XmlAttribute("HistoricalMessageView")]
        public DisplayType HistoricalMessageView { get; set; }

        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlElement("Description")]
        public List<Description> Description { get; set; }

        public string AttrName
        {
            get
            {
                if (this.Description == null)
                {
                    return string.Empty;
                }

                // A two-letter code such as "ja" or "en", compared with the lang attribute,
                // whereas LayoutInfo compares full culture names.
                string languageCode = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                // SingleOrDefault throws InvalidOperationException when two descriptions share a
                // language code; no match gives the empty string below.
                Description description = Description.SingleOrDefault(x => languageCode.Equals(x.langCode));
                if (description == null)
                {
                    return string.Empty;
                }

                return description.DisplayText;
            }
        }

        private const string COLNAME_Alarm_Column = "Alarm_Column";
        private const string COLNAME_Suppressed_Column = "Suppressed_Column";
        private const string COLNAME_Shelved_Column = "Shelved_Column";
        private const string COLNAME_Historical_Column = "Historical_Column";

        public DisplayType GetDispType(string columnName)
        {
            if (COLNAME_Alarm_Column.Equals(columnName))
            {
                return AlarmMessageView;
            }
            else if (COLNAME_Suppressed_Column.Equals(columnName))
            {
                return SuppressedMessageView;
            }
            else if (COLNAME_Shelved_Column.Equals(columnName))
            {
                return ShelvedMessageView;
            }
            else if (COLNAME_Historical_Column.Equals(columnName))
            {
                return HistoricalMessageView;
            }
            else
            {
                // An unrecognized column name, null included, counts as Visible.
                return DisplayType.Visible;
            }
        }
    }

    public class Description
    {
        [XmlAttribute("lang")]
        public string langCode { get; set; }

        [XmlText]
        public string DisplayText { get; set; }
    }
}
