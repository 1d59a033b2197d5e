using System;
using System.Text;
using System.Collections.Generic;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Doc
{
    /// <summary>
    /// The XmlEnum names fix the serialized text. None has no XmlEnum, so it is written by its
    /// member name.
    /// </summary>
    public enum NumericOperatorType
    {
        /// <summary>
        /// なし
        /// </summary>
        None,

        /// <summary>
        /// Equal
        /// </summary>
        [System.Xml.Serialization.XmlEnum("Equal")]
        Equal,

        /// <summary>
        /// Greater than
        /// </summary>
        [System.Xml.Serialization.XmlEnum("GreaterThan")]
        GreaterThan,

        /// <summary>
        /// Greater or Equal
        /// </summary>
        [System.Xml.Serialization.XmlEnum("GreaterOrEqual")]
        GreaterOrEqual,

        /// <summary>
        /// Lesser than
        /// </summary>
        [System.Xml.Serialization.XmlEnum("LesserThan")]
        LesserThan,

        /// <summary>
        /// Lesser or Equal
        /// </summary>
        [System.Xml.Serialization.XmlEnum("LesserOrEqual")]
        LesserOrEqual
    }

    /// <summary>
    /// Term comparing one attribute against one or more numeric bounds; ToString joins the bounds
    /// with "and".
    /// </summary>
    public class NumericTerm : FilterTerm
    {
        /// <summary>
        /// フィルタ属性名
        /// </summary>
        public string AttrName = "";

        /// <summary>
        /// Compare info list
        /// </summary>
        public List<NumericTermCompareInfo> CompareInfoList;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NumericTerm(string attrName, NumericOperatorType type, byte attrValue,
                            List<FilterToken> tokens) : base(tokens)
        {
            this.AttrName = attrName;
            // The constructor always creates exactly one compare entry, holding the value as a
            // boxed byte. Further bounds have to be added to CompareInfoList afterwards.
            NumericTermCompareInfo info = new NumericTermCompareInfo();
            info.OperatorType = type;
            info.Value = attrValue;
            CompareInfoList = new List<NumericTermCompareInfo>();
            CompareInfoList.Add(info);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NumericTerm() : base() { }

        /// <summary>
        /// クローン作成メソッド
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Every compare entry is copied with its boxed byte or int value. The list must be
            // non-empty.
            NumericTerm clone = new NumericTerm(this.AttrName, CompareInfoList[0].OperatorType, 0, this.tokens);
            clone.CompareInfoList = CompareInfoList.ConvertAll(x => new NumericTermCompareInfo(x.OperatorType, x.Value));
            return clone;
        }

        /// <summary>
        /// Convert this term to a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            // Several entries are parenthesized so the range reads as one unit. For example,
            // entries >= 10 and < 20 give ( name >= 10 and name < 20 ), where name is the quoted
            // attribute name.
            if (CompareInfoList.Count > 1)
            {
                builder.Append("( ");
            }
            for (int i = 0; i < CompareInfoList.Count; i++)
            {
                if (i > 0)
                {
                    builder.Append(" and ");
                }

                builder.Append(GetQuotedString(AttrName));

                // None, or any other value, appends no operator text, so the name is followed
                // directly by the value.
                if (CompareInfoList[i].OperatorType == NumericOperatorType.Equal)
                {
                    builder.Append(" = ");
                }
                else if (CompareInfoList[i].OperatorType == NumericOperatorType.GreaterThan)
                {
                    builder.Append(" > ");
                }
                else if (CompareInfoList[i].OperatorType == NumericOperatorType.GreaterOrEqual)
                {
                    builder.Append(" >= ");
                }
                else if (CompareInfoList[i].OperatorType == NumericOperatorType.LesserThan)
                {
                    builder.Append(" < ");
                }
                else if (CompareInfoList[i].OperatorType == NumericOperatorType.LesserOrEqual)
                {
                    builder.Append(" <= ");
                }

                // Value must be non-null here.
                builder.Append(CompareInfoList[i].Value.ToString());
            }

            if (CompareInfoList.Count > 1)
            {
                builder.Append(" )");
            }

            return builder.ToString();
        }

        /// <summary>
        /// operator== is not define, so compare by yourself by this method.
        /// </summary>
        /// <returns>same or not</returns>
        public static bool IsSame(NumericTerm term1, NumericTerm term2)
        {
            if (term1.AttrName != term2.AttrName)
            {
                return false;
            }
            // Entries are compared pairwise in order, so the same bounds listed in a different
            // order do not count as the same.
            if (term1.CompareInfoList.Count != term2.CompareInfoList.Count)
            {
                return false;
            }
            for (int i = 0; i < term1.CompareInfoList.Count; i++)
            {
                if (false == NumericTermCompareInfo.IsSame(term1.CompareInfoList[i], term2.CompareInfoList[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// One operator and value pair. Value is held as object so that either a byte or an int fits,
    /// and this affects equality.
    /// </summary>
    public class NumericTermCompareInfo
    {
        /// <summary>
        /// Comparer
        /// </summary>
        public NumericOperatorType OperatorType;
        /// <summary>
        /// (object)value[byte or int]
        /// </summary>
        public object Value;
        /// <summary>
        /// Defalut constrctor for XmlSerialization
        /// </summary>
        public NumericTermCompareInfo()
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="operatorType"></param>
        /// <param name="value">(byte or int)</param>
        public NumericTermCompareInfo(NumericOperatorType operatorType, object value)
        {
            OperatorType = operatorType;
            Value = value;
        }
        /// <summary>
        /// operator== is not define, so compare by yourself by this method.
        /// </summary>
        /// <param name="info1"></param>
        /// <param name="info2"></param>
        /// <returns>same or not</returns>
        public static bool IsSame(NumericTermCompareInfo info1, NumericTermCompareInfo info2)
        {
            // Equals on boxed values also compares their types: a byte 5 and an int 5 are not the
            // same. info1.Value must not be null.
            return (info1.OperatorType == info2.OperatorType) && info1.Value.Equals(info2.Value);
        }
    }

    /// <summary>
    /// Daily time window given as hours and minutes. The fields are read as UTC clock times,
    /// because GetStartEndTime builds them from DateTime.UtcNow.
    /// </summary>
    public  class TimeTerm : FilterTerm
    {
        /// <summary>
        /// フィルタ属性名
        /// </summary>
        public string AttrName = "";

        /// <summary>
        /// 開始時
        /// </summary>
        public int StartHour;

        /// <summary>
        /// 開始分
        /// </summary>
        public int StartMin;

        /// <summary>
        /// 終了時
        /// </summary>
        public int EndHour;

        /// <summary>
        /// 終了分
        /// </summary>
        public int EndMin;

        /// <summary>
        /// 前回の日付判定時の開始時間
        /// </summary>
        private DateTime lastEvalStartTime = DateTime.MinValue;

        /// <summary>
        /// 前回の日付判定時の終了時間
        /// </summary>
        private DateTime lastEvalEndTime = DateTime.MinValue;

        /// <summary>
        /// コンストラクタ1
        /// </summary>
        public TimeTerm(string attrName, int startHour, int startMin, int endHour, int endMin, List<FilterToken> tokens)
            : base(tokens)
        {
            this.AttrName = attrName;
            this.StartHour = startHour;
            this.StartMin = startMin;
            this.EndHour = endHour;
            this.EndMin = endMin;
        }

        /// <summary>
        /// コンストラクタ2
        /// </summary>
        public TimeTerm() : base() { }

        /// <summary>
        /// クローン作成メソッド
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new TimeTerm(this.AttrName, this.StartHour, this.StartMin, this.EndHour, this.EndMin, this.tokens);
        }

        /// <summary>
        /// Convert this term to a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The computed times have Kind Unspecified, which ToLocalTime treats as UTC, so the
            // rendered times are in the local zone.
            DateTime startTime;
            DateTime endTime;
            this.GetStartEndTime(out startTime, out endTime);

            //convert UTC to Local time
            startTime = startTime.ToLocalTime();
            endTime = endTime.ToLocalTime();

            // Hours are not padded but minutes are: a local window from 7:05 to 19:30 renders as
            // name = 7:05-19:30.
            return string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                "{0} = {1}:{2:00}-{3}:{4:00}",
                GetQuotedString(AttrName), startTime.Hour, startTime.Minute, endTime.Hour, endTime.Minute);
        }

        /// <summary>
        /// 基準時刻から見て日付判定が変化したかどうか
        /// </summary>
        public bool IsDateChanged
        {
            get
            {
                DateTime currentStartTime;
                DateTime currentEndTime;
                this.GetStartEndTime(out currentStartTime, out currentEndTime);

                // True whenever the window computed for the current moment differs from the stored
                // one, comparing exact DateTime values.
                if (lastEvalStartTime != currentStartTime || lastEvalEndTime != currentEndTime)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// 基準時刻の次に条件が変化し得る時刻を返す
        /// </summary>
        public DateTime NextUpdateTime
        {
            get
            {
                DateTime currentStartTime;
                DateTime currentEndTime;
                this.GetStartEndTime(out currentStartTime, out currentEndTime);

                // The window start moves at most once a day, so the next possible change is 24
                // hours after the current start.
                return currentStartTime + new TimeSpan(1, 0, 0, 0); //start + 24h
            }
        }

        /// <summary>
        /// operator== is not define, so compare by yourself by this method.
        /// </summary>
        /// <returns>same or not</returns>
        public static bool IsSame(TimeTerm term1, TimeTerm term2)
        {
            // Compares only the configured hours and minutes; the computed window and the tokens
            // are ignored.
            return (term1.AttrName == term2.AttrName) &&
            (term1.StartHour == term2.StartHour) && (term1.StartMin == term2.StartMin) &&
            (term1.EndHour == term2.EndHour) && (term1.EndMin == term2.EndMin);
        }

        /// <summary>
        /// 開始時刻と終了時刻を取得する
        /// </summary>
        protected void GetStartEndTime(out DateTime startTime, out  DateTime endTime)
        {
            // Yields the window that contains now or started most recently before it. Hours must
            // be 0-23 and minutes 0-59, or the DateTime constructor throws
            // ArgumentOutOfRangeException.
            TimeSpan tmSpan24h = new TimeSpan(1, 0, 0, 0);

            DateTime currentTime = DateTime.UtcNow;
            startTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day,
                                        StartHour, StartMin, 0, 0);
            // A start later than now today means the current window started yesterday.
            if (currentTime < startTime)
            {
                startTime = startTime - tmSpan24h;
            }
            endTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day,
                                        EndHour, EndMin, 0, 0);

            // An end before the start means the window crosses midnight. For 22:00-06:00 at 23:00,
            // this gives today 22:00 to tomorrow 06:00.
            if (endTime < startTime)
            {
                endTime = endTime + tmSpan24h;
            }

            //開始から終了まで24h以上ある場合は、終了を１日戻す
            TimeSpan tmSpanStartEnd = new TimeSpan(endTime.Ticks - startTime.Ticks);

            // Pulls back an end lying more than 24 hours after a start that was moved to
            // yesterday. For 10:00-12:00 at 09:00, this gives yesterday 10:00 to yesterday 12:00.
            // A span of exactly 24 hours is kept.
            if (tmSpan24h < tmSpanStartEnd)
            {
                endTime = endTime - tmSpan24h;
            }
        }
    }
}
