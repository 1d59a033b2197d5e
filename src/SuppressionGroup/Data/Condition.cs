using System;
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.SuppressionGroup.Data
{
    /// <summary>
    /// Class for condition of the suppression
    /// </summary>
    [Serializable, XmlRoot(ElementName = "Condition")]
    public class Condition
    {
        /// <summary>
        /// Char constant
        /// </summary>
        private const string CR = "\r";

        /// <summary>
        /// Char constant
        /// </summary>
        private const string LF = "\n";

        /// <summary>
        /// Char constant
        /// </summary>
        private const string TAB = "\t";

        /// <summary>
        /// Maximum length for the formula name
        /// </summary>
        public const int MAX_BYTE_LENGTH_CONDITION = 400;

        /// <summary>
        /// Maximum length for the comment name
        /// </summary>
        public const int MAX_BYTE_LENGTH_COMMENT = 24;

        /// <summary>
        /// Formula for the condition
        /// </summary>
        [XmlAttribute(AttributeName = "Formula")]
        public string Formula { get; set; }

        /// <summary>
        /// Comment for the condition
        /// </summary>
        [XmlAttribute(AttributeName = "Comment")]
        public string Comment { get; set; }

        /// <summary>
        /// Duplicate
        /// </summary>
        /// <returns></returns>
        public Condition Clone()
        {
            // Deep copy of both strings; a null Formula or Comment stays null.
            return new Condition() { Formula = this.Formula?.Clone() as string, Comment = this.Comment?.Clone() as string };
        }

        /// <summary>
        /// Method for removing new line and tab in a string
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static string RemoveCRLFTAB(string condition)
        {
            // Throws on a null condition; callers pass each stored formula, so conditions need a
            // non-null Formula.
            return condition.Replace(CR, string.Empty).Replace(LF, string.Empty).Replace(TAB, string.Empty);
        }
    }


    /// <summary>
    /// Class for Tag.item information on Condition of the suppression
    /// </summary>
    [Serializable, XmlRoot(ElementName = "Source")]
    public class ConditionCheckSource
    {
        /// <summary>
        /// Enum definition for index to Tag.item
        /// </summary>
        enum TagItemIndex
        {
            /// <summary>
            /// Position of each part after splitting "TAG.ITEM[1,2]" on '.', '[' and ','.
            /// </summary>
            TAG_NAME = 0,
            ITEM_NAME = 1,
            ARRAY1 = 2,
            ARRAY2 = 3,
        }

        /// <summary>
        /// Tag for the alarm
        /// </summary>
        [XmlAttribute(AttributeName = "tag")]
        public string tag { get; set; }

        /// <summary>
        /// Item for the alarm
        /// </summary>
        [XmlAttribute(AttributeName = "item")]
        public string item { get; set; }

        /// <summary>
        /// Array information for the alarm
        /// </summary>
        [XmlAttribute(AttributeName = "array1")]
        public string array1 { get; set; }

        /// <summary>
        /// Array2 information for the alarm
        /// </summary>
        [XmlAttribute(AttributeName = "array2")]
        public string array2 { get; set; }

        /// <summary>
        /// Dulicate
        /// </summary>
        /// <returns></returns>
        public ConditionCheckSource Clone()
        {
            return new ConditionCheckSource() { tag = this.tag?.Clone() as string, item = this.item?.Clone() as string, array1 = this.array1?.Clone() as string, array2 = this.array2?.Clone() as string, };
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ConditionCheckSource()
        {
            this.tag = string.Empty;
            this.item = string.Empty;
            this.array1 = string.Empty;
            this.array2 = string.Empty;
        }

        /// <summary>
        /// Parameter constructor
        /// </summary>
        /// <param name="param"></param>
        public ConditionCheckSource(string[] param)
        {
            // Missing trailing parts are not set here, so they stay null rather than empty as in
            // the default constructor.
            if (param.Length > (int)TagItemIndex.ARRAY2)
            {
                // Each part is trimmed, so "TAG.ITEM[1, 2]" stores array2 as "2".
                this.array2 = param[(int)TagItemIndex.ARRAY2].Trim();
            }

            if (param.Length > (int)TagItemIndex.ARRAY1)
            {
                this.array1 = param[(int)TagItemIndex.ARRAY1].Trim();
            }

            if (param.Length > (int)TagItemIndex.ITEM_NAME)
            {
                this.item = param[(int)TagItemIndex.ITEM_NAME].Trim();
            }

            if (param.Length > (int)TagItemIndex.TAG_NAME)
            {
                this.tag = param[(int)TagItemIndex.TAG_NAME].Trim();
            }

        }

    }

}
