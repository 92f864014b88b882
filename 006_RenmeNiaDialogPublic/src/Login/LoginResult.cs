/*
 * Carries the outcome of a login back to its caller: whether to log out, the model involved, and
 * whether the step was cancelled. These are three independently settable properties with no logic
 * of their own.
 */
using RenmeNia.API.srv;

namespace RenmeNia.Dialog.Public.Login
{
    public class LoginResult
    {

        private bool _DoLogout;

        private Model _Model;

        private bool _Cancel;

        public virtual bool DoLogout
        {
            get
            {
                return this._DoLogout;
            }
            set
            {
                this._DoLogout = value;
            }
        }

        public virtual Model Model
        {
            get
            {
                return this._Model;
            }
            set
            {
                this._Model = value;
            }
        }

        public virtual bool Cancel
        {
            get
            {
                return this._Cancel;
            }
            set
            {
                this._Cancel = value;
            }
        }
    }
}
