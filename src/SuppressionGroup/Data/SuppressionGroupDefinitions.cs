using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.ConditionFormatter;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.SuppressionGroup.Data
{
    /// <summary>
    /// Root of the suppression-group file; a missing FileDescription element leaves that property
    /// null, which GetGenerationTime treats as bad format.
    /// </summary>
    [XmlRoot(ElementName = "SuppressionGroupDefinitions")]
    public class SuppressionGroupDefinitions
    {
        /// <summary>
        /// Information of the file
        /// </summary>
        [XmlElement(ElementName = "FileDescription")]
        public FileDescription FileDescription { get; set; }

        /// <summary>
        /// Group definitions
        /// </summary>
        [XmlElement(ElementName = "SuppressionGroup")]
        public List<SuppressionGroup> SuppressionGroup { get; set; }
    }

    /// <summary>
    /// One suppression group; the constants below give the allowed ranges and defaults the editor
    /// applies to its values.
    /// </summary>
    [Serializable]
    public class SuppressionGroup
    {
        /// <summary>
        /// Maximum length for the suppression group name
        /// </summary>
        public const int GROUPNAME_MAX_LENGTH = 20;

        /// <summary>
        /// Maximum length for the comment of the suppression group
        /// </summary>
        public const int COMMENT_MAX_LENGTH = 256;

        /// <summary>
        /// Maximum length for the Time up
        /// </summary>
        public const int TIMEUP_MAX = 1440;

        /// <summary>
        /// Minimum value for the Time up
        /// </summary>
        public const int TIMEUP_MIN = 1;

        /// <summary>
        /// Default value for the Time up
        /// </summary>
        public const int TIMEUP_DAFAULE = 30;

        /// <summary>
        /// Maximum value for the Alarm count
        /// </summary>
        public const int TRIGGER_ALARM_COUNT_MAX = 2000;

        /// <summary>
        /// Minimum value for the Alarm count
        /// </summary>
        public const int TRIGGER_ALARM_COUNT_MIN = 0;

        /// <summary>
        /// Default value for the Alarm count
        /// </summary>
        public const int TRIGGER_ALARM_COUNT_DEFAULT = 0;

        /// <summary>
        /// Maximum value for the Alarm On Check
        /// </summary>
        public const int ALARM_ON_CHECK_MAX = 3600;

        /// <summary>
        /// Minimum value for the Alarm On Check
        /// </summary>
        public const int ALARM_ON_CHECK_MIN = 60;

        /// <summary>
        /// Default value for the Alarm On Check
        /// </summary>
        public const int ALARM_ON_CHECK_DEFAULT = 60;

        /// <summary>
        /// Constant for Advanced type of suppression group
        /// </summary>
        public const string SUPPRESSION_TYPE_ADVANCED = "Advanced";

        #region Constructor
        /// <summary>
        /// Default constructor for SuppressionGroup
        /// </summary>
        public SuppressionGroup()
        {
            // Collections are created here so code that adds rows or clones never meets a null
            // list on a new group.
            this.SecuritySetting = new SuppressionSecuritySetting();
            this.PermissiveCondition = new BindingList<Condition>();
            this.SuppressedAlarms = new UacsSortableBindingList<SuppressionAlarmSource>();
            this.ConditionCheckSources = new BindingList<ConditionCheckSource>();
            // New groups start with the Advanced-type defaults: check timer 60, trigger count 0,
            // auto release "false".
            this.AlarmOnCheckTimer = ALARM_ON_CHECK_DEFAULT;
            this.TriggerCount = TRIGGER_ALARM_COUNT_DEFAULT;
            // Flags are kept as lower-case strings ("false"/"true") to match how they are written
            // to XML.
            this.AutoRelease = bool.FalseString.ToLower();
        }
        #endregion

        /// <summary>
        /// Name of the suppression group
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Type of the suppressin group
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Security Setting of the suppression group
        /// </summary>
        public SuppressionSecuritySetting SecuritySetting { get; set; }

        private string comment;
        /// <summary>
        /// Comment for the suppression group
        /// </summary>
        public string Comment
        {
            get
            {
                return comment;
            }
            set
            {
                // Null is stored as an empty string, so reading Comment after any assignment never
                // returns null.
                if (value == null)
                {
                    this.comment = string.Empty;
                    return;
                }
                this.comment = value;
            }
        }

        /// <summary>
        /// Suppression time
        /// </summary>
        public string TimeUp { get; set; }

        /// <summary>
        /// Alarm Count for Advanced type Suppression
        /// </summary>
        [XmlIgnore]
        public int? TriggerCount { get; set; }

        /// <summary>
        /// Serializable Alarm Count for Advanced type Suppression
        /// </summary>
        [XmlElement("TriggerCount", IsNullable = false)]
        public string SerializableTriggerCount
        {
            get
            {
                // An empty TriggerCount element stands for null, so a missing count round-trips as
                // empty text rather than zero.
                return (this.TriggerCount.HasValue) ? this.TriggerCount.Value.ToString() : string.Empty;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // int.Parse throws on non-numeric text; during deserialization that surfaces
                    // from the serializer and the accessor reports it as bad format.
                    this.TriggerCount = int.Parse(value);
                }
                else
                {
                    this.TriggerCount = null;
                }
            }
        }

        /// <summary>
        /// Alarm On Check  for Advanced type Suppression
        /// </summary>
        [XmlIgnore]
        public int? AlarmOnCheckTimer { get; set; }

        /// <summary>
        /// Serializable Alarm On Check for Advanced type Suppression
        /// </summary>
        [XmlElement("AlarmOnCheckTimer", IsNullable = false)]
        public string SerializableAlarmOnCheckTime
        {
            get
            {
                // Same empty-means-null rule as SerializableTriggerCount.
                return (this.AlarmOnCheckTimer.HasValue) ? this.AlarmOnCheckTimer.Value.ToString() : string.Empty;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this.AlarmOnCheckTimer = int.Parse(value);
                }
                else
                {
                    this.AlarmOnCheckTimer = null;
                }
            }
        }

        /// <summary>
        /// Automatic Release  for Advanced type Suppression
        /// </summary>
        [XmlIgnore]
        public string AutoRelease { get; set; }

        /// <summary>
        /// Serializable Automatic Release  for Advanced type Suppression
        /// </summary>
        [XmlElement("AutoRelease")]
        [System.ComponentModel.Browsable(false)]
        public string SerializableAutoRelease
        {
            get
            {
                // Null is written as an empty element so the element is always present in the
                // output.
                return this.AutoRelease ?? string.Empty;
            }
            set
            {
                this.AutoRelease = value;
            }
        }

        /// <summary>
        /// Permissive condition for the suppression
        /// </summary>
        public BindingList<Condition> PermissiveCondition { get; set; }
        /// <summary>
        /// Suppressed alarms which this group suppresses
        /// </summary>
        [XmlArray("SuppressedAlarms"), XmlArrayItem("Source")]
        public UacsSortableBindingList<SuppressionAlarmSource> SuppressedAlarms { get; set; }

        /// <summary>
        /// Sources which are used in the Conditions of the suppression group
        /// </summary>
        [XmlArray("ConditionCheckSources"), XmlArrayItem("Source")]
        public BindingList<ConditionCheckSource> ConditionCheckSources { get; set; }

        /// <summary>
        /// Method for creating a duplilcancd instance
        /// </summary>
        /// <returns></returns>
        public SuppressionGroup Clone()
        {
            // Each list item is cloned so edits to the copy never reach the original group's
            // conditions or sources.
            var _newCon = new List<Condition>();
            foreach (var item in this.PermissiveCondition)
            {
                _newCon.Add(item.Clone());
            }
            var _newAlm = new List<SuppressionAlarmSource>();
            foreach (var item in this.SuppressedAlarms)
            {
                _newAlm.Add(item.Clone());
            }
            var _newCCS = new List<ConditionCheckSource>();
            foreach (var item in this.ConditionCheckSources)
            {
                _newCCS.Add(item.Clone());
            }
            return new SuppressionGroup()
            {
                Name = this.Name?.Clone() as string,
                AlarmOnCheckTimer = this.AlarmOnCheckTimer,
                Comment = this.Comment?.Clone() as string,
                PermissiveCondition = new BindingList<Condition>(_newCon),
                SuppressedAlarms = new UacsSortableBindingList<SuppressionAlarmSource>(_newAlm),
                ConditionCheckSources = new BindingList<ConditionCheckSource>(_newCCS),
                TimeUp = this.TimeUp?.Clone() as string,
                TriggerCount = TriggerCount,
                Type = this.Type?.Clone() as string,
                SecuritySetting = this.SecuritySetting.Clone(),
                AutoRelease = this.AutoRelease?.Clone() as string,
            };
        }

        /// <summary>
        /// Method for reseting value to default
        /// </summary>
        /// <param name="type"></param>
        public void ResetValueForTypeChange(string type)
        {
            // Both numbers are cleared first so non-Advanced types end up with no count or timer;
            // only Advanced gets defaults back.
            TriggerCount = null;
            AlarmOnCheckTimer = null;
            if (type.Equals(SuppressionGroup.SUPPRESSION_TYPE_ADVANCED))
            {
                TriggerCount = SuppressionGroup.TRIGGER_ALARM_COUNT_DEFAULT;
                AlarmOnCheckTimer = SuppressionGroup.ALARM_ON_CHECK_DEFAULT;
                AutoRelease = bool.FalseString.ToLower();
            }
            // Clear lists
            this.PermissiveCondition.Clear();
            this.SuppressedAlarms.Clear();
        }

        public void SetPermissiveConditionsFromGridViewRow(System.Windows.Forms.DataGridViewRow row, string formulaColName, string commentColName)
        {
            // Rows with no formula are skipped, so blank grid lines never become empty conditions.
            if (row.Cells[formulaColName].Value == null)
            {
                return;
            }
            string formula = string.Empty;
            if (row.Cells[formulaColName].Value != null)
            {
                formula = row.Cells[formulaColName].Value.ToString();
            }
            string comment = string.Empty;
            if (row.Cells[commentColName].Value != null)
            {
                comment = row.Cells[commentColName].Value.ToString();
            }
            this.PermissiveCondition.Add(new Condition() { Formula = formula, Comment = comment });
        }

        /// <summary>
        /// Adds one suppressed alarm from a grid row; rows without a source name are skipped.
        /// </summary>
        public void SetSuppressionGroupFromGridViewRow(System.Windows.Forms.DataGridViewRow row, string sourceColName, string triggerColName, string alarmOnCheckColName, string excludedColName)
        {
            if (row.Cells[sourceColName].Value == null)
            {
                return;
            }
            SuppressionAlarmSource source = new SuppressionAlarmSource(row.Cells[sourceColName].Value.ToString());
            // Only Advanced groups read the three flag columns; other types keep the "false"
            // defaults set by the source constructor.
            if (this.Type == SuppressionGroup.SUPPRESSION_TYPE_ADVANCED)
            {
                // These cells must hold a value for Advanced groups; ToString on a null cell value
                // throws.
                source.IsTrigger = row.Cells[triggerColName].Value.ToString().ToLower();
                source.IsAlarmOnCheck = row.Cells[alarmOnCheckColName].Value.ToString().ToLower();
                source.Exclude = row.Cells[excludedColName].Value.ToString().ToLower();
            }
            this.SuppressedAlarms.Add(source);
        }

        public void UpdateConditionCheckSources(string projectName)
        {
            // The list is rebuilt from scratch, so it always reflects only the current conditions.
            this.ConditionCheckSources.Clear();
            // Line breaks and tabs are stripped so multi-line formulas parse as single
            // expressions.
            var formulas = this.PermissiveCondition.Select(t => Condition.RemoveCRLFTAB(t.Formula)).ToList();
            if (formulas == null || formulas.Count == 0)
            {
                return;
            }
            // Any parse failure leaves the list empty or partly filled rather than raising to the
            // caller.
            try
            {
                var sources = new List<string>();
                ExpressionFormatter.CollectTagItemFromConditionalExpressions(formulas, projectName, ref sources);
                foreach (var source in sources)
                {
                    var cc = new ConditionCheckSource(SplitTagItemList(source));
                    this.ConditionCheckSources.Add(cc);
                }
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Method for converting tag list
        /// </summary>
        /// <param name="tagItem"></param>
        /// <returns>
        /// </returns>
        private string[] SplitTagItemList(string tagItem)
        {
            // Turns "TAG.ITEM[1,2]" into {"TAG","ITEM","1","2"}, matching the index order in
            // ConditionCheckSource.
            return tagItem.Replace("[", ".").Replace(",", ".").Replace("]", "").Split('.');
        }
    }

    /// <summary>
    /// Suppression Group security parameter definitions for each group
    /// </summary>
    [Serializable]
    public class SuppressionSecuritySetting
    {
        /// <summary>
        /// Char for combining users and groups in a parameter
        /// </summary>
        private const char VIEW_DELIMITER_CHAR = ' ';

        /// <summary>       
        /// String for combining users and groups in a parameter
        /// </summary>
        private const string VIEW_DELIMITER = " ";

        /// <summary>
        /// Constructor
        /// </summary>
        public SuppressionSecuritySetting()
        {
            // All four lists start empty so the Get...String properties return "" for a new
            // setting.
            AllowedGroups = new List<Group>();
            AllowedUsers = new List<User>();
            DeniedGroups = new List<Group>();
            DeniedUsers = new List<User>();
        }

        /// <summary>
        /// List of groups which can release suppression
        /// </summary>
        public List<Group> AllowedGroups { get; set; }

        /// <summary>
        /// List of users which can release suppression
        /// </summary>
        public List<User> AllowedUsers { get; set; }

        /// <summary>
        /// List of groups which cannot release suppression
        /// </summary>
        public List<Group> DeniedGroups { get; set; }

        /// <summary>
        /// List of users which cannot release suppression
        /// </summary>
        public List<User> DeniedUsers { get; set; }

        /// <summary>
        /// Method for generate parameter value
        /// </summary>
        public string GetAllowedUserString
        {
            get
            {
                if (AllowedUsers == null)
                {
                    return string.Empty;
                }
                // Names are joined with single spaces, for example users A and B give "A B";
                // SetUserString splits on the same character.
                return string.Join(VIEW_DELIMITER, AllowedUsers.Select(x => x.UserName).ToArray());
            }
        }

        public string GetAllowedGroupString
        {
            get
            {
                if (AllowedGroups == null)
                {
                    return string.Empty;
                }
                return string.Join(VIEW_DELIMITER, AllowedGroups.Select(x => x.Name).ToArray());
            }
        }
        /// <summary>
        /// Method for generate parameter value
        /// </summary>
        public string GetDeniedUserString
        {
            get
            {
                if (DeniedUsers == null)
                {
                    return string.Empty;
                }
                return string.Join(VIEW_DELIMITER, DeniedUsers.Select(x => x.UserName).ToArray());
            }
        }

        public string GetDeniedGroupString
        {
            get
            {
                if (DeniedGroups == null)
                {
                    return string.Empty;
                }
                return string.Join(VIEW_DELIMITER, DeniedGroups.Select(x => x.Name).ToArray());
            }
        }

        public void SetAllowedUserString(string values)
        {
            SetUserString(values, this.AllowedUsers);
        }

        public void SetDeniedUserString(string values)
        {
            SetUserString(values, this.DeniedUsers);
        }

        public void SetAllowedGroupString(string values)
        {
            SetGroupString(values, this.AllowedGroups);
        }

        public void SetDeniedGroupString(string values)
        {
            SetGroupString(values, this.DeniedGroups);
        }

        private void SetUserString(string values, List<User> userList)
        {
            if (userList == null)
            {
                // A fresh list assigned to the parameter is not stored on this object, so the
                // values added after it are lost.
                userList = new List<User>();
            }
            else
            {
                userList.Clear();
            }

            if (values == null)
            {
                return;
            }

            // Empty pieces are dropped: "" yields no user and "A  B" yields A and B.
            foreach (var s in values.Split(new[] { VIEW_DELIMITER_CHAR }, StringSplitOptions.RemoveEmptyEntries))
            {
                userList.Add(new User() { UserName = s });
            }
        }

        /// <summary>
        /// Duplicate
        /// </summary>
        /// <returns></returns>
        internal SuppressionSecuritySetting Clone()
        {
            // Only the lists are copied; the User and Group objects in them are shared with the
            // original.
            return new SuppressionSecuritySetting() { AllowedGroups = new List<Group>(AllowedGroups), AllowedUsers = new List<User>(AllowedUsers), DeniedGroups = new List<Group>(DeniedGroups), DeniedUsers = new List<User>(DeniedUsers) };
        }

        private void SetGroupString(string values, List<Group> groupList)
        {
            if (groupList == null)
            {
                groupList = new List<Group>();
            }
            else
            {
                groupList.Clear();
            }

            if (values == null)
            {
                return;
            }

            foreach (var s in values.Split(new[] { VIEW_DELIMITER_CHAR }, StringSplitOptions.RemoveEmptyEntries))
            {
                groupList.Add(new Group() { Name = s });
            }
        }
    }
}
