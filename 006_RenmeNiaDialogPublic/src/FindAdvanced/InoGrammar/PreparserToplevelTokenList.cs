using RenmeNia.API.srv;
using RenmeNia.Nls;
using System.Collections.Generic;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{

    internal class PreparserToplevelTokenList : PreparserTokenList
    {
        #region constructor
        internal PreparserToplevelTokenList(Model mdl) : base(mdl)
        {
        }
        #endregion constructor

        /// <summary>
        /// Tries advanced search first, then sub-search; text neither recognises is kept as a
        /// comment token, so every call adds exactly one token.
        /// </summary>
        internal void AddSearchToken(int idx, string text)
        {
            PreparserToken token = PreparserAdvSearchToken.Get(this, idx, text);
            if (token == null)
                token = PreparserSubSearchToken.Get(this, idx, text);
            if (token == null)
                token = new PreparserCommentToken(this, idx, text);
            Add(token);
        }

        /// <summary>
        /// Flattens the child tokens of every advanced search token; the cast throws if a child is
        /// not a search expression token.
        /// </summary>
        internal List<PreparserSearchExprToken> GetSearchExprTokenList()
        {
            List<PreparserSearchExprToken> list = new List<PreparserSearchExprToken>();
            foreach (PreparserToken token in this)
            {
                if (token is PreparserAdvSearchToken ast)
                {
                    foreach (PreparserToken subSearchToken in ast.ChildTokens)
                        list.Add((PreparserSearchExprToken)subSearchToken);
                }
            }
            return list;
        }

        /// <summary>
        /// Non-comment tokens must alternate between executable and non-executable, starting with an
        /// executable one; two of a kind in a row is a syntax error at the second. Comment
        /// tokens are skipped entirely.
        /// </summary>
        internal void UpdateErrors()
        {
            ClearError();
            bool isComment = true;
            for (int i = 0; i < this.Count; i++)
            {
                PreparserToken token = this[i];
                if (token.TType != PreparserToken.TokenType.Comment)
                {
                    bool eType = !(token is IExecutableToken);
                    // isComment starts true, so a non-executable token first in line is rejected, as
                    // is a token right after another of its kind.
                    if (isComment & eType || ! isComment & !eType)
                    { SetError(NlsErr.FindAdvancedSyntaxError, token.Idx); return; }
                    isComment = eType;
                    IExecutableToken et = token as IExecutableToken;
                    // Stops at the first executable token carrying its own error and reports that
                    // error and position.
                    if (et is not null)
                        if (et.ErrorPos != -1)
                        { SetError(et.ErrorText, et.ErrorPos); return; }
                }
            }
        }
    }
}
