/*
 * Models the filter definition XML. The root "FilterDefinitions" holds a FileDescription and
 * repeated "FilterInfo" elements. Each filter has a name element with an optional readOnly flag, a
 * description, an icon, a list of terms, security settings and the name of a parent filter.
 * FilterName and SecuritySetting provide Clone methods for copying them.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Doc;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Data
{
    [XmlRoot("FilterDefinitions")]
    public class FilterDefinitions
    {
        /// <summary>
        ///ファイルバージョン
        /// </summary>
        [XmlElement(ElementName = "FileDescription")]
        public FileDescription FileDescription { get; set; }

        /// <summary>
        /// フィルタ定義の一覧
        /// </summary>
        [XmlElement("FilterInfo")]
        public List<FilterInfo> FilterInfo { get; set; }
    }


    /// <summary>
    /// The "Name" child element maps to a FilterName, so the name text and its readOnly attribute
    /// are read together.
    /// </summary>
    public class FilterInfo
    {
        /// <summary>
        /// フィルタ名
        /// </summary>
        [XmlElement("Name")]
        public FilterName FilterName { get; set; }

        private string description;
        /// <summary>
        /// フィルタの説明
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                // The "(NONE)" marker and null both become an empty string. After any assignment
                // the getter returns neither null nor the marker. The comparison is
                // case-sensitive, so "(none)" is stored as is.
                if (value == null || value.Equals(CommonConst.NONEDATA))
                {
                    description = string.Empty;
                }
                else
                {
                    description = value;
                }
            }
        }

        /// <summary>
        /// フィルタのアイコン名
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// フィルタの判定式ツリー
        /// </summary>
        public List<FilterTerm> Terms { get; set; }

        /// <summary>
        /// セキュリティ設定
        /// </summary>
        public SecuritySetting SecuritySetting { get; set; }

        /// <summary>
        /// 親フィルター（継承先）
        /// </summary>
        public string ParentFilter { get; set; }
    }

    /// <summary>
    /// FilterNameLimit is 50 and CroppedFilterNameLimit works out to 46. Because of
    /// DefaultValue(false), XmlSerializer leaves out the readOnly attribute when the flag is false.
    /// </summary>
    public class FilterName
    {
        /// <summary>
        /// フィルタ名の最大文字数
        /// </summary>
        public const int FilterNameLimit = 50;

        /// <summary>
        /// '...'を含めたフィルタ名の最大文字数
        /// </summary>
        public const int CroppedFilterNameLimit = FilterNameLimit - 4;

        /// <summary>
        /// フィルタ名
        /// </summary>
        [XmlText]
        public string Name { get; set; }

        /// <summary>
        /// 選択不可かどうか
        /// </summary>
        [DefaultValue(false)]
        [XmlAttribute("readOnly")]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// クローン作成メソッド
        /// </summary>
        /// <returns>クローン</returns>
        public FilterName Clone()
        {
            // Both fields are values or immutable strings, so the clone is fully independent of
            // the source.
            return new FilterName
            {
                Name = this.Name,
                ReadOnly = this.ReadOnly
            };
        }
    }

    /// <summary>
    /// One combo box entry, held as the element's text.
    /// </summary>
    public class Option
    {
        /// <summary>
        /// アイテムの名前
        /// </summary>
        [XmlText]
        public string ItemName { get; set; }
    }

    /// <summary>
    /// The two lists serialize as wrapping "AllowedUsers" and "AllowedGroups" elements whose items
    /// are "User" and "Group" elements.
    /// </summary>
    public class SecuritySetting
    {
        /// <summary>
        /// フィルタ使用許可を受けたユーザのリスト
        /// </summary>
        public List<User> AllowedUsers { get; set; }

        /// <summary>
        /// フィルタ使用許可を受けたグループのリスト
        /// </summary>
        public List<Group> AllowedGroups { get; set; }

        /// <summary>
        /// 選択不可かどうか
        /// </summary>
        [DefaultValue(false)]
        [XmlAttribute("readOnly")]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// クローン作成メソッド
        /// </summary>
        /// <returns></returns>
        public SecuritySetting Clone()
        {
            // The new lists hold the same User and Group objects as the source. If either source
            // list is null, the List constructor throws ArgumentNullException.
            return new SecuritySetting
            {
                AllowedUsers = new List<User>(this.AllowedUsers),
                AllowedGroups = new List<Group>(this.AllowedGroups),
                ReadOnly = this.ReadOnly
            };
        }
    }
}
