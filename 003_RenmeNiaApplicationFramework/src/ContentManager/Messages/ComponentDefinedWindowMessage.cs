/*
 * Message of type ComponentDefined that carries an arbitrary object; its content has no fixed
 * shape here, so sender and receiver must agree on what Data holds.
 */
using System.CodeDom.Compiler;
using RenmeNia.ApplicationFramework.Public;

namespace RenmeNia.ApplicationFramework.ContentManager.Messages
{
	public class ComponentDefinedWindowMessage : WindowMessage
	{
		private object _Data;

		protected ComponentDefinedWindowMessage(RenmeNia.ApplicationFramework.Public.WindowMessageType type, object data) : base(type, false)
		{
			_Data = data;
		}

		[System.Diagnostics.DebuggerNonUserCode(), GeneratedCode("Innovator", "10.1")]
		public static ComponentDefinedWindowMessage CreateComponentDefinedMessage(object data)
		{
			return sCreateComponentDefinedMessage(data);
		}

		private static ComponentDefinedWindowMessage sCreateComponentDefinedMessage(object data)
		{
			return new ComponentDefinedWindowMessage(RenmeNia.ApplicationFramework.Public.WindowMessageType.ComponentDefined, data);
		}

		public virtual object  Data
		{
			get { return _Data; }
			// Data stays writable after creation, so any holder of the message can replace the
			// payload.
			set { _Data = value; }
		}
	}
}
