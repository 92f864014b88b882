/*
 * Command message with CommandMessageType.Display that pairs an element set with a read-only
 * object payload; the factory delegates to a private creator that calls the protected constructor.
 */
using System.CodeDom.Compiler;

namespace RenmeNia.ApplicationFramework.ContentManager.Messages
{
	public class DisplayWindowMessage : CommandWindowMessage
	{
		private object _Data;

		/// <summary>
		/// Always uses WindowMessageType.Command; only the command type sets it apart from other
		/// command messages.
		/// </summary>
		protected DisplayWindowMessage(RenmeNia.Util.Public.ElementSet elSet, object data) : base(RenmeNia.ApplicationFramework.Public.WindowMessageType.Command, elSet, CommandMessageType.Display)
		{
			_Data = data;
		}

		[System.Diagnostics.DebuggerNonUserCode(), GeneratedCode("Innovator", "10.1")]
		public static DisplayWindowMessage CreateDisplayCommandMessage(RenmeNia.Util.Public.ElementSet elSet, object data)
		{
			return sCreateDisplayCommandMessage(elSet, data);
		}

		private static DisplayWindowMessage sCreateDisplayCommandMessage(RenmeNia.Util.Public.ElementSet elSet, object data)
		{
			return new DisplayWindowMessage(elSet, data);
		}

		public virtual object Data { get { return _Data; } }
	}
}
