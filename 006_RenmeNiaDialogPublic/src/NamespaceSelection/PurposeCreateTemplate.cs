/*
 * Wraps one MMCreateTemplate as a selection purpose whose equality and hash follow the wrapped
 * template, so two purposes built for equal templates match each other.
 */
using RenmeNia.API.icw2meta;

namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    public class PurposeCreateTemplate : PurposeBase
    {
        private MMCreateTemplate _Template;

        internal virtual MMCreateTemplate Template
        {
            get
            {
                return _Template;
            }

            set
            {
                _Template = value;
            }
        }

        public PurposeCreateTemplate(MMCreateTemplate tmpl)
        {
            Template = tmpl;
        }

        /// <summary>
        /// Requires the exact same runtime type, and a null Template makes the result false for
        /// every argument, this instance included.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null ||
                !obj.GetType().Equals(GetType()))
            {
                return false;
            }
            if (Template == null)
            {
                return false;
            }
            return Template.Equals((obj as PurposeCreateTemplate).Template);
        }

        /// <summary>
        /// With no template, falls back to the identity-based hash from object.
        /// </summary>
        public override int GetHashCode()
        {
            if (Template == null)
            {
                return base.GetHashCode();
            }
            return Template.GetHashCode();
        }
    }
}
