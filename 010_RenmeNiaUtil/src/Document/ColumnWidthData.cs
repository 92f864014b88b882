/*
 * Holds one table column's width for editing: a display title, a one-based index, a numeric width
 * and a localized unit string, built either from a WPF Table column or from a short code text.
 * Absolute widths are kept in centimetres and star widths as plain proportions. GetGridLength
 * turns them back into GridLengths, with UnitType mapping the unit string to Pixel or Star.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using RenmeNia.Util.Url;
using RenmeNia.Nls;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util.Public;

namespace RenmeNia.Util.Document
{
  public class ColumnWidthData
  {
    /// <summary>
    /// Static, so every instance shares one list, filled with the two localized unit strings on
    /// first access.
    /// </summary>
    private static List<string> _unitList;

    public string Index { get; set; }
    public string Title { get; set; }
    public double Width { get; set; }
    public string Unit { get; set; }

    /// <summary>
    /// Liste mit unterstützten Spaltenbreiten-Einheiten
    /// </summary>
    public List<string> UnitList
    {
      get
      {
        if (_unitList == null)
        {
          _unitList = new List<string>();
          _unitList.Add(NlsDlg.EditModifyTableUnitValCM);
          _unitList.Add(NlsDlg.EditModifyTableUnitValProp);
        }
        return _unitList;
      }
    }

		public ColumnWidthData(Table tbl, int index) {

			try {
				// get firstrow of table
				TableRow row = tbl.RowGroups[0].Rows[0];
				int colcount = 0;
				// The counter advances by ColumnSpan, so index names a grid column. A spanning
				// cell that covers that column without starting there yields no title.
				foreach (TableCell cell in row.Cells) {
					if (colcount == index) {
						TextRange tr = new TextRange(cell.ContentStart, cell.ContentEnd);
						int linebreak = tr.Text.IndexOf('\n');
						Title = tr.Text.Substring(0, Math.Max(linebreak, Math.Min(tr.Text.Length, 200)));
					}
					colcount += cell.ColumnSpan;
				}
			} catch { Title = null; }
          Index = (index + 1).ToString();
          if (tbl.Columns[index].Width.IsAbsolute) {
            // Pixels to centimetres: at a screen factor of 1, 96 px divided by 96 / 2.54 gives
            // 2.54.
            Width = Math.Round(tbl.Columns[index].Width.Value / PixelPerCentimeter, 2);
          } else {
            Width = Math.Round(tbl.Columns[index].Width.Value,2);
          }
          Unit = GetUnitString(tbl.Columns[index].Width.GridUnitType);
    }

		public ColumnWidthData(string colBBCode, int index) {
			char id = colBBCode[0];
			// The first character picks the unit ('A' for centimetres, anything else proportional)
			// and the rest is parsed with invariant culture, so "A2.5" gives 2.5 cm and "B30"
			// gives 30 proportional.
			double val = Convert.ToDouble(colBBCode.Substring(1), CultureInfo.InvariantCulture);
			Index = (index + 1).ToString();
			Width = Math.Round(val, 2);
			Unit = id == 'A' ? NlsDlg.EditModifyTableUnitValCM : NlsDlg.EditModifyTableUnitValProp;
		}

    public double GetPixel(double centimeterWidth) {
      return centimeterWidth * PixelPerCentimeter;
    }

    /// <summary>
    /// Gibt die GridLength basierend auf den entsprechenden Eingaben zurück.
    /// Es sind Pixel und * unterstützt
    /// </summary>
    public GridLength GetGridLength(List<ColumnWidthData> items) {
      if (UnitType == GridUnitType.Pixel) {
        // Centimetres back to pixels, clamped to the range 10 to 1920.
        double value = Width * PixelPerCentimeter;
        return new GridLength(Math.Min(1920, Math.Max(10, value)), GridUnitType.Pixel);
      } else {
        // Star widths become percentages of the star total over items: widths 1 and 3 give 25 and
        // 75.
        double all = 0;
        foreach (ColumnWidthData l in items) {
          if (l.UnitType == GridUnitType.Star) {
            all += l.Width;
          }
        }
        return new GridLength(Width * 100 / all, GridUnitType.Star);
      }
    }

    public GridUnitType UnitType {
      get {
        return GetUnitType(Unit);
      }
    }

    private GridUnitType GetUnitType(string unitString) {
      if (unitString == NlsDlg.EditModifyTableUnitValCM) {
        return GridUnitType.Pixel;
      } else {
        return GridUnitType.Star;
      }
    }

		private string GetUnitString(GridUnitType unitType)
		{
			return (unitType == GridUnitType.Pixel ? NlsDlg.EditModifyTableUnitValCM : NlsDlg.EditModifyTableUnitValProp);
		}

		private static double PixelPerCentimeter = 96.0 / 2.54 / CoordUtil.App2ScreenFactor;
	}
}
