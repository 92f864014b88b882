/*
 * Gives Xceed grid cells special behavior inside an XTableControl. While the table reports a
 * validation error, every cell other than the one holding the error swallows left mouse presses
 * and refuses to start editing. Editors come from the table's template factory when the cell holds
 * an XTblCell tied to a table.
 */
namespace RenmeNia.Windows.Controls.XceedTable
{
	using System.Windows.Input;
	using Xceed.Wpf.DataGrid;

	public class ExtTableCellControl : Xceed.Wpf.DataGrid.DataCell
	{
		/// <summary>
		/// The cast fails if the cell sits in a grid that is not an XTableControl.
		/// </summary>
		private XTableControl Table => (XTableControl)ParentColumn.DataGridControl;

		public ExtTableCellControl()
		{
			Padding = new System.Windows.Thickness(0);
			PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDownCb;
		}

		protected override void OnPropertyChanged(string propertyName)
		{
			base.OnPropertyChanged(propertyName);
			switch (propertyName)
			{
				case nameof(HasValidationError):
					break;
			}
		}

		private void PreviewMouseLeftButtonDownCb(object sender, MouseButtonEventArgs e)
		{
			if (Table.HasValidationError && !HasValidationError)
			{
				e.Handled = true;
			}
		}

		protected override void OnEditBeginning(CancelRoutedEventArgs e)
		{
			if (Table.HasValidationError && !HasValidationError)
			{
				e.Cancel = true;
				return;
			}
			base.OnEditBeginning(e);
		}

		protected override void OnEditCanceling()
		{
			
			base.OnEditCanceling();
		}
		
		protected override CellEditor GetCellEditor()
		{
			var content = (this.Content as Controls.XceedTable.Public.XTblCell);
            // Falls back to Xceed's default editor when the content is not an XTblCell or has no
            // table.
            return content?.Table != null ? content.Table.TemplateFactory.CreateCellEditor(content) : base.GetCellEditor();
		}
	}
}
