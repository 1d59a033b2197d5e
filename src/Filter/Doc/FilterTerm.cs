/*
 * Base for the terms of a filter expression, which keep the tokens they were parsed from and can
 * be cloned and compared. XmlInclude registers the five term kinds so XML serialization can handle
 * any of them through a FilterTerm member. The token list is not serialized, so a term read back
 * from XML has an empty list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Doc
{
    [XmlInclude(typeof(ConstTerm)),
     XmlInclude(typeof(TimeTerm)),
     XmlInclude(typeof(StringTerm)),
     XmlInclude(typeof(NumericTerm)),
     XmlInclude(typeof(OperatorTerm))]
    public abstract class FilterTerm : System.ICloneable
    {
        #region ABSTRACT DEFINITION
        abstract public object Clone();
        #endregion

        #region COMMON METHTOD
        /// <summary>
        /// The return value tells whether a comparison was made, and isSame holds its result.
        /// Different runtime types give isSame false with true returned; this exact-type check is
        /// also what lets each cast of term2 below succeed. A type outside the five kinds returns
        /// false. The instance itself is not used.
        /// </summary>
        public bool IsSame(FilterTerm term1, FilterTerm term2, out bool isSame)
        {
            if (term1.GetType() != term2.GetType())
            {
                isSame = false;
                return true;
            }

            ConstTerm constTerm1 = term1 as ConstTerm;
            if (constTerm1 != null)
            {
                isSame = ConstTerm.IsSame(constTerm1, (ConstTerm)term2);
                return true;
            }

            StringTerm stringTerm1 = term1 as StringTerm;
            if (stringTerm1 != null)
            {
                isSame = StringTerm.IsSame(stringTerm1, (StringTerm)term2);
                return true;
            }

            NumericTerm numericTerm1 = term1 as NumericTerm;
            if (numericTerm1 != null)
            {
                isSame = NumericTerm.IsSame(numericTerm1, (NumericTerm)term2);
                return true;
            }

            TimeTerm timeTerm1 = term1 as TimeTerm;
            if (timeTerm1 != null)
            {
                isSame = TimeTerm.IsSame(timeTerm1, (TimeTerm)term2);
                return true;
            }

            OperatorTerm operatorTerm1 = term1 as OperatorTerm;
            if (operatorTerm1 != null)
            {
                isSame = OperatorTerm.IsSame(operatorTerm1, (OperatorTerm)term2);
                return true;
            }

            isSame = false;
            return false;
        }

        /// <summary>
        /// Called on controls to return Token with a space in it surrounded with quotation marks
        /// </summary>
        /// <param name="src">String passed from control</param>
        /// <returns>Returns the string inside quotations</returns>
        public static string GetQuotedString(string src)
        {
            // Only a value with a space is quoted, and its quotes are doubled first: a "b" c
            // becomes "a ""b"" c". A value without a space comes back unchanged.
            if (src.Contains(" "))
            {
                src = src.Replace("\"", "\"\"");
                return "\"" + src + "\"";
            }
            return src;
        }
        #endregion


        #region ACCESSOR METHOD
        public List<FilterToken> GetTokens()
        {
            // The term's own list is returned, so a caller's changes reach the term.
            return tokens;
        }
        public FilterToken GetToken(int index)
        {
            // Only indexes past the end yield null: with 2 tokens, index 2 gives 1 < 2 and returns
            // null.
            if (tokens == null || tokens.Count - 1 < index)
            {
                return null;
            }
            return tokens[index];
        }
        #endregion

        #region member
        [XmlIgnore]
        protected List<FilterToken> tokens = new List<FilterToken>();
        #endregion

        #region CONSTRUCTOR
        protected FilterTerm(List<FilterToken> tokens)
        {
            // The list is copied so later changes to the caller's list do not reach the term; a
            // null argument makes this copy throw ArgumentNullException.
            this.tokens = new List<FilterToken>(tokens);
        }
        protected FilterTerm() { }
        #endregion
    }
}
