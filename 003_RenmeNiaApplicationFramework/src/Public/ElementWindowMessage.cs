/*
 * Window message that names the elements it refers to, plus IsAffected, which lets a receiver test
 * whether a message concerns its own elements. The answer is three-valued: true, false, or null
 * when the message kind alone cannot decide. The factories build Unlocking, Deleting, PreCommand
 * and EdgeCourseToDefault messages, each with a copy of the given set.
 */
using System;

using eLElement = RenmeNia.API.icw2elem.ELElement;
using mmElementEditor = RenmeNia.API.icw2meta.MMElementEditor;

namespace RenmeNia.ApplicationFramework.Public
{
	/// <summary>
	/// ElementWindowMessage carries the set of elements a window message refers to.
	/// </summary>
	public class ElementWindowMessage : WindowMessage
	{
		protected ElementWindowMessage(WindowMessageType type, RenmeNia.Util.Public.ElementSet elSet)
			: base(type, false)
		{
            // The message keeps elSet.Copy(); a null set stays null, and IsAffected treats a null
            // set for Deleting, PreCommand and ChangeLock as meaning every element.
            this.ElSet = (elSet != null ? elSet.Copy() : null);
        }

        #region IsAffected
        /// <summary>
        /// Refresh answers depend on the mode, while Deleting and PreCommand compare sets. Example:
        /// a Refresh/ChangeLabel message with a null ElSet returns false, but a Refresh/ChangeLock
        /// message with a null ElSet returns true. Unlocking, EdgeCourseToDefault and other types
        /// fall through to null.
        /// </summary>
        public virtual Nullable<Boolean> IsAffected(RenmeNia.Util.Public.ElementSet elSet)
        {
            switch (this.Type)
            {
                case WindowMessageType.Refresh:
                    // Any Refresh-typed message is assumed to be a RefreshWindowMessage; another
                    // class with that type would make this cast throw.
                    RefreshMode mode = ((RefreshWindowMessage)this).Mode;
                    switch(mode)
                    {
                        case RefreshMode.ChangeStereoProperty:
                        case RefreshMode.ChangeLabel:
                        case RefreshMode.ChangeState:
                        case RefreshMode.ChangeSpecification:
                        case RefreshMode.ChangeImportedProfiles:
                        case RefreshMode.ChangeStereoM2Attribute:
                        case RefreshMode.ChangeProperty:
                        case RefreshMode.ChangeOrder:
                        case RefreshMode.ChangeDisplayLanguageText:
                        case RefreshMode.ChangePicture:
                            // For property-like changes, a message without a set affects nothing;
                            // otherwise the two sets must share an element.
                            return (ElSet != null && ElSet.Overlaps(elSet));
                        case RefreshMode.ChangeLock:
                            return (ElSet == null || ElSet.Overlaps(elSet));
                        case RefreshMode.Command:
                        case RefreshMode.Content:
                            // Command and Content refreshes concern every receiver, whatever the
                            // sets.
                            return true;
                        case RefreshMode.AddDiagramGraphic:
                        case RefreshMode.Create:
                            // Creation refreshes return null like unknown modes, so the receiver
                            // must decide by other means.
                            return null;
                        default:
                            return null;
                    }
                case WindowMessageType.Deleting:
                case WindowMessageType.PreCommand:
                    // The message's own null set is checked first, so a message without a set
                    // affects everyone, even a receiver that passes null.
                    if (ElSet == null) return true;
                    if (elSet == null) return false;
                    return ElSet.Overlaps(elSet);
            }
            return null;
        }
        /// <summary>
        /// Wraps the single element in a one-element set and uses the same rules.
        /// </summary>
        public virtual Nullable<Boolean> IsAffected(RenmeNia.API.icw2elem.ELElement el)
        {
            return IsAffected(new RenmeNia.Util.Public.ElementSet(el));
        }
        #endregion

        #region Factories
        private static ElementWindowMessage sCreateUnlockingMessage(RenmeNia.Util.Public.ElementSet elSet)
		{
			return new ElementWindowMessage(WindowMessageType.Unlocking, elSet);
		}

		private static ElementWindowMessage sCreateDeletingMessage(RenmeNia.Util.Public.ElementSet elSet)
		{
			return new ElementWindowMessage(WindowMessageType.Deleting, elSet);
		}

		private static ElementWindowMessage sCreatePreCommandMessage(RenmeNia.Util.Public.ElementSet elSet)
		{
			return new ElementWindowMessage(WindowMessageType.PreCommand, elSet);
		}
		/// <summary>
		/// Public factory with no private creator; IsAffected returns null for this type.
		/// </summary>
		public static ElementWindowMessage EdgeCourseToDefaultMessage(RenmeNia.Util.Public.ElementSet elSet)
		{
			return new ElementWindowMessage(WindowMessageType.EdgeCourseToDefault, elSet);
		}
		#endregion Factories

		public virtual RenmeNia.Util.Public.ElementSet ElSet { get; set; }

        [global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public static ElementWindowMessage CreateUnlockingMessage(RenmeNia.Util.Public.ElementSet elSet)
        {
            return sCreateUnlockingMessage(elSet);
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public static ElementWindowMessage CreateDeletingMessage(RenmeNia.Util.Public.ElementSet elSet)
        {
            return sCreateDeletingMessage(elSet);
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public static ElementWindowMessage CreatePreCommandMessage(RenmeNia.Util.Public.ElementSet elSet)
        {
            return sCreatePreCommandMessage(elSet);
        }
    }
}
