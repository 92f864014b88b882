/*
 * Purpose of kind PropertyValue built either from a K_VATTR value or from an MM2TypedElement,
 * never both. The element constructor sets VAttr to 0, and the attribute constructor leaves the
 * element null. Equality and hash combine the two, while the inherited Purpose is not compared
 * because both constructors fix it to PropertyValue.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;

namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    public class PurposePropertyValue : PurposeNamespacePurpose
    {
        /// <summary>
        /// Get-only, so only the element constructor assigns it, and it stays null after the
        /// attribute constructor.
        /// </summary>
        internal MM2TypedElement Mm2TypedElement { get; }

        private K_VATTR _VAttr;

        internal virtual K_VATTR VAttr
        {
            get
            {
                return _VAttr;
            }

            set
            {
                _VAttr = value;
            }
        }

        public PurposePropertyValue(K_VATTR vattr) : base(NamespacePurpose.PropertyValue)
        {
            VAttr = vattr;
        }

        public PurposePropertyValue(MM2TypedElement mm2TypedElement) : base(NamespacePurpose.PropertyValue)
        {
            VAttr = 0;
            Mm2TypedElement = mm2TypedElement;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }

            var purposePropertyValue = obj as PurposePropertyValue;

            // Check attribute value.
            if (purposePropertyValue == null)
            {
                return false;
            }
            if (VAttr != purposePropertyValue.VAttr)
            {
                return false;
            }

            // Check type.
            if (Mm2TypedElement == null)
            {
                // Once VAttr matched, two instances without an element count as equal.
                return purposePropertyValue.Mm2TypedElement == null;
            }
            return Mm2TypedElement.Equals(purposePropertyValue.Mm2TypedElement);
        }

        public override int GetHashCode()
        {
            // Hash value of attribute value.
            var hashCode = VAttr.GetHashCode();

            // Hash value of type.
            if (Mm2TypedElement != null)
            {
                // Adding the element hash keeps equal objects on equal hashes, since Equals checks
                // both VAttr and the element.
                hashCode += Mm2TypedElement.GetHashCode();
            }

            return hashCode;
        }
    }
}
