// Stand-in for the Xceed DataGrid for WPF (Xceed.Wpf.DataGrid): saving and restoring a grid's user settings.
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Xceed.Wpf.DataGrid.Settings
{
	/// <summary>Which parts of a grid's settings are saved or restored.</summary>
	[Flags]
	public enum UserSettings
	{
		None = 0,
		ColumnSizes = 1,
		Parents = 2,
		ControlsVisibility = 4,
		Paginationsettings = 8,
		ColumnOrder = 16,
		ThemeSettings = 32,
		ViewSpecificSettings = 64,
		GroupLevelFooters = 128,
		ColumnsVisible = 256,
		ColumnSortOrder = 4096,
		GroupLevelDescriptions = 65536,
	}

	[XmlInclude(typeof(ColumnSettings))]
	[XmlInclude(typeof(DataGridControlSettings))]
	public abstract class SettingsBase { }

	public class ColumnSettings : SettingsBase
	{
		public string FieldName { get; set; }
		public double Width { get; set; }
		public int VisiblePosition { get; set; }
		public bool Visible { get; set; } = true;
		public ListSortDirection? SortDirection { get; set; }

		internal static ColumnSettings From(ColumnBase column, UserSettings settings) => new ColumnSettings
		{
			FieldName = column.FieldName,
			Width = column.Width.Value,
			VisiblePosition = column.VisiblePosition,
			Visible = column.Visible,
			SortDirection = column.SortDirection,
		};

		internal void ApplyTo(ColumnBase column, UserSettings settings)
		{
			if (settings.HasFlag(UserSettings.ColumnSizes) && Width > 0) column.Width = new ColumnWidth(Width);
			if (settings.HasFlag(UserSettings.ColumnOrder)) column.VisiblePosition = VisiblePosition;
			if (settings.HasFlag(UserSettings.ColumnsVisible)) column.Visible = Visible;
			if (settings.HasFlag(UserSettings.ColumnSortOrder)) column.SortDirection = SortDirection;
		}
	}

	public class DataGridControlSettings : SettingsBase
	{
		public bool ReadOnly { get; set; }
	}

	/// <summary>Holds the settings a grid saved.</summary>
	public class SettingsRepository
	{
		public SettingsBase[] XmlSettings { get; set; } = new SettingsBase[0];
	}
}
