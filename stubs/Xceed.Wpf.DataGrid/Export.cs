// Stand-in for the Xceed DataGrid for WPF (Xceed.Wpf.DataGrid): export of a grid's rows to an Excel XML spreadsheet.
using System;
using System.Linq;
using System.Xml;

namespace Xceed.Wpf.DataGrid.Export
{
	public class GroupHeaderFormat
	{
		public string SingleItemFormat { get; set; } = "{1}";
		public string MultipleItemsFormat { get; set; } = "{1} ({2})";
	}

	/// <summary>Writes the grid's visible columns and items as an Excel 2003 XML workbook.</summary>
	public class ExcelExporter
	{
		const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";
		readonly DataGridControl grid;

		public ExcelExporter(DataGridControl dataGridControl) { grid = dataGridControl ?? throw new ArgumentNullException(nameof(dataGridControl)); }

		public GroupHeaderFormat GroupHeaderFormat { get; } = new GroupHeaderFormat();

		public void Export(string fileName)
		{
			var columns = grid.VisibleColumns.ToList();
			using (var w = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
			{
				w.WriteStartDocument();
				w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
				w.WriteStartElement("Workbook", Ss);
				w.WriteAttributeString("xmlns", "ss", null, Ss);
				w.WriteStartElement("Worksheet", Ss);
				w.WriteAttributeString("Name", Ss, "Sheet1");
				w.WriteStartElement("Table", Ss);
				WriteRow(w, columns.Select(c => Convert.ToString(c.Title ?? c.FieldName)));
				foreach (var item in grid.Items)
					WriteRow(w, columns.Select(c => Convert.ToString(Cell.ReadValue(item, c.FieldName))));
				w.WriteEndElement();
				w.WriteEndElement();
				w.WriteEndElement();
			}
		}

		static void WriteRow(XmlWriter w, System.Collections.Generic.IEnumerable<string> values)
		{
			w.WriteStartElement("Row", Ss);
			foreach (var v in values)
			{
				w.WriteStartElement("Cell", Ss);
				w.WriteStartElement("Data", Ss);
				w.WriteAttributeString("Type", Ss, "String");
				w.WriteString(v ?? "");
				w.WriteEndElement();
				w.WriteEndElement();
			}
			w.WriteEndElement();
		}
	}
}
