/*
 * Requirement-for-create purpose tied to one MMMenuItem. Equality and hash depend only on that
 * menu item, because the constructor fixes the inherited Purpose to RequirementForCreate for every
 * instance.
 */
using RenmeNia.API.icw2meta;

namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    public class PurposeRequirementForCreate : PurposeNamespacePurpose
    {
        private MMMenuItem _MenuItem;

        internal virtual MMMenuItem MenuItem
        {
            get
            {
                return _MenuItem;
            }

            set
            {
                _MenuItem = value;
            }
        }

        public PurposeRequirementForCreate(MMMenuItem menuItem)
          : base(NamespacePurpose.RequirementForCreate)
        {
            // Writes the field directly, so an override of the MenuItem setter is not called
            // during construction.
            _MenuItem = menuItem;
        }

        public override bool Equals(object obj)
        {
            if (obj == null ||
                !obj.GetType().Equals(GetType()))
            {
                return false;
            }
            return MenuItem.Equals((obj as PurposeRequirementForCreate).MenuItem);
        }

        public override int GetHashCode()
        {
            return MenuItem.GetHashCode();
        }

    }
}
