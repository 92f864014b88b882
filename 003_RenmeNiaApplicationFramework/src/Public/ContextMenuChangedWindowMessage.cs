/*
 * Window message of type ContextMenuChanged carrying the work area that raised it and its new
 * context menu; only this assembly can construct one.
 */
using ActiproSoftware.Windows.Controls.Ribbon.Controls;

namespace RenmeNia.ApplicationFramework.Public
{
	public class ContextMenuChangedWindowMessage : WindowMessage
	{
		public ContextMenu ContextMenu
		{
			get;
			private set;
		}

		public IWorkArea Sender
		{
			get;
			private set;
		}

		internal ContextMenuChangedWindowMessage(IWorkArea sender, ContextMenu ctxMenu)
			: base(WindowMessageType.ContextMenuChanged, false)
		{
			Sender = sender;
			ContextMenu = ctxMenu;
		}
	}
}
