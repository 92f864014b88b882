/*
 * Carries the user role and model that tree-grid handlers need when querying elements. It can be
 * filled through the constructor or set one property at a time.
 */
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace RenmeNia.Controls.TreeGridForADClientAble
{
    public class ContextData : IContextData
    {
        private ADUsrRole _Role;

        public ADUsrRole Role
        {
            set { _Role = value; }
            get { return _Role; }
        }

        private Model _Model;

        public Model Model
        {
            set { _Model = value; }
            get { return _Model; }
        }

        public ContextData() { }

        public ContextData(ADUsrRole role, Model model)
        {
            Role = role;
            Model = model;
        }

    }
}
