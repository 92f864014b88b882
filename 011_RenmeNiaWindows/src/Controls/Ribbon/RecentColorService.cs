/*
 * Keeps a list of at most ten recently used color brushes, newest first, and persists it in the
 * RecentColors element of MiscGui.xml. One shared instance is used: Load replaces the list from
 * the file, and every Add reorders the list and then rewrites the file. Reading and writing
 * failures are logged and swallowed, so callers never see an exception from either path.
 */
using RenmeNia.Util;
using RenmeNia.Util.ConfigurationFile;
using RenmeNia.Util.InternalDebug;
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Xml;

namespace RenmeNia.Windows.Controls.Ribbon
{
  public class RecentColorService
  {

    #region constants

    private const string XmlTag_RecentColors = "RecentColors";
    private const string XmlTag_Color = "Color";
    private const string XmlTag_Value = "Value";

    #endregion

    #region Instance
    /// <summary>
    /// Lazy defers creation to the first Instance access and, in its default mode, creates only one
    /// instance even with concurrent callers.
    /// </summary>
    private static readonly Lazy<RecentColorService> LazyInstance = new Lazy<RecentColorService>(() => { return new RecentColorService(); });

    public static RecentColorService Instance { get { return LazyInstance.Value; } }

    #endregion

    #region declarations

    /// <summary>
    /// Newest color is at index 0; the list is bound-friendly because changes raise collection
    /// notifications.
    /// </summary>
    public ObservableCollection<SolidColorBrush> RecentColors { get; } = new ObservableCollection<SolidColorBrush>();

    #endregion

    #region Methods

    /// <summary>
    /// Moves a color to the front, trimming the list to ten. Example: with ten colors and red at
    /// index 4, adding red removes that entry and reinserts it at 0, leaving ten; adding a new
    /// color makes eleven, and the oldest at index 10 is dropped.
    /// </summary>
    public void Add(SolidColorBrush b)
    {
      if (b == null) return;

      // Matching is by color text such as "#FFFF0000", not by brush reference; if duplicates
      // exist, the last match is the one removed.
      SolidColorBrush existing = null;
      foreach (var recentColor in RecentColors)
        if (String.Equals(b.Color.ToString(), recentColor.Color.ToString()))
          existing = recentColor;

      if (existing != null)
        RecentColors.Remove(existing);

       RecentColors.Insert(0, b);

      if (RecentColors.Count > 10) RecentColors.RemoveAt(10);

      // The file is rewritten on every Add, not batched.
      SaveRecentColors();
    }

    public void Load()
    {
      LoadRecentColors();
    }

    /// <summary>
    /// Reads only the first RecentColors element found and at most ten of its Color children. The
    /// list is cleared first, so a missing file or element leaves it empty, and an exception midway
    /// leaves only the colors read so far.
    /// </summary>
    private void LoadRecentColors()
    {
      RecentColors.Clear();
      XmlElement recentColorsRoot = null;

      var configPath = ConfigFile.GetPath("MiscGui.xml");
      try
      {
        var configFile = new ConfigFile(configPath);

        if (configFile.Root != null)
        {
          foreach (var c in configFile.Root.GetElementsByTagName(XmlTag_RecentColors))
          {
            var colorsE = c as XmlElement;
            if (colorsE != null)
            {
              recentColorsRoot = colorsE;
              break;
            }
          }

          if (recentColorsRoot != null)
          {
            foreach (XmlNode elem in recentColorsRoot.GetElementsByTagName(XmlTag_Color))
            {
              if (RecentColors.Count == 10)
                break;

              if (elem is XmlElement)
              {
                string val = XmlHelper.GetXmlAttributeValueString(elem, XmlTag_Value);

                //Make sure the value is of the form #FFFFFFFF (alpha, red, green blue)
                if (val.Length == 9
                  && val.StartsWith("#FF"))
                {
                  var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(val));
                  RecentColors.Add(brush);
                }
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        Log.ReadingIniFileErrorOut(configPath, e);
      }

    }

    /// <summary>
    /// Rewrites the RecentColors element from the current list while keeping the rest of
    /// MiscGui.xml unchanged.
    /// </summary>
    private void SaveRecentColors()
    {
      XmlElement recentColorsRoot = null;

      var configPath = ConfigFile.GetPath("MiscGui.xml");
      try
      {
        var configFile = new ConfigFile(configPath);

        if (configFile.Root == null)
          configFile = new ConfigFile();

        foreach (XmlNode c in configFile.Root.GetElementsByTagName(XmlTag_RecentColors))
        {
          if (c is XmlElement)
          {
            recentColorsRoot = (XmlElement)c;
            break;
          }
        }

        // The old element is removed and rebuilt, so the file holds exactly the in-memory list in
        // order.
        if (recentColorsRoot != null) 
          configFile.Root.RemoveChild(recentColorsRoot);

        recentColorsRoot = XmlHelper.CreateXmlElement(configFile.Root, XmlTag_RecentColors);


        foreach (var brush in RecentColors)
        {
          if (brush != null)
          {
            var elem = XmlHelper.CreateXmlElement(recentColorsRoot, XmlTag_Color);
            var val = brush.Color.ToString();
            XmlHelper.CreateXmlAttribute(elem, XmlTag_Value, val);
          }
        }

        // The whole configuration file is written back to its original path.
        configFile.Write(configPath);
      }
      catch (Exception e)
      {
        Log.ReadingIniFileErrorOut(configPath, e);
      }
    }

    #endregion
  }
}
