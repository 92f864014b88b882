/*
 * Abstract token list tied to the model it was built for, which records at most one syntax error.
 */
using RenmeNia.API.srv;
using RenmeNia.Nls;
using System.Collections.Generic;

namespace RenmeNia.Dialog.Public.FindAdvanced.InoGrammar
{
    internal abstract class PreparserTokenList : List<PreparserToken>
    {
        internal Model RefModel { get; private set; }

        #region constructor

        internal PreparserTokenList(Model mdl)
        {
            this.RefModel = mdl;
        }

        #endregion constructor

        internal void AddToken(PreparserToken token)
        {
            // The back reference is set before the token is added, and plain List.Add calls skip
            // this step.
            token.TokenList = this;
            this.Add(token);
        }

        #region Error Handling

        internal int ErrorPos { get; private set; } = -1;
        internal string ErrorText { get; private set; } = null;

        protected void ClearError()
        {
            this.ErrorText = null;
            this.ErrorPos = -1;
        }

        internal void SetError(string error, int pos)
        {
            // Keeps the earliest error: with ErrorPos at 10, a call for position 4 replaces it and
            // a call for 12 is ignored. An ErrorPos of -1 means no error has been recorded yet.
            if (this.ErrorPos == -1 || pos < this.ErrorPos)
            {
                this.ErrorText = error;
                this.ErrorPos = pos;
            }
        }

        #endregion Error Handling
    }
}
