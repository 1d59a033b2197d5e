using System;
using System.Collections.Generic;
using System.Globalization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Doc
{
    /// <summary>
    /// A boolean literal term; Value comes from the first token.
    /// </summary>
    public class ConstTerm : FilterTerm
    {
        public bool Value;

        public ConstTerm(List<FilterToken> tokens)
            : base(tokens)
        {
            bool BoolValue;
            // A missing or non-boolean first token leaves Value at false while the tokens are
            // still kept.
            if (tokens == null || tokens.Count < 1 || !Boolean.TryParse(tokens[0].TokenStr, out BoolValue))
            {
                return;
            }
            this.Value = BoolValue;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public ConstTerm() { }
        public override object Clone()
        {
            // Value is copied too: a term read back from XML has no tokens to parse it from.
            return new ConstTerm(this.tokens) { Value = this.Value };
        }

        public override string ToString()
        {
            return (this.Value).ToString(CultureInfo.CurrentCulture);
        }
        //static process
        public static bool IsSame(ConstTerm term1, ConstTerm term2)
        {
            // Compares only Value; the tokens are ignored.
            return term1.Value == term2.Value;
        }
    }
}
