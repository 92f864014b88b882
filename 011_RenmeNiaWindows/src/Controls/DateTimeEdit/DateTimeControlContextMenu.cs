/*
 * Gives three Actipro date and time editors one copy action. Each editor gets a context menu
 * holding a ribbon button for CopyDateAndTime, and Ctrl+Shift+C runs the same ExecuteCopy.
 * ExecuteCopy puts the value on the clipboard as text, in a format chosen by the editor's concrete
 * type. Nothing is copied while the value is null.
 */
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Editors;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using RenmeNia.Util.Command;
using RenmeNia.Windows.Controls.Ribbon;

namespace RenmeNia.Windows.Controls.DateTimeEdit
{
	internal class DateTimeControlContextMenu : ContextMenu
	{
		private readonly ActiproSoftware.Windows.Controls.Editors.DateTimeEditBox DateTimeEdit;

		internal DateTimeControlContextMenu(ActiproSoftware.Windows.Controls.Editors.DateTimeEditBox dtCtrl)
		{
			this.DateTimeEdit = dtCtrl;

			RenmeNia.Util.Public.ExtCommand command = InoCommands.CopyDateAndTime;
			// The binding sits on the button itself, so the button is enabled only while
			// OnCanExecuteCopy finds a non-null value.
			var opensCommandBinding = new CommandBinding(command, this.OnCopy, this.OnCanExecuteCopy);
			
			var menu = new Menu();
			var btn = new RibbonButton(command);
            btn.CommandBindings.Add(opensCommandBinding);

            menu.Items.Add(btn);
			this.Items.Add(menu);
		}

		private void OnCanExecuteCopy(object target, CanExecuteRoutedEventArgs args)
		{
			args.CanExecute = this.DateTimeEdit.Value != null;
		}

		private void OnCopy(object sender, ExecutedRoutedEventArgs e)
		{
			ExecuteCopy(this.DateTimeEdit);
		}

		/// <summary>
		/// All fields are zero-padded and seconds are dropped. The date-time editor copies
		/// year-month-day hour:minute, the date editor copies only year-month-day, and the time
		/// editor copies only hour:minute. Any other DateTimeEditBox type copies nothing.
		/// </summary>
		internal static void ExecuteCopy(ActiproSoftware.Windows.Controls.Editors.DateTimeEditBox ctrl)
		{
			if (ctrl.Value != null)
			{
				System.DateTime date = ctrl.Value.Value;
				if (ctrl is InoDateTimeEditBox)
				{
					System.Windows.Clipboard.SetText($"{date.Year:D4}-{date.Month:D2}-{date.Day:D2} {date.Hour:D2}:{date.Minute:D2}");
				}
				else if (ctrl is InoDateEditBox)
				{
					System.Windows.Clipboard.SetText($"{date.Year:D4}-{date.Month:D2}-{date.Day:D2}");
				}
				else if (ctrl is InoTimeEditBox)
				{
					System.Windows.Clipboard.SetText($"{date.Hour:D2}:{date.Minute:D2}");
				}
			}
		}
	}

	//========================================================================

	public class InoDateEditBox : ActiproSoftware.Windows.Controls.Editors.DateEditBox
	{
		/// <summary>
		/// Each editor instance gets its own menu, bound to that instance.
		/// </summary>
		public InoDateEditBox()
			: base()
		{
			this.ContextMenu = new DateTimeControlContextMenu(this);
		}

		protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
		{
			// The copy runs before the base handler, and the key event is not marked handled, so
			// the base editor still receives Ctrl+Shift+C.
			if (System.Windows.Input.Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) && System.Windows.Input.Keyboard.Modifiers.HasFlag(ModifierKeys.Control) && e.Key == System.Windows.Input.Key.C)
			{
				DateTimeControlContextMenu.ExecuteCopy(this);
			}
			base.OnKeyDown(e);
		}
	}

	//========================================================================

	public class InoDateTimeEditBox : ActiproSoftware.Windows.Controls.Editors.DateTimeEditBox
	{
		public InoDateTimeEditBox()
			: base()
		{
			this.ContextMenu = new DateTimeControlContextMenu(this);
		}

		protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
		{
			// Same shortcut handling as InoDateEditBox.
			if (System.Windows.Input.Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) && System.Windows.Input.Keyboard.Modifiers.HasFlag(ModifierKeys.Control) && e.Key == System.Windows.Input.Key.C)
			{
				DateTimeControlContextMenu.ExecuteCopy(this);
			}
			base.OnKeyDown(e);
		}
	}

	//========================================================================

	public class InoTimeEditBox : ActiproSoftware.Windows.Controls.Editors.TimeEditBox
	{
		public InoTimeEditBox()
			: base()
		{
			this.ContextMenu = new DateTimeControlContextMenu(this);
		}

		protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
		{
			// Same shortcut handling as InoDateEditBox.
			if (System.Windows.Input.Keyboard.Modifiers.HasFlag(ModifierKeys.Shift) && System.Windows.Input.Keyboard.Modifiers.HasFlag(ModifierKeys.Control) && e.Key == System.Windows.Input.Key.C)
			{
				DateTimeControlContextMenu.ExecuteCopy(this);
			}

			base.OnKeyDown(e);
		}
	}
}
