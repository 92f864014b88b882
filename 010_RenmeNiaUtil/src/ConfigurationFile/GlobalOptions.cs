/*
 * Holds the application's display, text editor, clipboard, diagnosis and related options as static
 * properties, loads them from DisplayOptions.xml when the class is first used, and saves them back
 * on request. The static constructor calls ReadIniFile after the property initializers have set
 * the defaults. Values found in the file replace those defaults, and options missing from the file
 * keep them. Each option is stored as a child element named after the option, with an attribute of
 * the same name; ReadAttribute and WriteAttribute both follow this layout. The Advanced setters
 * tell the framework through FrameworkAccess.SendOptionChangedMessage when they see a new value,
 * but ReadIniFile writes most of their backing fields directly.
 */
using RenmeNia.Nls;
using RenmeNia.RestServices;
using RenmeNia.Util.Document;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util.ICC;
using RenmeNia.Util.RegistryManager;
using RenmeNia.Core.Registry;
using System;
using System.Windows.Media;
using System.Xml;
using RenmeNia.Util.InternalDebug;

namespace RenmeNia.Util.ConfigurationFile
{
    public static class GlobalOptions
    {
        /// <summary>
        /// Public smart icon identifiers. Because they are constants, reading them does not run the
        /// static constructor, so it does not load the file.
        /// </summary>
        public const string SmartIconIdAccess = "DiaSmartIconIDAccess";
        public const string SmartIconIdLock = "DiaSmartIconIDLock";
        public const string SmartIconIdText = "DiaSmartIconIDText";
        public const string SmartIconIdFileAttachment = "DiaSmartIconIDFileAttachment";
        public const string SmartIconIdAnnotation = "DiaSmartIconIDAnnotation";
        public const string SmartIconIdPlaceHolder = "DiaSmartIconIDPlaceHolder";
        public const string SmartIconIdTextCutting = "DiaSmartIconIDTextCutting";
        public const string SmartIconIdIsSynchronized = "DiaSmartIconIdIsSynchronized";

        #region GlobalOptions: ReadIniFile
        /// <summary>
        /// Each option name is used both as the XML element name and as the attribute name inside
        /// that element. For example, strTheme gives a Theme element with a Theme attribute that
        /// holds the value.
        /// </summary>
        private const string strTheme = "Theme";
        private const string strDetailOpenLevelCount = "DetailOpenLevelCount";
        private const string strImplicitOpenUnlocked = "ImplicitOpenUnlocked";
        private const string strOwnF3Group = "OwnF3Group";
        private const string strConfirmPropertyChanges = "ConfirmPropertyChanges";
        private const string strROPropsMode = "ROPropsMode";
        private const string strExclusiveExpander = "ExclusiveExpander";
        private const string strEditDeclaration = "EditDeclaration";
        private const string strHeaderAdorner = "HeaderAdorner";
        private const string strDiagramFlashing = "DiagramFlashing";
        private const string strSelectFirstTableRow = "SelectFirstTableRow";
        private const string strClipboardFormat = "ClipboardFormat";
        public const string DefaultClipboardTextFont = "Verdana";
        public const string strClipboardTextFont = "ClipboardTextFont";
        public const string strClipboardTextSize = "ClipboardTextSize";
        private const string strShowChangeSets = "ShowChangeSets";
        private const string strUseRecentChangeSet = "UseRecentChangeSet";
        /// <summary>
        /// Initial value of TextFont and ClipboardTextFont. It is also their fallback whenever a
        /// stored font name fails FontDescription.IsValidFontFamilyName.
        /// </summary>
        public const string DefaultTextFont = "Verdana";
        private const string strTextFont = "TextFont";
        private const string strTextSize = "TextSize";
        private const string strAsciiTextFont = "AsciiTextFont";
        /// <summary>
        /// Fallback for the ASCII text font when the stored family name is not valid. The property
        /// initializer repeats the same name as a literal.
        /// </summary>
        private const string defaultAsciiTextFont = "Courier New";
        private const string strAsciiTextSize = "AsciiTextSize";
        private const string strPageWidth = "PageWidth";
        private const string strParagraphSpacing = "ParagraphSpacing";
        private const string strSpellingCheck = "SpellingCheck";
        private const string strLinksAcrossAllVersions = "LinksAcrossAllVersions";
        private const string strConfirmMove = "ConfirmMove";
        private const string strCheckInnoProtocol = "CheckInnoProtocol";
        private const string strUseOnlineHelp = "UseOnlineHelp";
        private const string strStartPageSourceURL = "StartPageSourceURL";
        private const string strWebProxy = "WebProxy";
        private const string strDiagNoPlugins = "DiagNoPlugins";
        private const string strDiagTracing = "DiagTracing";
        #endregion

        #region GlobalOptions properties
        /// <summary>
        /// These defaults apply until ReadIniFile replaces them, and an option absent from the file
        /// keeps its default.
        /// </summary>
        public static string Theme { get; set; } = "OfficeSilver";

        public static int DetailOpenLevelCount { get; set; } = 3;

        public static bool OwnF3Group { get; set; } = true;

        public static bool ImplicitOpenUnlocked
        {
            get;
            set;
        }

        public static bool ConfirmPropertyChanges
        {
            get;
            set;
        }

        /// <summary>
        /// Stored and written back as free text; ReadIniFile copies any string into it without
        /// checking.
        /// </summary>
        public static string ROPropsMode { get; set; } = "off";

        public static bool ExclusiveExpander
        {
            get;
            set;
        }

        public static bool EditDeclaration { get; set; } = true;

        public static bool HeaderAdorner { get; set; } = true;

        public static bool DiagramFlashing { get; set; } = true;

        public static bool SelectFirstTableRow { get; set; } = true;

        /// <summary>
        /// ReadIniFile reads this back by member name through Convert, so the stored text must
        /// match what ClipboardFormat.ToString produced in WriteIniFile.
        /// </summary>
        public static ClipboardFormat ClipboardFormat { get; set; } = ClipboardFormat.EMF;

        public static string ClipboardTextFont { get; set; } = DefaultTextFont;

        public static int ClipboardTextSize { get; set; } = 11;

        public static bool ShowChangeSets
        {
            get;
            set;
        }

        public static bool UseRecentChangeSet { get; set; } = true;

        public static string TextFont { get; set; } = DefaultTextFont;
        public static int TextSize { get; set; } = 11;
        /// <summary>
        /// Persisted by its Source name. ReadIniFile rebuilds the FontFamily from that name and
        /// falls back to Courier New when the name is invalid.
        /// </summary>
        public static FontFamily AsciiTextFontFamily { get; set; } = new FontFamily("Courier New");
        public static int AsciiTextSize { get; set; } = 11;
        public static int ParagraphSpacing { get; set; } = 10;
        /// <summary>
        /// Has no initializer, so it stays 0 unless the file supplies a PageWidth.
        /// </summary>
        public static int PageWidth
        {
            get;
            set;
        }
        private static bool _SpellingCheck = true;
        /// <summary>
        /// The setter also copies the value into the rich-text spell-check flag, so
        /// RichTextSpellCheckFlag follows each change made here until it is set separately.
        /// </summary>
        public static bool SpellingCheck
        {
            get { return _SpellingCheck; }
            set
            {
                _SpellingCheck = value;
                _RichTextSpellCheckFlag = value;
            }
        }
        private static bool _LinksAcrossAllVersions = false;
        public static bool LinksAcrossAllVersions
        {
            get { return _LinksAcrossAllVersions; }
            set
            {
                _LinksAcrossAllVersions = value;
            }
        }
        public static bool ConfirmMove
        {
            get;
            set;
        }
        public static bool CheckInnoProtocol { get; set; } = true;
        /// <summary>
        /// ReadIniFile also sets this from the registry before it reads the file.
        /// </summary>
        public static bool UseOnlineHelp
        {
            get;
            set;
        }
        public static string StartPageSourceURL { get; set; } = "";
        public static string WebProxy { get; set; } = "";
        public static bool DiagNoPlugins
        {
            get;
            set;
        }

        public static bool DiagTracing
        {
            get;
            set;
        }

        #endregion

        #region Advanced
        /// <summary>
        /// ReadIniFile replaces this field directly, so loading the file sends no SmartIcons change
        /// message.
        /// </summary>
        private static SmartIconSet _SmartIconInfoMode = new SmartIconSet();

        public static SmartIconSet SmartIconInfoMode
        {
            get
            {
                return _SmartIconInfoMode;
            }
            set
            {
                // Change is judged with SmartIconSet.Equals before the assignment. An equal set is
                // still stored but sends no message.
                bool changed = !_SmartIconInfoMode.Equals(value);
                _SmartIconInfoMode = value;
                if (changed)
                {
                    FrameworkAccess.SendOptionChangedMessage(OptionType.SmartIcons);
                }
            }
        }
        private const string strSmartIconInfoMode = "SmartIconInfoMode";

        public const string DynDiaCompletenessString = "DynDiaCompleteness";

        /// <summary>
        /// True when the current set contains the DynDiaCompleteness entry. It has no setter and
        /// changes only through SmartIconInfoMode.
        /// </summary>
        public static bool ShowDynDiaCompleteness
        {
            get { return SmartIconInfoMode.Contains(DynDiaCompletenessString); }
        }
        private static bool _DiagramContent = false;

        /// <summary>
        /// Only a real change sends the DDContent message. ReadIniFile writes _DiagramContent
        /// directly, so loading sends none.
        /// </summary>
        public static bool DiagramContent
        {
            get
            {
                return _DiagramContent;
            }
            set
            {
                bool changed = !(_DiagramContent == value);
                _DiagramContent = value;
                if (changed)
                {
                    FrameworkAccess.SendOptionChangedMessage(OptionType.DDContent);
                }
            }
        }
        private const string strDiagramContent = "DiagramContent";

        private static bool _notification = false;

        /// <summary>
        /// Unlike the other options in this region, ReadIniFile assigns this through the property,
        /// so loading a value that differs from the current one sends a VersionStatusColors
        /// message.
        /// </summary>
        public static bool Notification
        {
            get
            {
                return _notification;
            }
            set
            {
                bool changed = !(_notification == value);
                _notification = value;
                if (changed)
                {
                    FrameworkAccess.SendOptionChangedMessage(OptionType.VersionStatusColors);
                }
            }
        }
        private const string strNotification = "Notification";

        /// <summary>
        /// Null until the file or a caller sets it.
        /// </summary>
        private static string _ColourLabel;
        public static string ColourLabel
        {
            get { return _ColourLabel; }
            set
            {
                // Strings are compared by value, so going from null to any string, even an empty
                // one, counts as a change.
                bool changed = _ColourLabel != value;
                _ColourLabel = value;
                if (changed)
                {
                    FrameworkAccess.SendOptionChangedMessage(OptionType.LifeCycle);
                }
            }
        }
        private const string strColourLabel = "ColourLabel";

        private static ColorSelection _ColourDisplayMode = ColorSelection.AllVisibleDocumentStates;
        /// <summary>
        /// Shares the LifeCycle message with ColourLabel, so a change to either sends the same
        /// notification.
        /// </summary>
        public static ColorSelection ColourDisplayMode
        {
            get { return _ColourDisplayMode; }
            set
            {
                bool changed = !(_ColourDisplayMode == value);
                _ColourDisplayMode = value;
                if (changed)
                {
                    FrameworkAccess.SendOptionChangedMessage(OptionType.LifeCycle);
                }
            }
        }
        private const string strColourDisplayMode = "ColourDisplayMode";

        /// <summary>
        /// Null means the flag has not been set or read yet; the getter then seeds it from
        /// SpellingCheck.
        /// </summary>
        private static bool? _RichTextSpellCheckFlag;

        public static bool RichTextSpellCheckFlag
        {
            get 
            {
                // Example: ReadIniFile stores a loaded False in _SpellingCheck without calling the
                // setter, so this field is still null. The first read then assigns false and
                // returns it. Later reads return the stored value even if _SpellingCheck changes
                // by another path.
                return _RichTextSpellCheckFlag ?? (_RichTextSpellCheckFlag = SpellingCheck).Value; 
            }
            set
            {
                _RichTextSpellCheckFlag = value;
            }
        }

        private const string strSettingsPerVersion = "SettingsPerVersion";
        
        public static bool SettingsPerVersion { get; set; }

        #endregion


        #region Read/Write IniFile
        /// <summary>
        /// Runs once, after all static initializers, on the first use of a non-constant member.
        /// This puts the file values over the defaults before any caller sees them.
        /// </summary>
        static GlobalOptions()
        {
            ReadIniFile();
        }

        /// <summary>
        /// Returns false only when the file yields no root element. It returns true after a full
        /// read and also after a caught exception. In that case, options read before the failing
        /// one keep their new values and the rest stay unchanged.
        /// </summary>
        public static bool ReadIniFile()
        {
            // Seeded from the registry first so it has a value even when the file or its entry is
            // absent. Online help is on whenever no local help page is registered.
            UseOnlineHelp = !RegistryManager.RegistryManager.HasValue(RegistryEntry.LocalHelpPage);

            string path = ConfigFile.GetPath("DisplayOptions.xml");

            try
            {
                ConfigFile cfgFile = new ConfigFile(path);
                string attrValue;
                if (cfgFile.Root == null)
                    return false;

                XmlNodeList displayRootList = cfgFile.Root.GetElementsByTagName("DisplayOptions");
                // Only the first DisplayOptions element is used. If there is none, the display
                // block is skipped and the diagnosis block still runs.
                XmlElement displayRoot = (displayRootList.Count > 0)
                  ? (XmlElement)displayRootList[0] : null;
                if (displayRoot != null)
                {
                    if (ReadAttribute(displayRoot, strTheme, out attrValue))
                        Theme = attrValue;
                    // Integer options go through System.Convert.ToInt32, which throws on
                    // non-numeric text. That ends reading at this option through the catch below.
                    if (ReadAttribute(displayRoot, strDetailOpenLevelCount, out attrValue))
                        DetailOpenLevelCount = System.Convert.ToInt32(attrValue);

                    // Options Text Editor

                    if (ReadAttribute(displayRoot, strTextSize, out attrValue))
                        TextSize = System.Convert.ToInt32(attrValue);
                    // An invalid family name falls back to Verdana rather than keeping the
                    // previous TextFont.
                    if (ReadAttribute(displayRoot, strTextFont, out attrValue))
                        TextFont = FontDescription.IsValidFontFamilyName(attrValue) ? attrValue : DefaultTextFont;
                    if (ReadAttribute(displayRoot, strAsciiTextFont, out attrValue))
                        AsciiTextFontFamily = new FontFamily(FontDescription.IsValidFontFamilyName(attrValue) ? attrValue : defaultAsciiTextFont);
                    if (ReadAttribute(displayRoot, strAsciiTextSize, out attrValue))
                        AsciiTextSize = System.Convert.ToInt32(attrValue);
                    if (ReadAttribute(displayRoot, strParagraphSpacing, out attrValue))
                        ParagraphSpacing = System.Convert.ToInt32(attrValue);
                    if (ReadAttribute(displayRoot, strPageWidth, out attrValue))
                        PageWidth = System.Convert.ToInt32(attrValue);

                    // Options Copy to Clipboard

                    if (ReadAttribute(displayRoot, strClipboardFormat, out attrValue))
                        ClipboardFormat = (ClipboardFormat)Convert(attrValue, typeof(ClipboardFormat));
                    // Same validation and fallback as TextFont, using the same default font name.
                    if (ReadAttribute(displayRoot, strClipboardTextFont, out attrValue))
                        ClipboardTextFont = FontDescription.IsValidFontFamilyName(attrValue) ? attrValue : DefaultTextFont;
                    if (ReadAttribute(displayRoot, strClipboardTextSize, out attrValue))
                        ClipboardTextSize = System.Convert.ToInt32(attrValue);

                    // Miscellaneous Options

                    if (ReadAttribute(displayRoot, strCheckInnoProtocol, out attrValue))
                        CheckInnoProtocol = attrValue == bool.TrueString;
                    // The stored value can only switch online help on. With a local help page
                    // registered, True enables it and any other text disables it; without one, it
                    // stays true whatever the file says.
                    if (ReadAttribute(displayRoot, strUseOnlineHelp, out attrValue))
                        UseOnlineHelp = attrValue == bool.TrueString
                          || !RegistryManager.RegistryManager.HasValue(RegistryEntry.LocalHelpPage);
                    if (ReadAttribute(displayRoot, strStartPageSourceURL, out attrValue))
                        StartPageSourceURL = attrValue;
                    if (ReadAttribute(displayRoot, strWebProxy, out attrValue))
                        WebProxy = attrValue;
                    // Boolean options compare with bool.TrueString exactly, so only True turns
                    // them on; true, TRUE or 1 read as false. WriteIniFile writes bool.ToString,
                    // which gives True or False, so its own output reads back unchanged.
                    if (ReadAttribute(displayRoot, strImplicitOpenUnlocked, out attrValue))
                        ImplicitOpenUnlocked = attrValue == bool.TrueString;
                    if (ReadAttribute(displayRoot, strConfirmPropertyChanges, out attrValue))
                        ConfirmPropertyChanges = attrValue == bool.TrueString;
                    if (ReadAttribute(displayRoot, strROPropsMode, out attrValue))
                        ROPropsMode = attrValue;
                    if (ReadAttribute(displayRoot, strExclusiveExpander, out attrValue))
                        ExclusiveExpander = attrValue == bool.TrueString;
                    if (ReadAttribute(displayRoot, strEditDeclaration, out attrValue))
                        EditDeclaration = attrValue == bool.TrueString;
                    if (ReadAttribute(displayRoot, strHeaderAdorner, out attrValue))
                        HeaderAdorner = attrValue == bool.TrueString;
                    if (ReadAttribute(displayRoot, strDiagramFlashing, out attrValue))
                        DiagramFlashing = attrValue == bool.TrueString;
                    if (ReadAttribute(displayRoot, strSelectFirstTableRow, out attrValue))
                        SelectFirstTableRow = attrValue == bool.TrueString;
                    // Writes the backing field, so the rich-text flag is not updated here. It
                    // takes this value later through the RichTextSpellCheckFlag getter if it is
                    // still null.
                    if (ReadAttribute(displayRoot, strSpellingCheck, out attrValue))
                        _SpellingCheck = attrValue == bool.TrueString;
                    if (ReadAttribute(displayRoot, strLinksAcrossAllVersions, out attrValue))
                        LinksAcrossAllVersions = attrValue == bool.TrueString;
                    if (ReadAttribute(displayRoot, strOwnF3Group, out attrValue))
                        OwnF3Group = attrValue == bool.TrueString;

                    // ChangeSets settings

                    if (ReadAttribute(displayRoot, strShowChangeSets, out attrValue))
                        ShowChangeSets = attrValue == bool.TrueString;
                    if (ReadAttribute(displayRoot, strUseRecentChangeSet, out attrValue))
                        UseRecentChangeSet = attrValue == bool.TrueString;

                    if (ReadAttribute(displayRoot, strConfirmMove, out attrValue))
                        ConfirmMove = attrValue == bool.TrueString;

                    //Advanced

                    if (ReadAttribute(displayRoot, strColourLabel, out attrValue))
                        _ColourLabel = attrValue;
                    // The colour options, the smart icon set and DiagramContent go to their
                    // backing fields, which skips the setters and their option-changed messages.
                    if (ReadAttribute(displayRoot, strColourDisplayMode, out attrValue))
                        _ColourDisplayMode = StringToColourDisplayMode(attrValue);
                    // The stored string is passed unchanged to the SmartIconSet constructor.
                    if (ReadAttribute(displayRoot, strSmartIconInfoMode, out attrValue))
                        _SmartIconInfoMode = StringToSmartIconInfoMode(attrValue);
                    if (ReadAttribute(displayRoot, strDiagramContent, out attrValue))
                        _DiagramContent = attrValue == bool.TrueString;
                    if (ReadAttribute(displayRoot, strSettingsPerVersion, out attrValue))
                        SettingsPerVersion = attrValue == bool.TrueString;
                    if (ReadAttribute(displayRoot, strNotification, out attrValue))
                        Notification = attrValue == bool.TrueString;
                }

                // Diagnosis Settings

                displayRootList = cfgFile.Root.GetElementsByTagName("DiagnosisOptions");
                if (displayRootList.Count > 0)
                    displayRoot = (XmlElement)displayRootList[0];
                if (displayRoot != null)
                {
                    if (ReadAttribute(displayRoot, strDiagNoPlugins, out attrValue))
                        DiagNoPlugins = attrValue == bool.TrueString;
                    if (ReadAttribute(displayRoot, strDiagTracing, out attrValue))
                        DiagTracing = attrValue == bool.TrueString;
                }
            }
            catch (Exception ex)
            {
                // Reading stops at the option that failed, and the method still returns true.
                Log.WritingIniFileErrorOut(path, ex);
            }

            return true;
        }

        /// <summary>
        /// Builds a fresh document from the current property values and writes it over the file, so
        /// entries not produced here are not kept. Its DisplayOptions and DiagnosisOptions sections
        /// and its element layout match what ReadIniFile looks for.
        /// </summary>
        public static void WriteIniFile()
        {
            string path =
              ConfigFile.GetPath("DisplayOptions.xml");

            try
            {
                // Created without a path, so nothing from the existing file is merged in.
                ConfigFile cfgFile = new ConfigFile();

                // Display Settings

                XmlElement displayRoot =
                  XmlHelper.CreateXmlElement(cfgFile.Root, "DisplayOptions");

                // Strings go through the string overload and integers through the int overload;
                // booleans and enums are turned into text with ToString first.
                WriteAttribute(displayRoot, strTheme, Theme);
                WriteAttribute(displayRoot, strDetailOpenLevelCount, DetailOpenLevelCount);

                // Options Text Editor

                WriteAttribute(displayRoot, strTextSize, TextSize);
                WriteAttribute(displayRoot, strTextFont, TextFont);

                // Saved by FontFamily.Source, the name ReadIniFile passes back to the FontFamily
                // constructor.
                WriteAttribute(displayRoot, strAsciiTextFont, AsciiTextFontFamily.Source);
                WriteAttribute(displayRoot, strAsciiTextSize, AsciiTextSize);
                WriteAttribute(displayRoot, strPageWidth, PageWidth);
                WriteAttribute(displayRoot, strParagraphSpacing, ParagraphSpacing);

                // Options Copy to Clipboard

                WriteAttribute(displayRoot, strClipboardFormat, ClipboardFormat.ToString());
                WriteAttribute(displayRoot, strClipboardTextFont, ClipboardTextFont);
                WriteAttribute(displayRoot, strClipboardTextSize, ClipboardTextSize);

                // Miscellaneous Options

                WriteAttribute(displayRoot, strUseOnlineHelp, UseOnlineHelp.ToString());
                WriteAttribute(displayRoot, strCheckInnoProtocol, CheckInnoProtocol.ToString());
                WriteAttribute(displayRoot, strStartPageSourceURL, StartPageSourceURL);
                WriteAttribute(displayRoot, strWebProxy, WebProxy);
                WriteAttribute(displayRoot, strImplicitOpenUnlocked,
                  ImplicitOpenUnlocked.ToString());
                WriteAttribute(displayRoot, strConfirmPropertyChanges,
                  ConfirmPropertyChanges.ToString());
                WriteAttribute(displayRoot, strROPropsMode, ROPropsMode);
                WriteAttribute(displayRoot, strExclusiveExpander, ExclusiveExpander.ToString());
                WriteAttribute(displayRoot, strEditDeclaration, EditDeclaration.ToString());
                WriteAttribute(displayRoot, strHeaderAdorner, HeaderAdorner.ToString());
                WriteAttribute(displayRoot, strDiagramFlashing, DiagramFlashing.ToString());
                WriteAttribute(displayRoot, strSelectFirstTableRow, SelectFirstTableRow.ToString());
                WriteAttribute(displayRoot, strSpellingCheck, SpellingCheck.ToString());
                WriteAttribute(displayRoot, strLinksAcrossAllVersions,
                  LinksAcrossAllVersions.ToString());
                WriteAttribute(displayRoot, strOwnF3Group, OwnF3Group.ToString());
                WriteAttribute(displayRoot, strColourLabel, ColourLabel);
                WriteAttribute(displayRoot, strColourDisplayMode, ColourDisplayMode.ToString());
                // ReadIniFile rebuilds the set by passing this text to the SmartIconSet string
                // constructor, so the two must agree on the format.
                WriteAttribute(displayRoot, strSmartIconInfoMode, SmartIconInfoMode.ToString());
                WriteAttribute(displayRoot, strDiagramContent, DiagramContent.ToString());
                WriteAttribute(displayRoot, strSettingsPerVersion, SettingsPerVersion.ToString());

                // ChangeSets settings

                WriteAttribute(displayRoot, strShowChangeSets, ShowChangeSets.ToString());
                WriteAttribute(displayRoot, strUseRecentChangeSet, UseRecentChangeSet.ToString());

                WriteAttribute(displayRoot, strNotification, Notification.ToString());
                WriteAttribute(displayRoot, strConfirmMove, ConfirmMove.ToString());

                // Diagnosis Settings

                XmlElement diagnosisRoot =
                  XmlHelper.CreateXmlElement(cfgFile.Root, "DiagnosisOptions");

                WriteAttribute(diagnosisRoot, strDiagNoPlugins,
                  DiagNoPlugins.ToString());
                WriteAttribute(diagnosisRoot, strDiagTracing,
                  DiagTracing.ToString());

                // The write happens only after the whole document is built, so an exception while
                // building leaves the file on disk unchanged.
                cfgFile.Write(path);
            }
            catch (Exception ex)
            {
                Log.WritingIniFileErrorOut(path, ex);
            }
        }

        /// <summary>
        /// GetElementsByTagName searches all descendants, not only direct children. The first
        /// element found supplies the value from its attribute of the same name. Returns false,
        /// with attrValue null, when no such element exists.
        /// </summary>
        private static bool ReadAttribute(XmlElement displayRoot, string attrName,
          out string attrValue)
        {
            attrValue = null;

            XmlNodeList nodeList = displayRoot.GetElementsByTagName(attrName);
            foreach (XmlNode node in nodeList)
            {
                if (node is XmlElement)
                {
                    XmlAttribute attr =
                      XmlHelper.GetXmlAttribute(node, attrName);
                    attrValue = attr.Value;
                    return true;
                }
            }

            return false;
        }

        #region Coverts to Strings
        /// <summary>
        /// Enum.TryParse without ignoreCase is case-sensitive and also accepts numeric text. Any
        /// other text, null included, yields AllVisibleDocumentStates.
        /// </summary>
        private static ColorSelection StringToColourDisplayMode(String name)
        {
            ColorSelection mode;
            if (!Enum.TryParse(name, out mode))
                mode = ColorSelection.AllVisibleDocumentStates;
            return mode;
        }

        private static SmartIconSet StringToSmartIconInfoMode(string name)
        {
            return new SmartIconSet(name);
        }

        #endregion
        /// <summary>
        /// Converts a string (from .ini file) to a given
        /// value
        /// </summary>
        /// <param name="stringFormat">String value</param>
        /// <param name="returnType">Desired type</param>
        private static object Convert(string stringFormat, Type returnType)
        {
            // Matches the stored text exactly against each member name. When nothing matches it
            // returns null, and the caller's cast to ClipboardFormat then throws, which ends
            // reading through ReadIniFile's catch.
            if (returnType == typeof(ClipboardFormat))
            {
                foreach (var possibleFormat in Enum.GetValues(typeof(ClipboardFormat)))
                    if (possibleFormat != null && possibleFormat.ToString() == stringFormat)
                        return (ClipboardFormat)possibleFormat;
                return null;
            }
            
            // Any other requested type is rejected with a localized message.
            throw new NotImplementedException(NlsErr.ConverterTypeNotSupported + ": " + returnType + ".");
        }

        /// <summary>
        /// Creates a child element named attrName under the given root and puts the value in an
        /// attribute of the same name, the layout ReadAttribute expects.
        /// </summary>
        private static void WriteAttribute(XmlElement displayRoot, string attrName,
          string attrValue)
        {
            XmlHelper.CreateXmlAttribute(XmlHelper.CreateXmlElement(displayRoot, attrName),
              attrName, attrValue);
        }

        /// <summary>
        /// Integer variant: the number is handed to XmlHelper as an int.
        /// </summary>
        private static void WriteAttribute(XmlElement displayRoot, string attrName,
          int attrValue)
        {
            XmlHelper.CreateXmlAttribute(XmlHelper.CreateXmlElement(displayRoot, attrName),
              attrName, attrValue);
        }
        #endregion Read/Write IniFile
    }
}
