/*
 * Wraps one NamespacePurpose value, and equality compares that value with == only between objects
 * of the identical runtime type, so a subclass instance never equals a plain instance holding the
 * same value.
 */
namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    public class PurposeNamespacePurpose : PurposeBase
    {
        private NamespacePurpose _Purpose;

        internal virtual NamespacePurpose Purpose
        {
            get
            {
                return _Purpose;
            }

            set
            {
                _Purpose = value;
            }
        }

        public PurposeNamespacePurpose(NamespacePurpose purpose)
        {
            Purpose = purpose;
        }

        /// <summary>
        /// The exact type check guarantees the cast below is not null.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null ||
                !obj.GetType().Equals(GetType()))
            {
                return false;
            }

            return Purpose == (obj as PurposeNamespacePurpose).Purpose;
        }

        /// <summary>
        /// The hash follows Purpose alone, matching what Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return Purpose.GetHashCode();
        }
    }
}
