/*
 * Gathers the spellings used by the query language as string constants. These are the keywords,
 * the property comparison operators, the bracket and colon symbols, the value words and the names
 * of grammar terms. Values such as "Logical Operator" or "NonTermPropQuery" are names, not words a
 * query would contain. Operators collects the comparison spellings into one list that can be
 * enumerated.
 */
namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    using System.Collections.Generic;

    class FSQLStrings
    {
        /// <summary>
        /// Keywords that join whole queries. FSQLShell decides on subtraction by token type rather
        /// than by comparing against these strings.
        /// </summary>
        internal const string KeywordUnion = "UNION";
        internal const string KeywordExcept = "EXCEPT";

        internal const string KeywordSelect = "SELECT";
        internal const string KeywordFrom = "FROM";
        internal const string KeywordCollect = "COLLECT";
        internal const string KeywordNavigate = "NAVIGATE";

        /// <summary>
        /// A two-word keyword, with SELECT and FROM separated by exactly one space.
        /// </summary>
        internal const string KeywordSelectFrom = "SELECT FROM";
        internal const string KeywordWhere = "WHERE";
        internal const string KeywordColon = ":";
        internal const string KeywordElements = "ELEMENTS";

        internal const string KeywordAnd = "AND";
        internal const string KeywordOr = "OR";
        internal const string KeywordTrue = "TRUE";
        internal const string KeywordFalse = "FALSE";

        internal const string TermStereotype = "Stereotype";
        internal const string TermMetaclass = "Metaclass";
        internal const string TermProfile = "Profile";
        internal const string NonTermLogOp = "Logical Operator";
        internal const string NonTermWhereExp = "Where Expression";
        internal const string NonTermCombQuery = "Combined Query";

        // !!!Property - WHERE розділ
        internal const string NonTermPropQuery = "NonTermPropQuery";
        /// <summary>
        /// Names for the property part of a WHERE clause: the property name, the operator, and
        /// integer or string values.
        /// </summary>
        internal const string TermPropName = "TermPropName";
        internal const string KeywordSpec = "SPECIFICATIONS";
        internal const string NonTermPropNameExpr = "NonTermPropNameExpr";
        internal const string NonTermPropOpExpr = "NonTermPropOpExpr";
        internal const string NonTermBinaryOp = "NonTermBinaryOp";
        internal const string NonTermUnaryOp = "NonTermUnaryOp";
        internal const string NonTermPropValue = "NonTermPropValue";
        internal const string TermPropValInteger = "TermIntegerValue";
        internal const string TermPropValString = "TermStringValue";

        // !!!Sub - WHERE розділ
        internal const string NonTermSubSelectQuery = "NonTermSubSelectQuery";
        /// <summary>
        /// Names for sub-select expressions inside a WHERE clause.
        /// </summary>
        internal const string NonTermSubSelectWhereExpr = "NonTermSubSelectWhereExpr";
        internal const string NonTermSubSelectOpExpr = "NonTermSubSelectOpExpr";
        internal const string NonTermSubSelectOp = "NonTermSubSelectOp";

        // !!!Collect
        internal const string NonTermCollectQuery = "NonTermCollectQuery";
        /// <summary>
        /// Names for the COLLECT query and its view classifier expressions.
        /// </summary>
        internal const string NonTermViewClassifier = "NonTermViewClassifier";
        internal const string NonTermViewClassifierExpr = "NonTermViewClassifierExpr";

        // !!! Property op
        internal const string PropOpEqual = "=";
        internal const string PropOpNotEqual = "<>";
        internal const string PropOpLess = "<";
        internal const string PropOpLessEqual = "<=";
        internal const string PropOpGreater = ">";
        internal const string PropOpGreaterEqual = ">=";
        /// <summary>
        /// Several operators span two or three words, such as NOT LIKE and IS NOT DEFAULT, each
        /// with single spaces between the words.
        /// </summary>
        internal const string PropOpLike = "LIKE";
        internal const string PropOpNotLike = "NOT LIKE";
        internal const string PropOpContains = "CONTAINS";
        internal const string PropOpRegExp = "REGEXP";
        internal const string PropOpNotRegExp = "NOT REGEXP";
        internal const string PropOpIsNull = "IS NULL";
        internal const string PropOpIsNotNull = "IS NOT NULL";
        internal const string PropOpIsDefault = "IS DEFAULT";
        internal const string PropOpIsNotDefault = "IS NOT DEFAULT";

        // Comment
        internal const string LineComment = "Line Comment";
        /// <summary>
        /// Brackets are kept as keyword constants next to the line comment name.
        /// </summary>
        internal const string KeywordOpenBracket = "(";
        internal const string KeywordCloseBracket = ")";

        // Property Values
        internal const string PropValToday = "TODAY";
        /// <summary>
        /// Value words for property comparisons, written as single tokens; CURRENT_USER uses an
        /// underscore instead of a space.
        /// </summary>
        internal const string PropValUser = "CURRENT_USER";

        /// <summary>
        /// Holds all 15 PropOp constants. IS DEFAULT and IS NOT DEFAULT come before IS NULL and IS
        /// NOT NULL here, unlike their order of declaration above. The field is static and not
        /// read-only.
        /// </summary>
        internal static List<string> Operators = new List<string>
        {
            PropOpEqual, PropOpNotEqual, PropOpLess, PropOpLessEqual, PropOpGreater, PropOpGreaterEqual, PropOpLike, PropOpNotLike,
            PropOpContains, PropOpRegExp, PropOpNotRegExp, PropOpIsDefault, PropOpIsNotDefault, PropOpIsNull, PropOpIsNotNull
        };
    }
}
