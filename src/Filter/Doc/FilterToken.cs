namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Filter.Doc
{
    /// <summary>
    /// フィルタのXML判定式のトークン列の種別
    /// </summary>
    public enum FilterTokenKind : int
    {
        /// <summary>
        /// 等しい '='
        /// </summary>
        Equal = 0,

        /// <summary>
        /// 丸カッコ開き '('
        /// </summary>
        LeftParenthesis,

        /// <summary>
        /// 丸カッコ閉じ ')'
        /// </summary>
        RightParenthesis,

        /// <summary>
        /// 論理積 'and'
        /// </summary>
        And,

        /// <summary>
        /// 論理和 'or'
        /// </summary>
        Or,

        /// <summary>
        /// その他のトークン (数値、文字列、予約語など)
        /// </summary>
        Others,

        /// <summary>
        /// 等しくない '<>'
        /// </summary>
        NotEqual,

        /// <summary>
        /// 大なり Greater than '>'
        /// </summary>
        GreaterThan,

        /// <summary>
        /// 以上 Greater or equal '>='
        /// </summary>
        GreaterOrEqual,

        /// <summary>
        /// 小なり Lesser than '<'
        /// </summary>
        LesserThan,

        /// <summary>
        /// 以下 Lesser or equal '<='
        /// </summary>
        LesserOrEqual
    }
    /// <summary>
    /// フィルタのXML判定式を字句解析して得られるトークン
    /// </summary>
    public class FilterToken
    {
        /// <summary>
        /// トークンの種類
        /// </summary>
        public FilterTokenKind Kind
        {
            get { return kind; }
        }

        /// <summary>
        /// トークンの種類を表します.
        /// </summary>
        public FilterTokenCategory Category
        {
            // NotEqual counts as a comparison operator, like =, < and >. Only And and Or are
            // binary logical operators. Others and any unlisted value fall to Others.
            get
            {
                switch (kind)
                {
                    case FilterTokenKind.Equal:
                    case FilterTokenKind.NotEqual:
                    case FilterTokenKind.GreaterThan:
                    case FilterTokenKind.GreaterOrEqual:
                    case FilterTokenKind.LesserThan:
                    case FilterTokenKind.LesserOrEqual:
                        return FilterTokenCategory.CompOperator;
                    case FilterTokenKind.LeftParenthesis:
                    case FilterTokenKind.RightParenthesis:
                        return FilterTokenCategory.Parenthesis;
                    case FilterTokenKind.And:
                    case FilterTokenKind.Or:
                        return FilterTokenCategory.BinaryLogicalOperator;
                    default:
                        return FilterTokenCategory.Others;
                }
            }
        }

        /// <summary>
        /// トークンを表す文字列
        /// </summary>
        public string TokenStr
        {
            // TokenStr, StartIndex and Length can be changed later, but Kind is fixed at
            // construction.
            get { return tokenStr; }
            set { tokenStr = value; }
        }

        /// <summary>
        /// XML判定式文字列の中でのトークン開始位置
        /// </summary>
        public int StartIndex
        {
            // Position and length refer to the XML expression string the token came from. Tokens
            // built outside parsing use 0 and 0.
            get { return startIndex; }
            set { startIndex = value; }
        }

        /// <summary>
        /// XML判定式文字列の中でのトークン長さ
        /// </summary>
        public int Length
        {
            get { return strLength; }
            set { strLength = value; }
        }

        /// <summary>
        /// トークンの種類
        /// </summary>
        private FilterTokenKind kind = FilterTokenKind.Others;
        /// <summary>
        /// トークンを表す文字列
        /// </summary>
        private string tokenStr = "";
        /// <summary>
        /// XML判定式文字列の中でのトークン開始位置
        /// </summary>
        private int startIndex;
        /// <summary>
        /// XML判定式文字列の中でのトークン長さ
        /// </summary>
        private int strLength;
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public FilterToken()
        {
        }
        /// <summary>
        /// トークン情報を指定するコンストラクタ
        /// </summary>
        /// <param name="kind">トークンの種類</param>
        /// <param name="tokenStr">トークンを表す文字列</param>
        /// <param name="startIndex">XML判定式文字列の中でのトークン開始位置</param>
        /// <param name="length">XML判定式文字列の中でのトークン長さ</param>
        public FilterToken(
            FilterTokenKind kind,
            string tokenStr,
            int startIndex,
            int length
            )
        {
            // Kind can only be set here. The default constructor leaves it as Others with an empty
            // string.
            this.kind = kind;
            this.tokenStr = tokenStr;
            this.startIndex = startIndex;
            this.strLength = length;
        }
    }
    /// <summary>
    /// Coarse grouping returned by FilterToken.Category.
    /// </summary>
    public enum FilterTokenCategory
    {
        /// <summary>
        /// 演算子
        /// </summary>
        CompOperator,

        /// <summary>
        /// カッコ
        /// </summary>
        Parenthesis,

        /// <summary>
        /// 二項論理演算子
        /// </summary>
        BinaryLogicalOperator,

        /// <summary>
        /// その他
        /// </summary>
        Others
    }
}
