using RenmeNia.Util.Public;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace RenmeNia.ApplicationFramework.ContentManager.Messages
{
	public class VerifyWindowMessage : CommandWindowMessage
	{
		private object _Item;

		[DebuggerNonUserCode()]
		[GeneratedCode("Innovator", "10.1")]
		public static VerifyWindowMessage CreateVerifyCommandMessage(ElementSet elSet, object item)
		{
			return sCreateVerifyCommandMessage(elSet, item);
		}

		protected VerifyWindowMessage(ElementSet elSet, object item) : base(RenmeNia.ApplicationFramework.Public.WindowMessageType.Command, elSet, CommandMessageType.Verify)
		{
			_Item = item;
		}

		private static VerifyWindowMessage sCreateVerifyCommandMessage(ElementSet elSet, object item)
		{
			return new VerifyWindowMessage(elSet, item);
		}

		public virtual object  Item { get { return _Item; } }
	}
}
