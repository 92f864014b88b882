/*
 * A top-level token takes its search scope from its type: both sub-search kinds map to the
 * sub-search scope, and every other type maps to the from-expression scope. Subclasses may
 * override GetScope.
 */
namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    internal class PreparserToplevelToken : PreparserToken
    {

        #region constructor
        internal PreparserToplevelToken(TokenType tt, int idx, string text = null) : base(tt, idx, text)
        {
        }
        #endregion

        internal virtual FSQLScope GetScope()
        {
            switch (TType)
            {
                case TokenType.SubSearch:
                case TokenType.SubSearchVar:
                    return FSQLScope.SubSearch;
                default:
                    return FSQLScope.FromExpr;
            }
        }
    }
}
