using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Doc;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.ConditionFormatter
{
    /// <summary>
    /// Reads the conditional expressions of suppression groups, such as
    /// FIC100.PV > 50 and TIC200.ALRM[1,2] = "HI".
    /// </summary>
    public static class ExpressionFormatter
    {
        /// <summary>
        /// Longer operators come first, so that "&lt;=" is not read as "&lt;" and "=".
        /// </summary>
        private static readonly KeyValuePair<string, FilterTokenKind>[] Operators =
        {
            new KeyValuePair<string, FilterTokenKind>("<>", FilterTokenKind.NotEqual),
            new KeyValuePair<string, FilterTokenKind>(">=", FilterTokenKind.GreaterOrEqual),
            new KeyValuePair<string, FilterTokenKind>("<=", FilterTokenKind.LesserOrEqual),
            new KeyValuePair<string, FilterTokenKind>("=", FilterTokenKind.Equal),
            new KeyValuePair<string, FilterTokenKind>(">", FilterTokenKind.GreaterThan),
            new KeyValuePair<string, FilterTokenKind>("<", FilterTokenKind.LesserThan),
            new KeyValuePair<string, FilterTokenKind>("(", FilterTokenKind.LeftParenthesis),
            new KeyValuePair<string, FilterTokenKind>(")", FilterTokenKind.RightParenthesis),
        };

        private const string WordDelimiters = "()=<>\"";

        /// <summary>
        /// Adds each tag data reference (TAG.ITEM, TAG.ITEM[n], TAG.ITEM[n,m]) of the formulas to
        /// sources once, in order of first appearance. Throws FormatException on a formula that
        /// cannot be read; projectName is not needed by the formulas.
        /// </summary>
        public static void CollectTagItemFromConditionalExpressions(List<string> formulas, string projectName, ref List<string> sources)
        {
            foreach (string formula in formulas)
            {
                foreach (FilterToken token in Tokenize(formula).Where(IsTagItem))
                {
                    if (!sources.Contains(token.TokenStr))
                    {
                        sources.Add(token.TokenStr);
                    }
                }
            }
        }

        /// <summary>
        /// Operators and parentheses get their own kind; strings, numbers, words and references
        /// are Others.
        /// </summary>
        private static List<FilterToken> Tokenize(string formula)
        {
            var tokens = new List<FilterToken>();
            int depth = 0;
            int i = 0;
            while (i < formula.Length)
            {
                if (char.IsWhiteSpace(formula[i]))
                {
                    i++;
                    continue;
                }
                int start = i;
                FilterTokenKind kind = FilterTokenKind.Others;
                var op = Operators.FirstOrDefault(x => string.CompareOrdinal(formula, i, x.Key, 0, x.Key.Length) == 0);
                if (op.Key != null)
                {
                    kind = op.Value;
                    i += op.Key.Length;
                }
                else if (formula[i] == '"')
                {
                    i = EndOfString(formula, i);
                }
                else
                {
                    i = EndOfWord(formula, i);
                }

                depth += (kind == FilterTokenKind.LeftParenthesis) ? 1 : (kind == FilterTokenKind.RightParenthesis) ? -1 : 0;
                if (depth < 0)
                {
                    throw new FormatException("')' without '(' in: " + formula);
                }
                tokens.Add(new FilterToken(kind, formula.Substring(start, i - start), start, i - start));
            }
            if (depth != 0)
            {
                throw new FormatException("'(' without ')' in: " + formula);
            }
            return tokens;
        }

        /// <summary>
        /// A doubled quote inside a string reads as the end of one string and the start of the
        /// next, which holds no reference either.
        /// </summary>
        private static int EndOfString(string formula, int i)
        {
            int close = formula.IndexOf('"', i + 1);
            if (close < 0)
            {
                throw new FormatException("String not closed in: " + formula);
            }
            return close + 1;
        }

        /// <summary>
        /// An array index in brackets belongs to the word, spaces included.
        /// </summary>
        private static int EndOfWord(string formula, int i)
        {
            while (i < formula.Length && !char.IsWhiteSpace(formula[i]) && WordDelimiters.IndexOf(formula[i]) < 0)
            {
                if (formula[i] == '[')
                {
                    int close = formula.IndexOf(']', i);
                    if (close < 0)
                    {
                        throw new FormatException("'[' without ']' in: " + formula);
                    }
                    i = close;
                }
                i++;
            }
            return i;
        }

        /// <summary>
        /// A word with a dot that is not a number; strings, numbers and bare words are values.
        /// </summary>
        private static bool IsTagItem(FilterToken token)
        {
            double number;
            return token.Kind == FilterTokenKind.Others && token.TokenStr[0] != '"' && token.TokenStr.Contains('.')
                && !double.TryParse(token.TokenStr, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }
    }
}
