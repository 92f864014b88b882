/*
 * Command message with CommandMessageType.Select carrying an element set and a target area; the
 * factory calls the constructor directly, and Where stays writable afterwards.
 */
using RenmeNia.Util.Public;
using System.CodeDom.Compiler;

namespace RenmeNia.ApplicationFramework.ContentManager.Messages
{
	public class SelectWindowMessage : CommandWindowMessage
	{
		public SelectTargetArea Where
		{
			get;
			set;
		}

		protected SelectWindowMessage(SelectTargetArea where, ElementSet elSet) : base(RenmeNia.ApplicationFramework.Public.WindowMessageType.Command, elSet, CommandMessageType.Select)
		{
			Where = where;
		}

		public static SelectWindowMessage CreateSelectMessage(SelectTargetArea where, ElementSet elSet)
		{
			return new SelectWindowMessage(where, elSet);
		}
	}
}
