/*
 * Represents the logical operators and parentheses of a filter expression as FilterTerm items.
 * Both constructors translate between OperatorTermType and FilterTokenKind and append one token
 * whose text comes from ToString, with start 0 and length 0 because it is not taken from parsed
 * text. Not is paired with the NotEqual token kind in both directions. Clone and IsSame depend
 * only on Type.
 */
using System;
namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Doc
{
    /// <summary>
    /// The XmlEnum names give the XML spelling of each operator kind.
    /// </summary>
    public enum OperatorTermType
    {
        /// <summary>
        /// And
        /// </summary>
        [System.Xml.Serialization.XmlEnum("And")]
        And,

        /// <summary>
        /// Or
        /// </summary>
        [System.Xml.Serialization.XmlEnum("Or")]
        Or,

        /// <summary>
        /// NOT
        /// </summary>
        [System.Xml.Serialization.XmlEnum("Not")]
        Not,

        /// <summary>
        /// (
        /// </summary>
        [System.Xml.Serialization.XmlEnum("LeftParenthesis")]
        LeftParenthesis,

        /// <summary>
        /// )
        /// </summary>
        [System.Xml.Serialization.XmlEnum("RightParenthesis")]
        RightParenthesis
    }

    public class OperatorTerm : FilterTerm
    {
        /// <summary>
        /// 演算子の種類
        /// </summary>
        public OperatorTermType Type;

        /// <summary>
        /// 単項演算子の場合はtrue
        /// </summary>
        public bool IsUnary
        {
            // Only Not counts as unary; the parentheses are neither unary nor binary.
            get { return this.Type == OperatorTermType.Not; }
        }

        /// <summary>
        /// 二項演算子の場合はtrue
        /// </summary>
        public bool IsBinary
        {
            get { return this.Type == OperatorTermType.And || this.Type == OperatorTermType.Or; }
        }

        /// <summary>
        /// カッコの場合はtrue
        /// </summary>
        public bool IsParenthesis
        {
            get { return this.Type == OperatorTermType.LeftParenthesis || this.Type == OperatorTermType.RightParenthesis; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OperatorTerm(OperatorTermType type)
        {
            // All five members are handled below, so this And default applies only to values cast
            // from outside the enum.
            FilterTokenKind tokenType = FilterTokenKind.And;

            switch (type)
            {
                case OperatorTermType.And:
                    tokenType = FilterTokenKind.And;
                    break;
                case OperatorTermType.Or:
                    tokenType = FilterTokenKind.Or;
                    break;
                case OperatorTermType.Not:
                    // Not is carried as the NotEqual token kind, and the other constructor maps
                    // NotEqual back to Not, so the round trip holds.
                    tokenType = FilterTokenKind.NotEqual;
                    break;
                case OperatorTermType.LeftParenthesis:
                    tokenType = FilterTokenKind.LeftParenthesis;
                    break;
                case OperatorTermType.RightParenthesis:
                    tokenType = FilterTokenKind.RightParenthesis;
                    break;
            }

            // Type must be set before ToString is called, so the token text matches the operator;
            // Or gives "or".
            this.Type = type;
            this.tokens.Add(new FilterToken(tokenType, this.ToString(), 0, 0));
        }


        /// <summary>
        /// Constructs using filter token kind
        /// </summary>
        /// <param name="kind">filter token kind</param>
        public OperatorTerm(FilterTokenKind kind)
        {
            // Kinds outside the five handled below, such as Equal or GreaterThan, fall back to And
            // while the token keeps the original kind. Equal therefore yields Type And, token kind
            // Equal and text "and".
            OperatorTermType type = OperatorTermType.And;
            switch (kind)
            {
                case FilterTokenKind.And:
                    type = OperatorTermType.And;
                    break;
                case FilterTokenKind.Or:
                    type = OperatorTermType.Or;
                    break;
                case FilterTokenKind.NotEqual:
                    type = OperatorTermType.Not;
                    break;
                case FilterTokenKind.LeftParenthesis:
                    type = OperatorTermType.LeftParenthesis;
                    break;
                case FilterTokenKind.RightParenthesis:
                    type = OperatorTermType.RightParenthesis;
                    break;
            }

            Type = type;
            // As in the other constructor, Type is assigned first so ToString returns the matching
            // text.
            tokens.Add(new FilterToken(kind, this.ToString(), 0, 0));
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OperatorTerm() : base() { }

        /// <summary>
        /// クローンを作成します。
        /// </summary>
        /// <returns>クローン</returns>
        public override object Clone()
        {
            // The clone's single token comes from Type through the first constructor, not from
            // this term's tokens.
            return new OperatorTerm(this.Type);
        }

        /// <summary>
        /// 演算子を文字列表記に変換します。
        /// </summary>
        /// <returns>文字列表記の演算子</returns>
        public override string ToString()
        {
            if (this.Type == OperatorTermType.And)
            {
                return "and";
            }
            else if (this.Type == OperatorTermType.Or)
            {
                return "or";
            }
            else if (this.Type == OperatorTermType.Not)
            {
                return "not";
            }
            else if (this.Type == OperatorTermType.LeftParenthesis)
            {
                return "(";
            }
            else if (this.Type == OperatorTermType.RightParenthesis)
            {
                return ")";
            }

            // Reached only for values outside the declared members, such as a cast integer.
            return "UnknownOperator";
        }

        /// <summary>
        /// operator== is not define, so compare by yourself by this method.
        /// </summary>
        /// <returns>同じかどうか</returns>
        public static bool IsSame(OperatorTerm term1, OperatorTerm term2)
        {
            // Only the operator kind is compared, and tokens are ignored.
            return (term1.Type == term2.Type);
        }
    }
}
