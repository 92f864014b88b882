namespace RenmeNia.Util.MSOffice.Excel
{
  using System;
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Linq;
  using System.Text;
  using Microsoft.Office.Interop.Excel;
  using Range = Microsoft.Office.Interop.Excel.Range;

  /// <summary>Excel Formula <c>Formel</c></summary>
  public class Ef
  {
    private const string ParamSep = ",";

    private const string FuncRounddown = "ROUNDDOWN";
    private const string FuncRoundup = "ROUNDUP";
    private const string FuncConcatenate = "CONCATENATE";
    private const string FuncSeries = "SERIES";
    private const string FuncOr = "OR";
    private const string FuncCountA = "COUNTA";
    private const string FuncWenn = "IF";
    private const string FuncMin = "MIN";
    private const string FuncSumIf = "SUMIF";
    private const string FuncSumIfS = "SUMIFS";
    private const string FuncSum = "SUM";

    private static string sIncCol(string col)
    {
      var sb = new StringBuilder();
      for (var i = col.Length - 1; i >= 0; i--)
      {
        var c = col[i];
        if (c == 'Z')
        {
          // can't inc -> set 'A'
          sb.Insert(0, 'A');
        }
        else
        {
          // success inc
          c++;
          sb.Insert(0, c);
          if (i > 0)
          {
            // insert predecessors of col (without 'handled' character)
            sb.Insert(0, col.Substring(0, i));
          }

          return sb.ToString();
        }
      }

      sb.Insert(0, "A");
      return sb.ToString();
    }

    private static string sDecCol(string col)
    {
      var sb = new StringBuilder();
      for (var i = col.Length - 1; i >= 0; i--)
      {
        var c = col[i];
        if (c == 'A')
        {
          // can't dec -> set 'Z'
          sb.Insert(0, 'Z');
        }
        else
        {
          // success dec
          c--;
          sb.Insert(0, c);
          if (i > 0)
          {
            // insert predecessors of col (without 'handled' character)
            sb.Insert(0, col.Substring(0, i));
          }

          return sb.ToString();
        }
      }

      return new string('Z', col.Length - 1);
    }

    private static StringBuilder sString(string p)
    {
      var sb = new StringBuilder();
      sb.Append('"');
      sb.Append(p);
      sb.Append('"');

      return sb;
    }

    private static Tuple<object, object> sWennSParam(object criteria_range, object criteria)
    {
      return new Tuple<object, object>(criteria_range, criteria);
    }

    private static string sRangeC(string col, int row)
    {
      var result = new StringBuilder();
      result.Append('$');
      result.Append(col);
      result.Append('$');
      result.Append(row);

      return result.ToString();
    }

    private static string sRangeR(string startcol, int startrow, string endcol, int endrow)
    {
      return RangeR(RangeC(startcol, startrow), RangeC(endcol, endrow));
    }
    
    private static string sRangeR(string col, int startrow, int endrow)
    {
      return RangeR(RangeC(col, startrow), RangeC(col, endrow));
    }

    private static string sRangeR(string startcol, string endcol, int row)
    {
      return RangeR(RangeC(startcol, row), RangeC(endcol, row));
    }

    private static string sRangeR(string startcell, string endcell)
    {
      var result = new StringBuilder();
      result.Append(startcell);
      result.Append(':');
      result.Append(endcell);

      return result.ToString();
    }

    private static string sRangeTC(string table, string col, int row)
    {
      return RangeTR(table, RangeC(col, row));
    }

    private static string sRangeTC(string table, string cell)
    {
      return RangeTR(table, cell);
    }

    private static string sRangeTR(string table, string range)
    {
      var result = new StringBuilder();
      result.Append('\'');
      result.Append(table);
      result.Append("'!");
      result.Append(range);

      return result.ToString();
    }

    private static string sRangeTR(string table, string col, int startrow, int endrow)
    {
      return RangeTR(table, col, startrow, col, endrow);
    }

    private static string sRangeTR(string table, string startcol, string endcol, int row)
    {
      return RangeTR(table, startcol, row, endcol, row);
    }

    private static string sRangeTR(string table, string startcell, string endcell)
    {
      return RangeTR(table, RangeR(startcell, endcell));
    }

    private static string sRangeTR(string table, string startcol, int startrow, string endcol, int endrow)
    {
      return RangeTR(table, RangeC(startcol, startrow), RangeC(endcol, endrow));
    }

    private static StringBuilder AsStringBuilderSingle(string func, object param)
    {
      return AsStringBuilder(new StringBuilder(), func, new[] { param });
    }
    
    private static StringBuilder AsStringBuilder(string func, object param)
    {
      return AsStringBuilder(new StringBuilder(), func, new[] { param });
    }

    private static StringBuilder AsStringBuilder(string func, object param1, object param2)
    {
      return AsStringBuilder(new StringBuilder(), func, new[] { param1, param2 });
    }

    private static StringBuilder AsStringBuilder(string func, object param1, object param2, object param3)
    {
      return AsStringBuilder(new StringBuilder(), func, new[] { param1, param2, param3 });
    }

    private static StringBuilder AsStringBuilder(string func, IEnumerable<object> paramList)
    {
      return AsStringBuilder(new StringBuilder(), func, paramList);
    }

    private static StringBuilder AsStringBuilder(StringBuilder result, string func, IEnumerable<object> paramList)
    {
      result.Append(func);
      result.Append('(');

      var first = false;
      foreach (var param in paramList)
      {
        if (param == null)
        {
          break;
        }

        if (first)
        {
          result.Append(ParamSep);
        }
        else
        {
          first = true;
        }

        result.Append(param.ToString());
      }

      result.Append(')');

      return result;
  } 

    private static StringBuilder ListSb(StringBuilder result, IEnumerable<object> items)
    {
      var first = true;
      foreach (var i in items)
      {
        if (first)
        {
          first = false;
        }
        else
        {
          result.Append(ParamSep);
        }

        result.Append(i.ToString());
      }

      return result;
    }

    private static string sSumme(string item)
    {
      return SummeSb(new[] { item }).ToString();
    }

    private static string sSumme(IEnumerable<object> items)
    {
      return SummeSb(items).ToString();
    }

    private static StringBuilder sSummeSb(IEnumerable<object> items)
    {
      return AsStringBuilder(Ef.FuncSum, items);
    }

    private static string sSummeWenn(object range, object criteria, object sumRange = null)
    {
      return SummeWennSb(range, criteria, sumRange).ToString();
    }

    private static StringBuilder sSummeWennSb(object range, object criteria, object sumRange = null)
    {
      return AsStringBuilder(Ef.FuncSumIf, range, criteria, sumRange);
    }

    private static string sSummeWennS(
      object sum_range,
      Tuple<object, object> criteria1,
      IEnumerable<Tuple<object, object>> criteriaOpt = null)
    {
      return SummeWennSSb(sum_range, criteria1, criteriaOpt).ToString();
    }

    private static string sSummeWennS(
      object sum_range,
      Tuple<object, object> criteria1,
      Tuple<object, object> criteria2, 
      Tuple<object, object> criteria3 = null)
    {
      var criteriaOpt = new List<Tuple<object, object>> { criteria2 };
      if (criteria3 != null)
      {
        criteriaOpt.Add(criteria3);
      }

      return SummeWennS(sum_range, criteria1, criteriaOpt);
    }

    private static StringBuilder sSummeWennSSb(
      object sum_range,
      Tuple<object, object> criteria1,
      IEnumerable<Tuple<object, object>> criteriaOpt = null)
    {
      var range = new List<object> { sum_range, criteria1.Item1, criteria1.Item2 };
      if (criteriaOpt != null)
      {
        foreach (var i in criteriaOpt)
        {
          range.Add(i.Item1);
          range.Add(i.Item2);
        }
      }
      
      return AsStringBuilder(Ef.FuncSumIfS, range);
    }

    private static string sAbrunden(object number, int num_digits)
    {
      return AbrundenSb(number, num_digits).ToString();
    }

    private static StringBuilder sAbrundenSb(object number, int num_digits)
    {
      return AsStringBuilder(FuncRounddown, number, num_digits);
    }

    private static string sAufrunden(object number, int num_digits)
    {
      return AufrundenSb(number, num_digits).ToString();
    }

    private static StringBuilder sAufrundenSb(object number, int num_digits)
    {
      return AsStringBuilder(FuncRoundup, number, num_digits);
    }

    private static string sMin(object param1, object param2)
    {
      return MinSb(param1, param2).ToString();
    }

    private static StringBuilder sMinSb(object param1, object param2)
    {
      return AsStringBuilder(Ef.FuncMin, param1, param2);
    }

    private static string sWenn(object condition, object isTrue, object isFalse)
    {
      return WennSb(condition, isTrue, isFalse).ToString();
    }

    private static string sWenn(object trueResult, object condition)
    {
      return Ef.Wenn(trueResult.ToString() + condition.ToString(), trueResult, Ef.String(""));
    }

    private static StringBuilder sWennSb(object condition, object isTrue, object isFalse)
    {
      return AsStringBuilder(FuncWenn, condition, isTrue, isFalse);
    }

    private static object sT(object p)
    {
      return AsStringBuilderSingle("T", p);
    }

    private static object sAnzahl2(object p)
    {
      return AsStringBuilder(Ef.FuncCountA, p);
    }

    private static string sVerketten(IEnumerable<object> items)
    {
      return VerkettenSb(items).ToString();
    }

    private static StringBuilder sVerkettenSb(IEnumerable<object> items)
    {
      var result = new StringBuilder();
      Ef.Verketten(result, items);

      return result;
    }

    private static StringBuilder sVerketten(StringBuilder result, IEnumerable<object> items)
    {
      result.Append(FuncConcatenate);
      result.Append('(');
      ListSb(result, items);
      result.Append(')');

      return result;
    }

    private static string sSeries(IEnumerable<object> items)
    {
      return SeriesSb(items).ToString();
    }

    private static StringBuilder sSeriesSb(IEnumerable<object> items)
    {
      return SeriesSb(new StringBuilder(), items);
    }

    private static StringBuilder sSeriesSb(StringBuilder result, IEnumerable<object> items)
    {
      result.Append(FuncSeries);
      result.Append('(');
      ListSb(result, items);
      result.Append(')');

      return result;
    }

    private static string sOder(IEnumerable<object> items)
    {
      return OderSb(items).ToString();
    }

    private static StringBuilder sOderSb(IEnumerable<object> items)
    {
      return OderSb(new StringBuilder(), items);
    }

    private static StringBuilder sOderSb(StringBuilder result, IEnumerable<object> items)
    {
      result.Append(FuncOr);
      result.Append('(');
      ListSb(result, items);
      result.Append(')');

      return result;
    }

    private static void sSetFormula(Range range, object formula)
    {
      range.Formula = "=" + formula;
    }
    
    private static void sSetFormula(Series series, object formula)
    {
      series.Formula = "=" + formula;
    }

    /// <summary>EFormula <c>EIncCol</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string IncCol(string col)
    {
      return sIncCol(col);
    }

    /// <summary>EFormula <c>EDecCol</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string DecCol(string col)
    {
      return sDecCol(col);
    }

    /// <summary>EFormula <c>EString</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static StringBuilder String(string p)
    {
      return sString(p);
    }
    
    /// <summary>EFormula <c>EWennSParam</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static Tuple<object, object> WennSParam(object criteria_range, object criteria)
    {
      return sWennSParam(criteria_range, criteria);
    }

    /// <summary>EFormula <c>ERangeC</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string RangeC(string col, int row)
    {
      return sRangeC(col, row);
    }

    /// <summary>EFormula <c>ERangeR</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string RangeR(string startcol, int startrow, string endcol, int endrow)
    {
      return sRangeR(startcol, startrow, endcol, endrow);
    }

    /// <summary>EFormula <c>ERangeR</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string RangeR(string col, int startrow, int endrow)
    {
      return sRangeR(col, startrow, endrow);
    }
    
    /// <summary>EFormula <c>ERangeR</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string RangeR(string startcol, string endcol, int row)
    {
      return sRangeR(startcol, endcol, row);
    }

    /// <summary>EFormula <c>ERangeR</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string RangeR(string startcell, string endcell)
    {
      return sRangeR(startcell, endcell);
    }

    /// <summary>EFormula <c>ERangeTC</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string RangeTC(string table, string col, int row)
    {
      return sRangeTC(table, col, row);
    }

    /// <summary>EFormula <c>ERangeTC</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string RangeTC(string table, string cell)
    {
      return sRangeTC(table, cell);
    }

    /// <summary>EFormula <c>ERangeTR</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string RangeTR(string table, string startcol, int startrow, string endcol, int endrow)
    {
      return sRangeTR(table, startcol, startrow, endcol, endrow);
    }

    /// <summary>EFormula <c>ERangeTR</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string RangeTR(string table, string col, int startrow, int endrow)
    {
      return sRangeTR(table, col, startrow, endrow);
    }

    /// <summary>EFormula <c>ERangeTR</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string RangeTR(string table, string startcol, string endcol, int row)
    {
      return sRangeTR(table, startcol, endcol, row);
    }

    /// <summary>EFormula <c>ERangeTR</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string RangeTR(string table, string startcell, string endcell)
    {
      return sRangeTR(table, startcell, endcell);
    }

    /// <summary>EFormula <c>ERangeTR</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string RangeTR(string table, string range)
    {
      return sRangeTR(table, range);
    }

    /// <summary>EFormula <c>ESumme</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string Summe(string item)
    {
      return sSumme(item);
    }

    /// <summary>EFormula <c>ESumme</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string Summe(IEnumerable<object> items)
    {
      return sSumme(items);
    }

    /// <summary>EFormula <c>ESummeSb</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static StringBuilder SummeSb(IEnumerable<object> items)
    {
      return sSummeSb(items);
    }

    /// <summary>EFormula <c>ESummeWenn</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string SummeWenn(object range, object criteria, object sumRange = null)
    {
      return sSummeWenn(range, criteria, sumRange);
    }

    /// <summary>EFormula <c>ESummeWennSb</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static StringBuilder SummeWennSb(object range, object criteria, object sumRange = null)
    {
      return sSummeWennSb(range, criteria, sumRange);
    }

    /// <summary>EFormula <c>ESummeWennS</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string SummeWennS(
      object sum_range,
      Tuple<object, object> criteria,
      IEnumerable<Tuple<object, object>> criteriaOpt = null)
    {
      return sSummeWennS(
        sum_range,
        criteria,
        criteriaOpt);
    }

    /// <summary>EFormula <c>ESummeWennS</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string SummeWennS(
      object sum_range,
      Tuple<object, object> criteria1, 
      Tuple<object, object> criteria2, 
      Tuple<object, object> criteria3 = null)
    {
      return sSummeWennS(
        sum_range,
        criteria1,
        criteria2,
        criteria3);
    }

    /// <summary>EFormula <c>ESummeWennS</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static StringBuilder SummeWennSSb(
      object sum_range,
      Tuple<object, object> criteria,
      IEnumerable<Tuple<object, object>> criteriaOpt = null)
    {
      return sSummeWennSSb(
        sum_range,
        criteria,
        criteriaOpt);
    }

    /// <summary>EFormula <c>EAbrunden</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string Abrunden(object number, int num_digits)
    {
      return sAbrunden(number, num_digits);
    }

    /// <summary>EFormula <c>EAbrundenSb</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static StringBuilder AbrundenSb(object number, int num_digits)
    {
      return sAbrundenSb(number, num_digits);
    }

    /// <summary>EFormula <c>EAufrunden</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string Aufrunden(object number, int num_digits)
    {
      return sAufrunden(number, num_digits);
    }

    /// <summary>EFormula <c>EAufrundenSb</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static StringBuilder AufrundenSb(object number, int num_digits)
    {
      return sAufrundenSb(number, num_digits);
    }

    /// <summary>EFormula <c>EMin</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string Min(object param1, object param2)
    {
      return sMin(param1, param2);
    }

    /// <summary>EFormula <c>EMinSb</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static StringBuilder MinSb(object param1, object param2)
    {
      return sMinSb(param1, param2);
    }

    /// <summary>EFormula <c>EWenn</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string Wenn(object condition, object isTrue, object isFalse)
    {
      return sWenn(condition, isTrue, isFalse);
    }

    /// <summary>EFormula <c>EWenn</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string Wenn(object trueResult, object condition)
    {
      return sWenn(trueResult, condition);
    }

    /// <summary>EFormula <c>EWennSb</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static StringBuilder WennSb(object condition, object isTrue, object isFalse)
    {
      return sWennSb(condition, isTrue, isFalse);
    }

    /// <summary>EFormula <c>ET</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static object T(object cell)
    {
      return sT(cell);
    }

    /// <summary>EFormula <c>EAnzahl2</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static object Anzahl2(object cell)
    {
      return sAnzahl2(cell);
    }

    /// <summary>EFormula <c>EVerketten</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string Verketten(IEnumerable<object> items)
    {
      return sVerketten(items);
    }

    /// <summary>EFormula <c>EVerkettenSb</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static StringBuilder VerkettenSb(IEnumerable<object> items)
    {
      return sVerkettenSb(items);
    }

    /// <summary>EFormula <c>EFormulaVerkettenSb</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static StringBuilder Verketten(StringBuilder result, IEnumerable<object> items)
    {
      return sVerketten(result, items);
    }
    
    /// <summary>EFormula <c>ESeries</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string Series(IEnumerable<object> items)
    {
      return sSeries(items);
    }

    /// <summary>EFormula <c>ESeriesSb</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static StringBuilder SeriesSb(IEnumerable<object> items)
    {
      return sSeriesSb(items);
    }

    /// <summary>EFormula <c>ESeriesSb</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static StringBuilder SeriesSb(StringBuilder result, IEnumerable<object> items)
    {
      return sSeriesSb(result, items);
    }

    /// <summary>EFormula <c>EOder</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static string Oder(IEnumerable<object> items)
    {
      return sOder(items);
    }

    /// <summary>EFormula <c>EOderSb</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static StringBuilder OderSb(IEnumerable<object> items)
    {
      return sOderSb(items);
    }

    /// <summary>EFormula <c>EOderSb</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static StringBuilder OderSb(StringBuilder result, IEnumerable<object> items)
    {
      return sOderSb(result, items);
    }

    /// <summary>EFormula <c>ESetFormula</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static void SetFormula(Range range, object formula)
    {
      sSetFormula(range, formula);
    }

    
    /// <summary>EFormula <c>ESetFormula</c></summary>
    [GeneratedCodeAttribute("Innovator", "10.1"), DebuggerNonUserCode]
    public static void SetFormula(Series series, object formula)
    {
      sSetFormula(series, formula);
    }
  }
}
