/*
 * Base message for element commands. It carries an element set from ElementWindowMessage plus a
 * CommandMessageType that tells receivers which operation is meant. The three public factories
 * each hand off to a private creator that fixes WindowMessageType.Command and one of Add, Set or
 * SetFind. Display, request-elements, select and verify messages derive from it through the
 * protected constructor, each passing its own command type.
 */
using System.CodeDom.Compiler;
using RenmeNia.ApplicationFramework.Public;

namespace RenmeNia.ApplicationFramework.ContentManager.Messages
{
	public class CommandWindowMessage : ElementWindowMessage
	{
		private CommandMessageType _CommandType;

		protected CommandWindowMessage(RenmeNia.ApplicationFramework.Public.WindowMessageType type, RenmeNia.Util.Public.ElementSet elSet, CommandMessageType cmdType) : base(type, elSet) 
		{
			_CommandType = cmdType;
		}

		[System.Diagnostics.DebuggerNonUserCode(), GeneratedCode("Innovator", "10.1")]
		public static CommandWindowMessage CreateAddCommandMessage(RenmeNia.Util.Public.ElementSet elSet)
		{
			return sCreateAddCommandMessage(elSet);
		}

		[System.Diagnostics.DebuggerNonUserCode(), GeneratedCode("Innovator", "10.1")]
		public static CommandWindowMessage CreateSetCommandMessage(RenmeNia.Util.Public.ElementSet elSet)
		{
			return sCreateSetCommandMessage(elSet);
		}

		[System.Diagnostics.DebuggerNonUserCode(), GeneratedCode("Innovator", "10.1")]
		public static CommandWindowMessage CreateSetFindCommandMessage(RenmeNia.Util.Public.ElementSet elSet)
		{
			return sCreateSetFindCommandMessage(elSet);
		}
		
		private static CommandWindowMessage sCreateAddCommandMessage(RenmeNia.Util.Public.ElementSet elSet)
		{
			return new CommandWindowMessage(RenmeNia.ApplicationFramework.Public.WindowMessageType.Command, elSet, CommandMessageType.Add);
		}

		private static CommandWindowMessage sCreateSetCommandMessage(RenmeNia.Util.Public.ElementSet elSet)
		{
			return new CommandWindowMessage(RenmeNia.ApplicationFramework.Public.WindowMessageType.Command, elSet, CommandMessageType.Set);
		}

		private static CommandWindowMessage sCreateSetFindCommandMessage(RenmeNia.Util.Public.ElementSet elSet)
		{
			return new CommandWindowMessage(RenmeNia.ApplicationFramework.Public.WindowMessageType.Command, elSet, CommandMessageType.SetFind);
		}

		/// <summary>
		/// Returns the command type fixed at construction; there is no setter, so it cannot change
		/// afterwards unless a subclass overrides it.
		/// </summary>
		public virtual CommandMessageType CommandType { get { return _CommandType; } }
	}
}
