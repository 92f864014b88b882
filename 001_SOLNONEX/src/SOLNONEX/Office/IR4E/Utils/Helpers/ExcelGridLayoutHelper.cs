/*
 * Holds per-model display and sync flags and saves the task pane's tree layout, grid layout and
 * type-filter choice to an XML file in the user's roaming application-data folder, then restores
 * them. Both path properties create the folder and a skeleton XML file with an empty root on first
 * access, so callers can pass the returned path straight to XmlDocument.Load. Saving reads all
 * three values from the panel held by TaskPaneHelper.Instance and stores them as children of an
 * element named after the model. Loading finds that element, hands the layout strings back to the
 * panel's tree and grid, and reselects the first type whose stereotypes match the stored filter
 * list. The serializable classes at the end carry a cell's value, merge range, borders, gradient
 * stops and formatting as plain values.
 */
using SOLNONEX.Office.IR4E.UserPanels;
using SOLNONEX.Office.IR4E.Utils.Data;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Internationalization;
using SOLNONEX.Office.Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    /// <summary>
    /// Instance members hold one model's flags; the static members work on the global task pane
    /// panel and reach the layout file through TaskPaneHelper.Instance.CurrentModelSettings rather
    /// than through the instance they are called on.
    /// </summary>
    public class ExcelGridLayoutHelper
    {
        #region Properties

        public IModel Model;
        public string Repository;
        /// <summary>
        /// These flags are written only by ChangeStateOfProperty in this class and default to false
        /// until settings are applied.
        /// </summary>
        public bool NewTemplateShowing;
        public bool SyncBeforeEditor;
        public bool SyncAfterEditor;
        public bool SyncEverytime;
        public bool ConflictResolve;
        public bool RefreshGrid;
        public double RefreshInterval;

        /// <summary>
        /// Reading this getter has side effects: it creates the settings folder and a minimal
        /// InnovatorSettings.xml if either is missing, so the returned path always names an
        /// existing, loadable file.
        /// </summary>
        public string GetSettingsFilePath
        {
            get
            {
                var PathName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SOLNONEX GmbH");
                PathName = Path.Combine(PathName, "I4ME");
                if (!Directory.Exists(PathName))
                {
                    Directory.CreateDirectory(PathName);
                }
                string path = Path.Combine(PathName, "InnovatorSettings.xml");
                if (!File.Exists(path))
                {
                    // Runs only when the file is absent, so existing settings are never
                    // overwritten; the declaration text is pure ASCII, so its bytes are also valid
                    // UTF-8 as the declaration states.
                    var fileStreamForSettings = File.Create(path);
                    ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                    byte[] byteArray = asciiEncoding.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\" ?><Innovator></Innovator>");
                    fileStreamForSettings.Write(byteArray, 0, byteArray.Length);
                    fileStreamForSettings.Flush();
                    fileStreamForSettings.Close();
                }
                return path;
            }
        }

        /// <summary>
        /// Same create-on-first-read behaviour as the settings path, but for GridSettings.xml, the
        /// file the static save, load and validity methods use.
        /// </summary>
        public string GetJanusLayoutPath
        {
            get
            {
                var PathName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SOLNONEX GmbH");
                PathName = Path.Combine(PathName, "I4ME");
                if (!Directory.Exists(PathName))
                {
                    Directory.CreateDirectory(PathName);
                }
                string path = Path.Combine(PathName, "GridSettings.xml");
                if (!File.Exists(path))
                {
                    var fileStreamForSettings = File.Create(path);
                    ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                    byte[] byteArray = asciiEncoding.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\" ?><Innovator></Innovator>");
                    fileStreamForSettings.Write(byteArray, 0, byteArray.Length);
                    fileStreamForSettings.Flush();
                    fileStreamForSettings.Close();
                }
                return path;
            }
        }
        #endregion Properties

        #region Constructors

        public ExcelGridLayoutHelper()
        {
        }

        public ExcelGridLayoutHelper(IModel currentModel, string repositoryName)
        {
            this.Model = currentModel;
            this.Repository = repositoryName;
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Maps one ModelProperties key to its flag; any key not listed in the switch leaves every
        /// flag unchanged.
        /// </summary>
        public void ChangeStateOfProperty(ModelProperties property, bool state)
        {
            switch (property)
            {
                case ModelProperties.NewTemplate:
                    NewTemplateShowing = state;
                    break;
                case ModelProperties.SyncEveryChange:
                    SyncEverytime = state;
                    break;
                case ModelProperties.SyncAfter:
                    SyncAfterEditor = state;
                    break;
                case ModelProperties.SyncBefore:
                    SyncBeforeEditor = state;
                    break;
                case ModelProperties.Refresh:
                    RefreshGrid = state;
                    break;
            }
        }

        /// <summary>
        /// Applies each dictionary entry in turn through ChangeStateOfProperty, so a null
        /// dictionary throws from the foreach.
        /// </summary>
        public void LoadAndApplySettings(Dictionary<ModelProperties, bool> settings)
        {
            foreach (var item in settings)
            {
                bool isDisplayed = item.Value;
                ChangeStateOfProperty(item.Key, isDisplayed);
            }
        }

        /// <summary>
        /// Returns true only when the XML file was written; any exception is logged and reported as
        /// false.
        /// </summary>
        public static bool SaveJanusLayoutToXml(IModel model)
        {
            try
            {
                // The argument matters only in this guard: execution stops only when both the
                // argument and the panel's current model are null.
                if (model == null && TaskPaneHelper.Instance.JanusControl.CurrentModel == null)
                {
                    return false;
                }
                // From here on the panel's current model replaces the argument, so the layout is
                // stored under the tag of whatever model the panel shows.
                model = TaskPaneHelper.Instance.JanusControl.CurrentModel;
                string modelTag = GetModelTagForXMLGridStructure(model);
                //save tree layout
                var treeLayout = TaskPaneHelper.Instance.JanusControl.treeView.SaveLayoutFile();
                //save grid layout
                var gridLayout = TaskPaneHelper.Instance.JanusControl.gridView.SaveLayoutFile();
                //save filter data
                var filterData = TaskPaneHelper.Instance.JanusControl.GetFilterDataForXML();

                // Nothing is written when both layouts are empty; filter data alone is not enough
                // to create or update an entry.
                if (string.IsNullOrEmpty(treeLayout) && string.IsNullOrEmpty(gridLayout)) { return false; }
                var xmlDoc = new XmlDocument();
                xmlDoc.Load(TaskPaneHelper.Instance.CurrentModelSettings.GetJanusLayoutPath);

                // GetElementsByTagName searches the whole document, and only the first match is
                // updated, so a tag that appears twice keeps its later copies untouched.
                var list = xmlDoc.GetElementsByTagName(modelTag);
                if (list.Count == 0)
                {
                    // A new entry always gets tree, grid and filter children in that order,
                    // appended under the root element.
                    var element = xmlDoc.CreateElement(modelTag);
                    var tree = xmlDoc.CreateElement("tree");
                    tree.InnerText = treeLayout;
                    var grid = xmlDoc.CreateElement("grid");
                    grid.InnerText = gridLayout;
                    var filter = xmlDoc.CreateElement("filter");
                    filter.InnerText = filterData;
                    element.AppendChild(tree);
                    element.AppendChild(grid);
                    element.AppendChild(filter);

                    xmlDoc.DocumentElement.AppendChild(element);
                }
                else
                {
                    // Tracks whether an existing entry already had a filter child; every child
                    // whose name is neither tree nor grid is treated as the filter and
                    // overwritten.
                    bool isFilteringElement = false;
                    foreach (XmlNode item in list[0].ChildNodes)
                    {
                        if (item.Name.Equals("tree"))
                        {
                            item.InnerText = treeLayout;
                        }
                        else if (item.Name.Equals("grid"))
                        {
                            item.InnerText = gridLayout;
                        }
                        else
                        {
                            isFilteringElement = true;
                            item.InnerText = filterData;
                        }
                    }
                    //be compatible with older saved settings -- append filter xml element
                    if (!isFilteringElement)
                    {
                        var filter = xmlDoc.CreateElement("filter");
                        filter.InnerText = filterData;
                        list[0].AppendChild(filter);
                    }
                }
                // Writes back to the same path it loaded from, replacing the whole file.
                xmlDoc.Save(TaskPaneHelper.Instance.CurrentModelSettings.GetJanusLayoutPath);
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex);
            }
            return false;
        }

        /// <summary>
        /// Deletes the layout file if it was created before a fixed cutoff; the next read of the
        /// path property then recreates an empty skeleton, so older saved layouts are dropped
        /// rather than loaded.
        /// </summary>
        public static void VerifyIfLayoutFileIsValid()
        {
            var file = new FileInfo(TaskPaneHelper.Instance.CurrentModelSettings.GetJanusLayoutPath);
            if (file.Exists && file.CreationTime < new DateTime(2013, 4, 15))
            {
                file.Delete();
            }
        }

        /// <summary>
        /// Returns false when the model is null, no entry exists for its tag, either layout fails
        /// to load, or an exception is logged.
        /// </summary>
        public static bool LoadJanusLayoutFromXml(IModel model, JanusPanelControl janusControl)
        {
            try
            {
                if (model == null)
                {
                    return false;
                }
                var modelTag = string.Empty;
                modelTag = modelTag = GetModelTagForXMLGridStructure(model);
                var xmlDoc = new XmlDocument();
                xmlDoc.Load(TaskPaneHelper.Instance.CurrentModelSettings.GetJanusLayoutPath);

                // With no entry for this model, the controls are left as they are.
                var list = xmlDoc.GetElementsByTagName(modelTag);
                if (list.Count != 0)
                {
                    //get tree layout
                    var tree = string.Empty;
                    //get grids layout
                    var grids = string.Empty;
                    //get filter data
                    var filter = string.Empty;

                    // Any child other than tree or grid is read as the filter; if several share a
                    // name, the last one wins.
                    foreach (XmlNode item in list[0].ChildNodes)
                    {
                        if (item.Name.Equals("tree"))
                        {
                            tree = item.InnerText;
                        }
                        else if (item.Name.Equals("grid"))
                        {
                            grids = item.InnerText;
                        }
                        else
                        {
                            filter = item.InnerText;
                        }
                    }
                    // Both layouts are loaded before either result is checked, and the filter is
                    // still applied even if one of them failed; the combined result is tested
                    // afterwards.
                    var result1 = janusControl.treeView.LoadLayoutFile(tree);
                    var result2 = janusControl.gridView.LoadLayoutFile(grids);
                    if (!string.IsNullOrEmpty(filter))
                    {
                        var filterData = DeserializeFilterDataFromXML(filter);
                        // When the combo's ItemsSource is not a List of TypeInterpreter, the
                        // stored filter is skipped silently.
                        var combo = janusControl.cbTypeFilter.ItemsSource as List<TypeInterpreter>;
                        if (combo != null && combo.Count > 0)
                        {
                            foreach (var type in combo)
                            {
                                if (type.Stereotypes.Count > 0)
                                {
                                    // The first type with at least one stereotype in the stored
                                    // list is marked displayed and selected, and the list is kept
                                    // in the combo's Tag; the loop stops there, so later matching
                                    // types are not selected.
                                    if (type.Stereotypes.Where(p => filterData.Contains(p)).Count() > 0)
                                    {
                                        type.IsDisplayed = true;
                                        janusControl.ComboBoxForTypesChange_SelectedItem(type);
                                        janusControl.cbTypeFilter.Tag = filterData;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no stored filter, the Tag is cleared and the selection handler is
                        // called with 0, the position where PopulateJanusTypesList inserts the
                        // all-elements entry.
                        janusControl.cbTypeFilter.Tag = null;
                        janusControl.ComboBoxForTypesChange_SelectedItem(0);
                    }
                    if (!(result1 && result2))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex);
            }
            return false;
        }

        /// <summary>
        /// Fills the type filter combo from the model's cached type list; a null panel or model
        /// does nothing, and exceptions are logged, not thrown.
        /// </summary>
        public static void PopulateJanusTypesList(IModel model, JanusPanelControl janusControl)
        {
            try
            {
                if (janusControl == null || model == null)
                {
                    return;
                }
                var list = LoggedInModels.Instance.GetModelCache(model).GetTypeConnection;
                // Puts an all-elements entry first, using the same localized text for its name and
                // filter name, before the list is handed to the combo.
                list.Insert(0, new TypeInterpreter() { Name = Resources.OtherAllElements, FilterName = Resources.OtherAllElements });
                janusControl.ComboBoxForTypes_Populate(list);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex);
            }
        }

        /// <summary>
        /// Splits the stored text at each dot and keeps only segments that are followed by a dot.
        /// For "A.B.C" the loop takes "A", moves on to "B.C", takes "B", then stops at "C" because
        /// it has no dot, giving [A, B]. "A..B." gives [A, "", B]. Empty input, or text with no
        /// dot, returns null instead of an empty list.
        /// </summary>
        private static List<string> DeserializeFilterDataFromXML(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            var list = new List<string>();

            try
            {
                for (string path = text; !string.IsNullOrEmpty(path) && path.Contains("."); path = path.Substring(path.IndexOf(".") + 1))
                {
                    string temp = path.Substring(0, path.IndexOf("."));
                    list.Add(temp);
                }
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex);
            }
            return list.Count == 0 ? null : list;
        }

        /// <summary>
        /// Builds the element name that identifies a model's entry in the layout file; a model
        /// whose type is None always gets the name "None", so all such models share one entry.
        /// </summary>
        private static string GetModelTagForXMLGridStructure(IModel model)
        {
            if (model == null)
            {
                return null;
            }
            if (model.ModelType == ModelType.None)
            {
                return model.ModelType.ToString();
            }
            // Concatenates repository, name and type name, then escapes characters not allowed in
            // XML names. For example, repository "Repo", name "M 1" and a type named T give
            // "RepoM_x0020_1T".
            var name = XmlConvert.EncodeName(model.Repository + model.Name + model.ModelType.ToString());
            // EncodeName keeps colons, and a colon would be read as a namespace prefix in an
            // element name, so any colons are removed.
            if (name.Contains(":"))
            {
                name = name.Replace(":", "");
            }
            return name;
        }
        #endregion Methods

    }

    /// <summary>
    /// Start and end cells of a merged area, in the same CellPoint form the cell uses for its
    /// relative position.
    /// </summary>
    [Serializable]
    public class MergeRange
    {
        public CellPoint Start { get; set; }
        public CellPoint End { get; set; }
    }

    /// <summary>
    /// One border of a cell, with its kind, line style, weight and colour stored as plain numbers
    /// so it can be serialized.
    /// </summary>
    [Serializable]
    public class SBorder
    {
        public int Type { get; set; }
        public int LineStyle { get; set; }
        public int Weight { get; set; }
        public int ColorIndex { get; set; }
        public double Color { get; set; }
        public double TintAndShade { get; set; }
    }

    /// <summary>
    /// One stop in a cell's gradient fill: a colour, its position along the gradient, and a tint or
    /// shade adjustment.
    /// </summary>
    [Serializable]
    public class SColorStop
    {

        public string Color { get; set; }
        public double Position { get; set; }
        public double TintAndShade { get; set; }
    }

    /// <summary>
    /// Flat, serializable snapshot of one cell. The Interior_, Style_, Gradient and font prefixes
    /// group fill, alignment, gradient and font values; Merged and MergedArea describe a merge, and
    /// RelativeStart and RelativeEnd give the cell's position.
    /// </summary>
    [Serializable]
    public class SerializableCell
    {
        public bool IsPropertyNameCell { get; set; }
        public string Identifier { get; set; }
        public string Value { get; set; }
        public string Color { get; set; }
        public double ColumnWidth { get; set; }
        public double RowHeight { get; set; }
        public bool Merged { get; set; }
        public MergeRange MergedArea { get; set; }
        public CellPoint RelativeStart { get; set; }
        public CellPoint RelativeEnd { get; set; }
        public bool Wraped { get; set; }
        public bool Shrink { get; set; }
        public int Interior_Pattern { get; set; }
        public int Interior_PatternColor { get; set; }
        public int Interior_PatternColorIndex { get; set; }
        public int Interior_PatternThemeColor { get; set; }
        public double Interior_PatternTintAndShade { get; set; }
        public int Interior_ThemeColor { get; set; }
        public double Interior_TintAndShade { get; set; }
        public double Interior_Color { get; set; }
        public int Interior_ColorIndex { get; set; }
        public int Style_HorrizontalAlignment { get; set; }
        public string Style_NumberFormat { get; set; }
        public int Style_Orientation { get; set; }
        public int Style_ReadingOrder { get; set; }
        public int Style_VerticalAlignment { get; set; }
        public int Style_IndentLevel { get; set; }
        public double GradientDegree { get; set; }
        public bool GradientIsLinear { get; set; }
        public bool GradientIsRectangular { get; set; }
        public double GradientRectangleBottom { get; set; }
        public double GradientRectangleTop { get; set; }
        public double GradientRectangleLeft { get; set; }
        public double GradientRectangleRight { get; set; }
        public bool fontBold { get; set; }
        public double fontColor { get; set; }
        public int fontColorIndex { get; set; }
        public string fontFontStyle { get; set; }
        public bool fontItalic { get; set; }
        public string fontName { get; set; }
        public double fontSize { get; set; }
        public bool fontStrikethrough { get; set; }
        public int fontUnderline { get; set; }
        public bool fontSubscript { get; set; }
        public bool fontSuperscript { get; set; }

        /// <summary>
        /// Both lists start out empty rather than null, so stops and borders can be added without a
        /// null check.
        /// </summary>
        public List<SColorStop> ColorStops = new List<SColorStop>();
        public List<SBorder> Borders = new List<SBorder>();
    }
}
