namespace RenmeNia.Util.FontColorHelper
{
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.Windows;
  using System.Windows.Markup;
  using System.Windows.Shapes;
  using RenmeNia.Util.InternalDebug;

  internal class PredefinedColor
  {
    internal string name;
    internal byte r;
    internal byte g;
    internal byte b;

    internal PredefinedColor(string _name, byte _r, byte _g, byte _b)
    {
      this.name = _name;
      r = _r;
      g = _g;
      b = _b;
    }
  }

  public static class InoColorConverter
  {
    private static readonly Path pathStereo = XamlReader.Parse("<Path xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" Data=\"M 1,3 L 15,3 L 15,13 L 1,13 Z\"/>") as Path;
    public static System.Windows.Media.Geometry PathDataStereo { get { return getPathDataStereo(); } }

    private static readonly Path pathLabel = XamlReader.Parse("<Path xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" Data=\"M 4.5,4.5 L 15.5,4.5 L 15.5,12.5 L 4.5,12.5 L 1,9 L 1,8 Z\"/>") as Path;
    public static System.Windows.Media.Geometry PathDataLabel { get { return getPathDataLabel(); } }

    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static System.Windows.Media.SolidColorBrush ConvertToBrush(string colorname) { return sConvertToBrush(colorname); }

    [GeneratedCode("Innovator", "10.1")]
    [DebuggerNonUserCode]
    public static System.Windows.Media.Color ConvertToColor(string colorname) { return sConvertToColor(colorname); }


    public static System.Windows.Media.Geometry getPathDataStereo()
    {
      if (pathLabel==null) return null;
      return pathStereo.Data;
    }

    public static System.Windows.Media.Geometry getPathDataLabel()
    {
      if (pathLabel==null) return null;
      return pathLabel.Data;
    }

    private static System.Windows.Media.SolidColorBrush sConvertToBrush(string colorname)
    {
      return new System.Windows.Media.SolidColorBrush(sConvertToColor(colorname));
    }

    private static readonly SortedDictionary<string, System.Windows.Media.Color> colorColors = new SortedDictionary<string, System.Windows.Media.Color>();
    private static System.Windows.Media.Color sConvertToColor(string colorname)
    {
      System.Windows.Media.Color defaultCase = new System.Windows.Media.Color()
      {
        R = 0,
        G = 0,
        B = 0,
        A = 255
      };

      if (colorname == null)
      {
        return defaultCase;
      }

      System.Windows.Media.Color convertColor;
      if (colorColors.TryGetValue(colorname, out convertColor))
      {
        return convertColor;
      }

      try
      {
        object convertedObj = System.Windows.Media.ColorConverter.ConvertFromString(colorname);
        if (convertedObj is System.Windows.Media.Color)
        {
          defaultCase = (System.Windows.Media.Color)convertedObj;
          colorColors.Add(colorname, defaultCase);
          return defaultCase;
        }
      }
      catch
      {

      }
      Log.ToDo();

      colorColors.Add(colorname, defaultCase);
      return defaultCase;
    }
  }
}
