/*
 * Builds OpenDocument requests that carry either an element set or a single element plus a
 * selection, together with a lock flag, an optional menu item and caller data. Each public
 * CreateOpenDocumentRequest overload forwards to a matching private creator, which calls one of
 * two private constructors, so these factories are the only way for outside code to get an
 * instance. The base ElementRequest keeps its own copy of the element set. Every property stays
 * publicly settable after creation.
 */
using System;

using eLElement = RenmeNia.API.icw2elem.ELElement;
using mmMenuItem = RenmeNia.API.icw2meta.MMMenuItem;

namespace RenmeNia.ApplicationFramework.Public
{
	public class DocumentOpenRequest : ElementRequest
    {
        /// <summary>
        /// Set-based path: the base stores a copy of elSet, while SelectedElements and VerifyItem
        /// stay null.
        /// </summary>
        private DocumentOpenRequest(RequestType type, RenmeNia.Util.Public.ElementSet elSet, bool lockFlag, Object userData)
            : base(type, elSet)
		{
            this.Lock = lockFlag;
			this.UserData = userData;
        }

        /// <summary>
        /// Single-element path: el is wrapped in a new one-element ElementSet for the base, so
        /// ElSet always holds exactly the element being opened.
        /// </summary>
        private DocumentOpenRequest(RequestType type, RenmeNia.API.icw2elem.ELElement el, RenmeNia.Util.Public.ElementSet selEls,
            bool lockFlag,
            RenmeNia.API.icw2meta.MMMenuItem verifyItem, Object userData)
			: base(type, new RenmeNia.Util.Public.ElementSet(el))
		{
			// The stored selection comes from selEls.Copy(), not the caller's set itself; a null
			// selection stays null instead of throwing.
			this.SelectedElements = (selEls != null) ? selEls.Copy() : null;
			this.Lock = lockFlag;
			this.VerifyItem = verifyItem;
			this.UserData = userData;
		}

		private static DocumentOpenRequest sCreateOpenDocumentRequest(RenmeNia.Util.Public.ElementSet elSet, bool lockFlag)
		{
			// These overloads take no caller data, so UserData is null.
			return new DocumentOpenRequest(RequestType.OpenDocument, elSet, lockFlag, null);
		}

		private static DocumentOpenRequest sCreateOpenDocumentRequest(
            RenmeNia.API.icw2elem.ELElement el, RenmeNia.Util.Public.ElementSet selEls, bool lockFlag,
            RenmeNia.API.icw2meta.MMMenuItem verifyItem)
		{
			// Passes null as user data; the selection and menu item go through as given.
			return new DocumentOpenRequest(RequestType.OpenDocument, el, selEls, lockFlag, verifyItem, null);
		}

		private static DocumentOpenRequest sCreateOpenDocumentRequest(RenmeNia.Util.Public.ElementSet elSet, bool lockFlag,
            Object userData)
		{
			return new DocumentOpenRequest(RequestType.OpenDocument, elSet, lockFlag, userData);
		}

		private static DocumentOpenRequest sCreateOpenDocumentRequest(
            RenmeNia.API.icw2elem.ELElement el, RenmeNia.Util.Public.ElementSet selEls, bool lockFlag,
            RenmeNia.API.icw2meta.MMMenuItem verifyItem, Object userData)
		{
			return new DocumentOpenRequest(RequestType.OpenDocument, el, selEls, lockFlag, verifyItem, userData);
		}
        /// <summary>
        /// Only the single-element factories fill SelectedElements; for set-based requests it stays
        /// null unless a caller sets it later.
        /// </summary>
        public virtual RenmeNia.Util.Public.ElementSet SelectedElements { get; set; }
        public virtual Boolean Lock { get; set; }
        public virtual RenmeNia.API.icw2meta.MMMenuItem VerifyItem { get; set; }
        public virtual Object UserData { get; set; }

        /// <summary>
        /// Each public overload maps one to one onto the private creator with the same parameters.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public static DocumentOpenRequest CreateOpenDocumentRequest(RenmeNia.Util.Public.ElementSet elements, bool lockFlag)
        {
            return sCreateOpenDocumentRequest(elements, lockFlag);
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public static DocumentOpenRequest CreateOpenDocumentRequest(RenmeNia.API.icw2elem.ELElement el, RenmeNia.Util.Public.ElementSet selEls, bool lockFlag, RenmeNia.API.icw2meta.MMMenuItem verifyItem)
        {
            return sCreateOpenDocumentRequest(el, selEls, lockFlag, verifyItem);
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public static DocumentOpenRequest CreateOpenDocumentRequest(RenmeNia.Util.Public.ElementSet elements, bool lockFlag, global::System.Object userData)
        {
            return sCreateOpenDocumentRequest(elements, lockFlag, userData);
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public static DocumentOpenRequest CreateOpenDocumentRequest(RenmeNia.API.icw2elem.ELElement el, RenmeNia.Util.Public.ElementSet selEls, bool lockFlag, RenmeNia.API.icw2meta.MMMenuItem verifyItem, global::System.Object userData)
        {
            return sCreateOpenDocumentRequest(el, selEls, lockFlag, verifyItem, userData);
        }
    }
}
