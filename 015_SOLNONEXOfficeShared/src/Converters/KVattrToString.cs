namespace SOLNONEX.Office.Shared.Converters {
    public class KVattrToString {

        /// <summary>
        /// returns the property name of the <code>ELNamedElement</code> for the name.
        /// </summary>
        /// <value>The name of the el named element.</value>
        public static string ElNamedElementName {
            get { return "ELNamedElement_Name"; }
        }

        /// <summary>
        /// returns the property name of the <code>MERequirement</code> for the ReqIndex.
        /// </summary>
        /// <value>The req index.</value>
        public static string ReqIndexHierarchy {
            get { return "MERequirement_ReqIndexHierarchy"; }
        }

        /// <summary>
        /// returns the property name of the <code>MERequirement</code> for the ReqId.
        /// </summary>
        /// <value>The req id.</value>
        public static string ReqId {
            get { return "MERequirement_ReqId"; }
        }

        /// <summary>
        /// returns the property name of the <code>MERequirement</code> for the ReqText.
        /// </summary>
        /// <value>The req text.</value>
        public static string ReqText {
            get { return "MERequirement_ReqText"; }
        }
    }
}
