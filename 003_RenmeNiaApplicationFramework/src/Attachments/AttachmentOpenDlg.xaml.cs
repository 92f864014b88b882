/*
 * Shows a modal prompt that asks whether to edit or view an attachment and blocks inside the
 * constructor until the window closes, so callers read Result afterwards. The cursor lock taken on
 * entry is released by the Closing handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RenmeNia.Util.Windows;
using RenmeNia.Windows;

namespace RenmeNia.ApplicationFramework.Attachments
{
	public partial class AttachmentOpenDlg : Windows.Controls.ModalDialog
	{
		public enum AttachmentOpenResult { Edit, View, Cancel };

		public AttachmentOpenResult Result { get; private set; }

		public AttachmentOpenDlg(string title, string msgText, string qstText, bool hideEdit)
		{
			MouseCursor.SetCursorLock(true);

			Title = title;
			// Default, so closing by any path other than the Edit or View handlers reports Cancel.
			Result = AttachmentOpenResult.Cancel;

			InitializeComponent();

			if (hideEdit)
			{
				UxButtonBar.Buttons[0].Visibility = Visibility.Collapsed;
				UxButtonBar.Buttons[1].IsDefault = true;
			}
			else
			{
				UxButtonBar.Buttons[0].IsDefault = true;
			}

			UxQuestionText.Visibility = Visibility.Visible;
			if (msgText != null)
			{
				msgText = msgText.Trim(new char[] { '\n' });
			}
			if (qstText != null)
			{
				qstText = qstText.Trim(new char[] { '\n' });
			}
			// Blank line only between two non-empty parts; e.g. msgText "\nSaved\n" with qstText
			// null gives just "Saved".
			string separator = !string.IsNullOrEmpty(msgText) && !string.IsNullOrEmpty(qstText) ? "\n\n" : "";			
			UxQuestionText.Text = msgText + separator + qstText;

			Closing += AttachmentOpenDlg_Closing;

			// Blocks until Close, so the Closing handler must be attached before this call.
			ShowDialog();
		}

		private void AttachmentOpenDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			MouseCursor.SetCursorLock(false);
		}

		private void EditBtnClicked(object sender, RoutedEventArgs e)
		{
			Result = AttachmentOpenResult.Edit;
			Close();
		}

		private void ViewBtnClicked(object sender, RoutedEventArgs e)
		{
			Result = AttachmentOpenResult.View;
			Close();
		}
		private void CancelBtn_Clicked(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
