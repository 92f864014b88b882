/*
 * Command message with CommandMessageType.RequestElements that starts with no element set.
 */
using System.CodeDom.Compiler;
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.ContentManager.Messages
{
	public class RequestElementsWindowMessage : CommandWindowMessage
	{
		public ElementSet Elements { get; set; }

		public static RequestElementsWindowMessage CreateRequestElementsWindowMessage()
		{
			return sCreateRequestElementsWindowMessage();
		}

		/// <summary>
		/// Passes null as the base element set; the separate Elements property stays null until it
		/// is assigned.
		/// </summary>
		protected RequestElementsWindowMessage() : base(RenmeNia.ApplicationFramework.Public.WindowMessageType.Command, null, CommandMessageType.RequestElements)
		{
		}
		
		private static RequestElementsWindowMessage sCreateRequestElementsWindowMessage()
		{
			return new RequestElementsWindowMessage();
		}
	}
}
