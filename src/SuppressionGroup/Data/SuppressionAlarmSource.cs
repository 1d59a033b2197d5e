using System;
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.SuppressionGroup.Data
{
    /// <summary>
    /// One suppressed alarm; the three flags are lower-case "true"/"false" strings, all "false"
    /// after construction.
    /// </summary>
    [Serializable, XmlRoot(ElementName = "Source")]
    public class SuppressionAlarmSource
    {
        /// <summary>
        /// Tag name for the alarm
        /// </summary>
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Flag for checking IsTrigger
        /// </summary>
        [XmlIgnore]
        public string IsTrigger { get; set; }

        /// <summary>
        /// Serilizable value for checking IsTrigger
        /// </summary>
        [XmlAttribute(AttributeName = "IsTrigger")]
        [System.ComponentModel.Browsable(false)]
        public string SerializeableIsTrigge
        {
            get
            {
                // Null flags are written as empty attributes so each attribute is always present.
                return this.IsTrigger ?? String.Empty;
            }
            set
            {
                this.IsTrigger = value;
            }
        }

        /// <summary>
        /// Flag for checking IsAlarmOnCheck
        /// </summary>
        [XmlIgnore]
        public string IsAlarmOnCheck { get; set; }

        /// <summary>
        /// Serilizable value for checking IsAlarmOnCheck
        /// </summary>
        [XmlAttribute(AttributeName = "IsAlarmOnCheck")]
        [System.ComponentModel.Browsable(false)]
        public string SerializeableIsAlarmonCheck
        {
            get
            {
                return this.IsAlarmOnCheck ?? String.Empty;
            }
            set
            {
                this.IsAlarmOnCheck = value;
            }
        }

        /// <summary>
        /// Flag for checking Exclude item
        /// </summary>
        [XmlIgnore]
        public string Exclude { get; set; }

        /// <summary>
        /// Serilizable value for checking Exclude item
        /// </summary>
        [XmlAttribute(AttributeName = "Exclude")]
        [System.ComponentModel.Browsable(false)]
        public string SerializeableExclude
        {
            get
            {
                return this.Exclude ?? String.Empty;
            }
            set
            {
                this.Exclude = value;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public SuppressionAlarmSource()
        {
            // Initialize runs after Name is set, so the flags are always reset to "false" on
            // construction.
            this.Initialize();
        }

        /// <summary>
        /// Parameter constructor
        /// </summary>
        /// <param name="alarmName"></param>
        public SuppressionAlarmSource(string alarmName)
        {
            this.Name = alarmName;
            this.Initialize();
        }

        /// <summary>
        /// Method for initializing
        /// </summary>
        public void Initialize()
        {
            IsTrigger = bool.FalseString.ToLower();
            IsAlarmOnCheck = bool.FalseString.ToLower();
            Exclude = bool.FalseString.ToLower();
        }

        /// <summary>
        /// Duplicate
        /// </summary>
        /// <returns></returns>
        public SuppressionAlarmSource Clone()
        {
            // The default constructor sets the flags first, then the initializer overwrites them
            // with the copied values.
            return new SuppressionAlarmSource() { Name = this.Name?.Clone() as string, IsTrigger = this.IsTrigger?.Clone() as string, IsAlarmOnCheck = this.IsAlarmOnCheck?.Clone() as string, Exclude = this.Exclude?.Clone() as string, };
        }
    }
}
