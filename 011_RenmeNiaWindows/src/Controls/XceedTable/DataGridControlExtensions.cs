/*
 * Saves and restores a data grid's layout as an XML string, applies a fixed theme, and exports
 * grid contents through a save dialog. ReadTableSettings captures the grid's user settings into an
 * XTableSettings object and serializes it. ApplySettings reverses that: it deserializes the string
 * and loads the settings back into the grid. HasDefaultColumnPositions decides whether column
 * order is worth saving. Failures in theming and settings are logged, while export failures are
 * shown to the user.
 */
#pragma warning disable IDE1006 // Naming Styles

namespace RenmeNia.Windows.Controls.XceedTable
{
	using System;
	using System.IO;
	using System.Xml.Serialization;
	using Xceed.Wpf.DataGrid;
	using Xceed.Wpf.DataGrid.Export;
	using Xceed.Wpf.DataGrid.Settings;
	using Xceed.Wpf.DataGrid.Views;
	using Microsoft.Win32;
	using RenmeNia.Nls;
	using RenmeNia.Util;
	using RenmeNia.Util.Public;
	using RenmeNia.Windows.StandardDialog;
	using ConfigFile = RenmeNia.Util.ConfigurationFile.ConfigFile;

	public static class DataGridControlExtensions
	{
		/// <summary>
		/// One dialog instance is shared by all grids, and each export call resets its directory,
		/// filter and file name before showing it.
		/// </summary>
		private static readonly SaveFileDialog _saveFileDialog = new SaveFileDialog();
		/// <summary>
		/// Applies the fixed ZuneNormalColorTheme to the grid's view; any exception is logged
		/// instead of being thrown to the caller.
		/// </summary>
		public static void SetTheme(this DataGridControl tbl)
		{
			try
			{
				var themeBrushes = RenmeNia.Util.ConfigurationFile.GlobalOptions.Theme;
				tbl.View.Theme = new ZuneNormalColorTheme();
			}
			catch (Exception ex)
			{
				Logger.ExceptionOut(ex);
			}
		}

		/// <summary>
		/// Returns true when each column's VisiblePosition equals its index in Columns. For
		/// example, positions 0,1,2 give true, while 0,2,1 return false at the second column. An
		/// empty grid gives true.
		/// </summary>
		public static bool HasDefaultColumnPositions(this DataGridControl tbl)
		{
			int position = 0;
			foreach (var column in tbl.Columns)
			{
				if (position != column.VisiblePosition)
				{
					return false;
				}
				position = position + 1;
			}

			return true;
		}

		public static string ReadTableSettings(this DataGridControl tbl)
		{
			var settingsRepository = new SettingsRepository();
			// Column order is saved only when the user has moved columns; otherwise ColumnOrder is
			// left out of the flags.
			var userSettings = tbl.HasDefaultColumnPositions()
				? UserSettings.ColumnSizes | UserSettings.ColumnsVisible | UserSettings.Parents | UserSettings.GroupLevelDescriptions | UserSettings.GroupLevelFooters | UserSettings.ControlsVisibility | UserSettings.Paginationsettings | UserSettings.ColumnSortOrder | UserSettings.ViewSpecificSettings | UserSettings.ThemeSettings
				: UserSettings.ColumnSizes | UserSettings.ColumnOrder | UserSettings.ColumnsVisible | UserSettings.Parents | UserSettings.GroupLevelDescriptions | UserSettings.GroupLevelFooters | UserSettings.ControlsVisibility | UserSettings.Paginationsettings | UserSettings.ColumnSortOrder | UserSettings.ViewSpecificSettings | UserSettings.ThemeSettings;
			tbl.SaveUserSettings(settingsRepository, userSettings);
			var tableSettings = new XTableSettings();
			// Columns go into a list and the grid-level settings go into a single slot; other
			// setting types are dropped.
			foreach (var setting in settingsRepository.XmlSettings)
			{
				if (setting is ColumnSettings)
				{
					tableSettings.ColumnSettingsList.Add((ColumnSettings)setting);
				}
				else if (setting is DataGridControlSettings)
				{
					tableSettings.ControlSettings = (DataGridControlSettings)setting;
				}
			}

			var serializer = new XmlSerializer(typeof(XTableSettings));
			TextWriter writer = null;
			try
			{
				writer = new StringWriter();
				serializer.Serialize(writer, tableSettings);
				return writer.ToString();
			}
			catch (System.Exception ex)
			{
				Logger.ExceptionOut(ex);
				// A null result means serialization failed and has been logged; ApplySettings
				// ignores a null value.
				return null;
			}
			finally
			{
				if (writer != null)
				{
					writer.Close();
				}
			}

		}

		public static void ApplySettings(this DataGridControl tbl, string value)
		{
			bool defaultCols = true;
			if (value != null)
			{
				TextReader reader = null;
				try
				{
					reader = new StringReader(value);
					var serializer = new XmlSerializer(typeof(XTableSettings));
					var tableSettings = serializer.Deserialize(reader) as XTableSettings;
					// The array holds the column settings followed by the control settings in the
					// last slot. For example, 3 columns give 4 entries with the control settings
					// at index 3.
					var settingsList = new SettingsBase[tableSettings.ColumnSettingsList.Count + 1];
					int icol;

					for (icol = 0; icol < tableSettings.ColumnSettingsList.Count; icol++)
					{
						settingsList[icol] = tableSettings.ColumnSettingsList[icol];
					}
					settingsList[icol] = tableSettings.ControlSettings;

					var settingsRepository = new SettingsRepository();
					settingsRepository.XmlSettings = settingsList;
					// Any failure here, including a string that is not an XTableSettings document,
					// is caught and logged below.
					tbl.LoadUserSettings(settingsRepository, defaultCols ? UserSettings.ColumnSizes | UserSettings.ColumnOrder | UserSettings.ColumnsVisible | UserSettings.Parents | UserSettings.GroupLevelDescriptions | UserSettings.GroupLevelFooters | UserSettings.ControlsVisibility | UserSettings.Paginationsettings | UserSettings.ColumnSortOrder | UserSettings.ViewSpecificSettings | UserSettings.ThemeSettings : UserSettings.ColumnSizes | UserSettings.ColumnsVisible | UserSettings.Parents | UserSettings.GroupLevelDescriptions | UserSettings.GroupLevelFooters | UserSettings.ControlsVisibility | UserSettings.Paginationsettings | UserSettings.ColumnSortOrder | UserSettings.ViewSpecificSettings | UserSettings.ThemeSettings);
				}
				catch (System.Exception ex)
				{
					Logger.ExceptionOut(ex);
				}
				finally
                {
					if (reader != null)
					{
						reader.Close();
					}
				}
			}
		}

		public static void ExportExcelToFile(this DataGridControl tbl, string boxID, string mdlName, string text)
		{
			try
			{
				// The suggested name is the module name alone when text is null, otherwise "module
				// - text", before unsafe characters are cleaned out.
				var fileName = mdlName + (text == null ? "" : " - " + text);

				// The last folder used for this boxID is the starting folder, falling back to the
				// user's Personal folder.
				_saveFileDialog.InitialDirectory = ConfigFile.LoadPath(boxID, System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
				_saveFileDialog.Filter = "XML (*.xml)|*.xml";
				_saveFileDialog.FileName = FileHelper.CleanFileName(fileName);
				var result = _saveFileDialog.ShowDialog();
				if (result == false)
				{
					return;
				}

				var path = _saveFileDialog.FileName;
				// The chosen folder is stored under boxID so the next export for the same box
				// starts there.
				ConfigFile.SavePath(boxID, Path.GetDirectoryName(path));
				var exporter = new ExcelExporter(tbl);
				exporter.GroupHeaderFormat.MultipleItemsFormat = "{1} (" + NlsWin.ReqTableGroupCount + ": {2})";
				// Groups with a single item use the same header text as groups with several.
				exporter.GroupHeaderFormat.SingleItemFormat = exporter.GroupHeaderFormat.MultipleItemsFormat;
				exporter.Export(path);
				// The success dialog appears only if the exporter actually produced the file.
				if (File.Exists(path))
				{
					ResultDlg.ShowExportSuccess(NlsWin.ExcelExportHeader, path, null);
				}
			}
			catch (System.Exception ex)
			{
				Msg.Error(NlsWin.ExcelExportHeader, ex.Message);
			}
		}
	}
}
