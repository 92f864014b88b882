/*
 * Message of type OptionChanged carrying which option changed; created through
 * CreateOptionsMessage, which delegates to a private creator.
 */
using System.CodeDom.Compiler;
using RenmeNia.Util;
using RenmeNia.ApplicationFramework.Public;

namespace RenmeNia.ApplicationFramework.ContentManager.Messages
{
	public class OptionsWindowMessage : WindowMessage
	{
		private OptionType _Option;

		[System.Diagnostics.DebuggerNonUserCode(), GeneratedCode("Innovator", "10.1")]
		public static OptionsWindowMessage CreateOptionsMessage(OptionType option)
		{
			return sCreateOptionsMessage(option);
		}

		protected OptionsWindowMessage(RenmeNia.ApplicationFramework.Public.WindowMessageType type, OptionType optType) : base(type, false)
		{
			// Assigns through the virtual property, so an override of the Option setter runs
			// during construction.
			Option = optType;
		} 
		
		private static OptionsWindowMessage sCreateOptionsMessage(OptionType option)
		{
			return new OptionsWindowMessage(RenmeNia.ApplicationFramework.Public.WindowMessageType.OptionChanged, option);
		}

		/// <summary>
		/// Settable after creation, so the option on an existing message can be changed.
		/// </summary>
		public virtual OptionType Option
		{
			get { return _Option; }
			set { _Option = value; }
		}

	}
}
