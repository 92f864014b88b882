namespace RenmeNia.Windows.Controls.XceedTable
{
	using System.Collections.Generic;
	using Xceed.Wpf.DataGrid.Settings;

	/// <summary>
	/// A table's column and control settings as they are stored in XML.
	/// </summary>
	public class XTableSettings
	{
		public List<ColumnSettings> ColumnSettingsList { get; set; } = new List<ColumnSettings>();

		public DataGridControlSettings ControlSettings { get; set; }
	}
}
