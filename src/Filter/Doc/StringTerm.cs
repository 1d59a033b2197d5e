using System;
using System.Collections.Generic;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Doc
{
    /// <summary>
    /// Term matching one attribute against a wildcard pattern; ToString renders it as name =
    /// "pattern".
    /// </summary>
    public class StringTerm : FilterTerm
    {
        /// <summary>
        /// フィルタ属性名
        /// </summary>
        public string AttrName = "";

        /// <summary>
        /// 属性検査文字列
        /// </summary>
        public string AttrPattern = "";

        /// <summary>
        /// コンストラクタ1
        /// </summary>
        public StringTerm(string attrName, string attrValue, List<FilterToken> tokens) : base(tokens)
        {
            this.AttrName = attrName;
            this.AttrPattern = attrValue;
        }

        /// <summary>
        /// コンストラクタ2
        /// </summary>
        public StringTerm() : base() { }

        /// <summary>
        /// クローン作成メソッド
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new StringTerm(this.AttrName, this.AttrPattern, this.tokens);
        }

        /// <summary>
        /// Convert this term to a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            //Escape quotation characters to ""
            string stringValue = AttrPattern.Replace("\"", "\"\"");
            // Quotes inside the pattern are doubled first, so the pattern ab"c is written as
            // "ab""c".
            return GetQuotedString(AttrName) + " = \"" + stringValue + "\"";
        }

        /// <summary>
        /// パターンの文字列を比較する
        /// </summary>
        /// <param name="pattern">パターン</param>
        /// <param name="value">文字列</param>
        /// <returns>maches or not</returns>
        protected bool CompareStringPattern(String pattern, String value)
        {
            // '?' takes exactly one character, '*' takes zero or more, and '\' makes the next
            // character literal. A '\' at the very end stays literal. Example: "a*c" matches "ac"
            // and "abbc"; "a\*" matches only "a*".
            int i = 0;
            for (int j = 0; j < pattern.Length; j++)
            {
                char c = pattern[j];

                if (c == '?')
                {
                    //1文字にマッチ
                    if (i >= value.Length)
                        return false;
                    ++i;
                }
                else if (c == '*')
                {
                    // 連続した * を考慮
                    while (j + 1 < pattern.Length && pattern[j + 1] == '*')
                        ++j;

                    // 最後がアスタリスクならそれ以降はどのような文字列でもマッチする
                    if (j >= pattern.Length - 1)
                        return true;
                    //0文字以上にマッチ
                    while (i < value.Length)
                    {

                        // Tries each split point recursively. The rest of the pattern after '*'
                        // always needs at least one character, so an empty remainder is never
                        // tried.
                        if (CompareStringPattern(pattern.Substring(j + 1), value.Substring(i)))
                            return true;
                        ++i;
                    }

                    return false;
                }
                else
                {
                    if (c == '\\' && j + 1 < pattern.Length)
                    {
                        // パターン文字列内での \ はエスケープ文字
                        ++j;
                        c = pattern[j];
                    }

                    // パターン文字列の文字がマッチしているかを確認
                    if (i >= value.Length)
                        return false;
                    if (c == value[i])
                        ++i;
                    else
                        return false;
                }
            }

            // The match succeeds only when the whole value is consumed, so an empty pattern
            // matches only an empty value.
            return i >= value.Length;
        }


        /// <summary>
        /// operator== is not define, so compare by yourself by this method.
        /// </summary>
        /// <returns>same or not</returns>
        public static bool IsSame(StringTerm term1, StringTerm term2)
        {
            // Ordinal, case-sensitive comparison of name and pattern; tokens are not compared.
            return (term1.AttrName == term2.AttrName) && (term1.AttrPattern == term2.AttrPattern);
        }

        /// <summary>
        /// 属性パターンにマッチするか調べる
        /// </summary>
        /// <param name="pattern">パターン</param>
        /// <param name="value">文字列</param>
        /// <returns>maches or not</returns>
        public bool CompareValuePattern(String pattern, String value)
        {
            return CompareStringPattern(pattern, value);
        }
    }

}
