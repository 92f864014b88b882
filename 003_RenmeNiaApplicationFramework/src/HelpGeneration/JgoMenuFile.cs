/*
 * Builds the localized help output for menu commands in German and English at once, plus a
 * German-only list of the variables it defines. Each resource string holds its text in segments
 * separated by "<§>": segment 0 is German, segment 1 is English, and segment 2 is an identifier
 * used to build variable names. Callers walk the menu tree in order: GenTab, then GenGroup or
 * GenBackstageGroup, then GenMenu, GenControl, GenDialogStarter or GenProperty. Each call fills
 * the document nodes that the previous call stored in the shared per-language arrays. Write saves
 * everything at the end, together with the error log collected along the way.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using RenmeNia.Nls;
using RenmeNia.Util;

#endregion

namespace RenmeNia.ApplicationFramework.HelpGeneration
{
    internal class JgoMenuFile
    {
        #region Members

        readonly XmlDocument _lstDocument;
        /// <summary>
        /// Slot 0 holds German and slot 1 holds English in this array and in every other
        /// two-element array here, matching deIdx and enIdx.
        /// </summary>
        readonly XmlDocument[] _varDocument = new XmlDocument[2];
        readonly XmlElement _lstBody;
        readonly XmlDocument[] _rbnDocument = new XmlDocument[2];
        readonly XmlElement[] _varRoot = new XmlElement[2];
        /// <summary>
        /// The next three arrays are cursors into the snippet documents. _rbnTab is set by GenTab,
        /// _rbnGroup by the group methods, and _rbnMenu lazily by GenControl, so a later call
        /// appends beneath whatever the previous call left there.
        /// </summary>
        readonly XmlElement[] _rbnBody = new XmlElement[2];
        readonly XmlElement[] _rbnTab = new XmlElement[2];
        readonly XmlElement[] _rbnGroup = new XmlElement[2];
        readonly XmlElement[] _rbnMenu = new XmlElement[2];
        readonly string[] registerText = new string[2];
        readonly string[] groupText = new string[2];
        readonly string[] dialogStarterText = new string[2];

        private const string sep = ">";
        private const int deIdx = 0;
        private const int enIdx = 1;
        /// <summary>
        /// Segment index passed to GetSeg to read the identifier part, which is used for variable
        /// names and the hard-coded group check.
        /// </summary>
        private const int logIdx = 2;

        /// <summary>
        /// Element names are written with this placeholder prefix, and SaveDocument swaps it for
        /// the real namespace prefix as plain text after serialization.
        /// </summary>
        private const string MadCapNmspDummy = "MadCapNmsp__";
        private const string madCapVar = MadCapNmspDummy + "variable";

        private const string menuPrefix = "UIVar_Menu.Menu";

        /// <summary>
        /// Starts with a German heading. AddError appends one line per problem, and Write always
        /// saves it, even when nothing was added.
        /// </summary>
        private string _errors = "Fehler:" + Environment.NewLine + Environment.NewLine;
        /// <summary>
        /// Keys are the language index followed by the variable name, for example
        /// "0MenuTabHomeCopy". This lets each name be emitted once per language even when several
        /// calls produce it.
        /// </summary>
        private List<string> _generatedVars = new List<string>();

        #endregion

        #region Initialize

        /// <summary>
        /// Creates, for each language, a variable set with a CatapultVariableSet root and an html
        /// snippet with an empty body. It also creates one German-only html list with a stylesheet
        /// link and a heading. The meta comments are added before each root element so they appear
        /// first in the saved file.
        /// </summary>
        internal JgoMenuFile(HelpWriter.AppType type)
        {
            this.registerText[deIdx] = "Register";
            this.groupText[deIdx] = "Gruppe";
            this.dialogStarterText[deIdx] = "Dialogstarter";
            this.registerText[enIdx] = "Register";
            this.groupText[enIdx] = "Group";
            this.dialogStarterText[enIdx] = "Dialog Box Launcher";

            for (int i = 0; i <= 1; i++)
            {
                this._varDocument[i] = new XmlDocument();
                XmlNode xmlNode = this._varDocument[i].CreateXmlDeclaration("1.0", "UTF-8", (string)null);
                this._varDocument[i].AppendChild(xmlNode);
                this.JgoGenMetaInfo(this._varDocument[i]);
                this._varRoot[i] = XmlHelper.CreateXmlElement((XmlNode)this._varDocument[i], "CatapultVariableSet");
                this._rbnDocument[i] = new XmlDocument();
                XmlNode xmlNode1 = this._rbnDocument[i].CreateXmlDeclaration("1.0", "UTF-8", (string)null);
                this._rbnDocument[i].AppendChild(xmlNode1);
                this.JgoGenMetaInfo(this._rbnDocument[i]);
                XmlElement xmlElement = XmlHelper.CreateXmlElement((XmlNode)this._rbnDocument[i], "html");
                XmlHelper.CreateXmlAttribute((XmlNode)xmlElement, "xmlns:MadCap", "http://www.madcapsoftware.com/Schemas/MadCap.xsd");
                this._rbnBody[i] = XmlHelper.CreateXmlElement((XmlNode)xmlElement, "body");
            }
            this._lstDocument = new XmlDocument();
            XmlNode xmlNode2 = this._lstDocument.CreateXmlDeclaration("1.0", "UTF-8", (string)null);
            this._lstDocument.AppendChild(xmlNode2);
            this.JgoGenMetaInfo(this._lstDocument);
            XmlElement xmlElement1 = XmlHelper.CreateXmlElement((XmlNode)this._lstDocument, "html");
            XmlHelper.CreateXmlAttribute((XmlNode)xmlElement1, "xmlns:MadCap", "http://www.madcapsoftware.com/Schemas/MadCap.xsd");
            XmlElement xmlElement2 = XmlHelper.CreateXmlElement((XmlNode)XmlHelper.CreateXmlElement((XmlNode)xmlElement1, "head"), "link");
            XmlHelper.CreateXmlAttribute((XmlNode)xmlElement2, "href", "../Resources/Stylesheets/solnonex-style.css");
            XmlHelper.CreateXmlAttribute((XmlNode)xmlElement2, "rel", "stylesheet");
            this._lstBody = XmlHelper.CreateXmlElement((XmlNode)xmlElement1, "body");
            XmlHelper.CreateXmlElement((XmlNode)this._lstBody, "h1").InnerText = "Variablen aus UIVar_MenuCascades";

        }

        /// <summary>
        /// Appends two comments to the document: the assembly version and the local time of
        /// generation.
        /// </summary>
        private void JgoGenMetaInfo(XmlDocument doc)
        {
            string versionInfo = AssemblyVersionInfo.Info;
            XmlComment node1 = doc.CreateComment(" Version: " + versionInfo + " ");
            doc.AppendChild((XmlNode)node1);
            node1 = doc.CreateComment(" " + DateTime.Now.ToString() + " ");
            doc.AppendChild((XmlNode)node1);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Adds a collapsible section per language whose heading reads, for example, "Register
        /// Home" or, when a category is given, "Register Cat&gt;Home". Its body becomes the current
        /// tab that the group calls fill.
        /// </summary>
        internal void GenTab(string ctgName, string tabName)
        {
            for (int index = 0; index <= 1; ++index)
            {
                XmlElement xmlNode = XmlHelper.CreateXmlElement((XmlNode)this._rbnBody[index], MadCapNmspDummy + "dropDown");
                XmlElement element = XmlHelper.CreateXmlElement((XmlNode)xmlNode, MadCapNmspDummy + "dropDownHead");
                XmlHelper.CreateXmlAttribute((XmlNode)element, "class", "H2");
                XmlElement xmlElement = XmlHelper.CreateXmlElement((XmlNode)element, MadCapNmspDummy + "dropDownHotspot");
                XmlHelper.CreateXmlAttribute((XmlNode)xmlElement, "class", "H2");
                xmlElement.InnerText = this.registerText[index] + " " + (ctgName != null ? GetSeg(ctgName, index) + ">" : "") + GetSeg(tabName, index);
                this._rbnTab[index] = XmlHelper.CreateXmlElement((XmlNode)xmlNode, MadCapNmspDummy + "dropDownBody");
            }
        }

        /// <summary>
        /// Opens a properties container directly under the current tab with no group heading; the
        /// tab name is not used.
        /// </summary>
        internal void GenBackstageGroup(string tabName)
        {
            for (int index = 0; index <= 1; ++index)
            {
                this._rbnGroup[index] = XmlHelper.CreateXmlElement((XmlNode)this._rbnTab[index], "div");
                XmlHelper.CreateXmlAttribute((XmlNode)this._rbnGroup[index], "class", "properties");
            }
        }

        /// <summary>
        /// Registers a variable for the group by passing the group as the control, so the name is
        /// the tab id plus the group id. It then writes a "Gruppe"/"Group" caption and opens a
        /// fresh properties container that later controls append to.
        /// </summary>
        internal void GenGroup(string tabName, string grpName)
        {
            this.GenVariable(tabName, null, null, grpName, null);
            for (int index = 0; index <= 1; ++index)
            {
                XmlElement xmlNode = XmlHelper.CreateXmlElement((XmlNode)this._rbnTab[index], "p");
                xmlNode.InnerText = this.groupText[index] + " " + GetSeg(grpName, index);
                XmlHelper.CreateXmlAttribute((XmlNode)xmlNode, "class", "shortdesc");
                this._rbnGroup[index] = XmlHelper.CreateXmlElement((XmlNode)this._rbnTab[index], "div");
                XmlHelper.CreateXmlAttribute((XmlNode)this._rbnGroup[index], "class", "properties");
            }
            // Only the group whose identifiers are TabDifferences and GrpFind gets one extra fixed
            // property from the NlsMenu resources.
            if (GetSeg(tabName, 2) == "TabDifferences" && GetSeg(grpName, 2) == "GrpFind")
            {
                this.GenProperty(NlsMenu.JgoSyncGroupFind, NlsMenu.JgoSyncGroupFindTT);
            }
        }


        /// <summary>
        /// Adds a labelled entry with no shortcut to the current group in both languages. The label
        /// and tooltip are split into their German and English segments.
        /// </summary>
        internal void GenProperty(string label, string tt)
        {
            this.GenProperty(this._rbnGroup[0], GetSeg(label, 0), (string)null, GetSeg(tt, 0));
            this.GenProperty(this._rbnGroup[1], GetSeg(label, 1), (string)null, GetSeg(tt, 1));
        }

        internal void GenMenu(string tabName, string grpName, string menuName, string tt)
        {
            // The menu is registered as the last path part, giving a name such as
            // "MenuTabHomeGrpEditPaste".
            this.GenVariable(tabName, grpName, null, menuName, null);
            for (int langIdx = 0; langIdx <= 1; ++langIdx)
            {
                this.GenProperty(this._rbnGroup[langIdx], GetSeg(menuName, langIdx), (string)null, this.GetDescription(langIdx, tt, tabName, grpName, menuName));
                // Clearing the cursor makes the next GenControl that has a menu name open a new
                // sub-container under this menu's entry instead of reusing the previous menu's.
                this._rbnMenu[langIdx] = null;
            }
        }

        internal void AddError(string text, string tabName, string grpName, string ctrlName)
        {
            // For the log, a control is reduced to its identifier, while the tab and group are
            // reduced to their German text. Missing control and group names are replaced by German
            // placeholders, so each line reads like "Tooltipp fehlt (Copy in
            // Start>Zwischenablage)".
            ctrlName = ctrlName != null ? (ctrlName.Contains("§") ? GetSeg(ctrlName, 2) : ctrlName) : "Control ohne Namen";
            tabName = tabName.Contains("§") ? GetSeg(tabName, 0) : tabName;
            grpName = grpName != null ? (grpName.Contains("§") ? GetSeg(grpName, 0) : grpName) : "Gruppe ohne Namen";
            _errors += NlsText.Get("{0} ({1} in {2}>{3})", text, ctrlName, tabName, grpName) + Environment.NewLine;
        }

        /// <summary>
        /// Returns the tooltip segment for the language with each listed marker replaced by a line
        /// break, and with doubled breaks collapsed, so GenProperty can split it into paragraphs.
        /// </summary>
        private string GetDescription(int langIdx, string desc, string tabName, string grpName, string ctrlName)
        {
            if (string.IsNullOrEmpty(desc))
            {
                // Both languages get the placeholder text, but the error is logged only once, on
                // the German pass.
                if (langIdx == 0)
                {
                    AddError("Tooltipp fehlt", tabName, grpName, ctrlName);
                }
                return "FEHLENDER TOOLTIPP!!!!!";
            }
            return (GetSeg(desc, langIdx) ?? string.Empty).Replace("°I!", "\n").Replace("°S!", "\n").Replace("°W!", "\n").Replace("°B!", "\n").Replace("°A!", "\n").Replace("°R!", "\n").Replace("°0!", "\n").Replace("\n\n", "\n");
        }

        internal void GenControl(string tabName, string grpName, string menuName, string ctrlName, string desc, string shortcut)
        {
            this.GenVariable(tabName, grpName, menuName, ctrlName, shortcut);
            // A control that belongs to a menu goes into that menu's propdesc container, created
            // on first use after GenMenu reset it. Otherwise it goes straight into the group.
            bool flag = menuName != null;
            for (int langIndex = 0; langIndex <= 1; ++langIndex)
            {
                if (flag && this._rbnMenu[langIndex] == null)
                {
                    this._rbnMenu[langIndex] = XmlHelper.CreateXmlElement((XmlNode)this._rbnGroup[langIndex], "div");
                    XmlHelper.CreateXmlAttribute((XmlNode)this._rbnMenu[langIndex], "class", "propdesc");
                }

                this.GenProperty(flag ? this._rbnMenu[langIndex] : this._rbnGroup[langIndex], GetSeg(ctrlName, langIndex), GetShortcut(shortcut, langIndex), GetDescription(langIndex, desc, tabName, grpName, ctrlName));
            }
        }

        /// <summary>
        /// Writes an entry labelled, for example, "Dialog Box Launcher (Font)". No variable is
        /// generated for it.
        /// </summary>
        internal void GenDialogStarter(string tabName, string grpName, string ctrlName, string desc)
        {
            for (int index = 0; index <= 1; ++index)
            {
                this.GenProperty(this._rbnGroup[index], this.dialogStarterText[index] + " (" + GetSeg(ctrlName, index) + ")", (string)null, this.GetDescription(index, desc, tabName, grpName, ctrlName));
            }
        }

        /// <summary>
        /// English key names are kept as they are. For German, a few key names are replaced with
        /// symbols or German words. The method returns true on every path.
        /// </summary>
        bool CorrectKeyText(ref string keyText, int langIdx)
        {
            if (langIdx == enIdx)
            {
                return true;
            }
            if (keyText == "OemPlus")
            {
                keyText = "+";
            }
            if (keyText == "OemMinus")
            {
                keyText = "-";
            }
            if (keyText == "Enter")
            {
                keyText = "Eingabe";
            }
            if (keyText == "Space")
            {
                keyText = "Leertaste";
            }
            return true;
        }

        /// <summary>
        /// Admin builds list keys joined by '+', while other applications use a modifier-flags
        /// format. A null shortcut yields null, so no shortcut text or shortcut variable is
        /// produced.
        /// </summary>
        private string GetShortcut(string text, int langIdx)
        {
            if (text == null)
            {
                return null;
            }

            if(HelpWriter.Application == HelpWriter.AppType.Admin)
            {
                return GetShortcutAdmin(text, langIdx);
            }
            else
            {
                return GetShortcutDefault(text, langIdx);
            }
        }

        /// <summary>
        /// Splits on '+' and localizes only the parts that contain a segment separator. For
        /// example, "Strg&lt;§&gt;Ctrl+S" gives "Strg+S" for German and "Ctrl+S" for English.
        /// </summary>
        private string GetShortcutAdmin(string text, int langIdx)
        {
            // add all keys
            string retVal = "";
            string[] keys = text.Split('+');
            for (int i = 0; i < keys.Length; i++)
            {
                string curText = keys[i].Contains("§") ? GetSeg(keys[i], langIdx) : keys[i];
                if (i > 0)
                {
                    retVal += "+";
                }
                retVal += curText;
            }
            return retVal;
        }

        /// <summary>
        /// Expects either a single key name or modifier flags and a key separated by one space. Any
        /// other number of parts leaves keyText null and returns null.
        /// </summary>
        private string GetShortcutDefault(string text, int langIdx)
        {
            if (text == null)
            {
                return null;
            }
            string retVal = string.Empty;
            string keyText = null;
            string[] s = text.Split(' ');
            switch (s.Length)
            {
                case 1:
                    keyText = s[0];
                    if (!this.CorrectKeyText(ref keyText, langIdx))
                    {
                        return null;
                    }
                    break;
                case 2:
                    keyText = s[1];
                    if (!this.CorrectKeyText(ref keyText, langIdx))
                    {
                        return null;
                    }

                    // Flags are tested with Contains, so "sc K" and "cs K" both give Ctrl+Shift+K,
                    // always in the order Ctrl, Shift, Alt.
                    if (s[0].Contains("c"))
                    {
                        retVal += GetSeg(NlsMenu.KeyCtrl, langIdx) + "+";
                    }

                    if (s[0].Contains("s"))
                    {
                        retVal += GetSeg(NlsMenu.KeyShift, langIdx) + "+";
                    }

                    if (s[0].Contains("a"))
                    {
                        retVal += GetSeg(NlsMenu.KeyAlt, langIdx) + "+";
                    }
                    break;
            }
            if (keyText == null)
            {
                return null;
            }
            // The display name is looked up as "Key" plus the possibly corrected key text. For
            // example, "Space" in German becomes "Leertaste" and is looked up as "KeyLeertaste".
            // When no resource exists, the raw key text is appended.
            string ln = NlsMenu.ResourceManager.GetString("Key" + keyText);
            if (string.IsNullOrEmpty(ln))
            {
                return retVal + keyText;
            }
            return retVal + GetSeg(ln, langIdx);
        }

        /// <summary>
        /// A null label skips the entry entirely. Otherwise it writes a property div holding the
        /// label with any shortcut in parentheses, then one paragraph per line of the description.
        /// </summary>
        private void GenProperty(XmlElement parent, string value, string shortcut, string desc)
        {
            if (value == null)
            {
                return;
            }
            // Trailing colons from dialog-style labels are removed, so "Open:" becomes "Open".
            value = value.TrimEnd(':');

            XmlElement x1 = XmlHelper.CreateXmlElement((XmlNode)parent, "div");
            XmlHelper.CreateXmlAttribute((XmlNode)x1, "class", "property");
            XmlElement xmlElement1 = XmlHelper.CreateXmlElement((XmlNode)x1, "div");
            xmlElement1.InnerText = value + (shortcut != null ? " (" + shortcut + ")" : "");
            XmlHelper.CreateXmlAttribute((XmlNode)xmlElement1, "class", "propvalue");
            XmlElement element1 = XmlHelper.CreateXmlElement((XmlNode)x1, "div");
            XmlHelper.CreateXmlAttribute((XmlNode)element1, "class", "propdesc");
            foreach (string str in desc.Split(new string[1] { "\n" }, StringSplitOptions.None))
            {
                XmlElement xmlElement2 = XmlHelper.CreateXmlElement((XmlNode)element1, "p");
                xmlElement2.InnerText = str;
            }
        }

        /// <summary>
        /// Skips names already recorded for this language. On the German pass it also adds the
        /// text, the name and a variable reference to the list document.
        /// </summary>
        private void CreateVariable(XmlNode parent, int i, string name, string innerText)
        {
            if (!this._generatedVars.Contains(i.ToString() + name))
            {
                string str = innerText.TrimEnd(':');
                XmlElement x = XmlHelper.CreateXmlElement(parent, "Variable");
                x.InnerText = str;
                XmlHelper.CreateXmlAttribute((XmlNode)x, "Comment", "");
                XmlHelper.CreateXmlAttribute((XmlNode)x, "Name", name);
                if (i == 0)
                {
                    XmlHelper.CreateXmlElement((XmlNode)this._lstBody, "p").InnerText = str + "   (" + name + ")";
                    XmlElement xmlElement1 = XmlHelper.CreateXmlElement((XmlNode)XmlHelper.CreateXmlElement((XmlNode)this._lstBody, "p"), madCapVar);
                    XmlHelper.CreateXmlAttribute((XmlNode)xmlElement1, "name", "UIVar_MenuCascades." + name);
                    XmlHelper.CreateXmlAttribute((XmlNode)xmlElement1, "class", "uicontrol");
                    XmlHelper.CreateXmlElement((XmlNode)this._lstBody, "p").InnerText = "=====================================================================================";
                }
                this._generatedVars.Add(i.ToString() + name);
            }
        }

        /// <summary>
        /// Builds the variable name from the identifier segments and the text from the language
        /// segments joined by "&gt;". For example, tab "Start&lt;§&gt;Home&lt;§&gt;TabHome" and
        /// control "Kopieren&lt;§&gt;Copy&lt;§&gt;Copy" give the name "MenuTabHomeCopy" with the
        /// English text "Home&gt;Copy".
        /// </summary>
        private void GenVariable(string tabName, string grpName, string menuName, string ctrlName, string shortcut)
        {
            try
            {
                for (int i = deIdx; i <= enIdx; i++)
                {
                    string varName = GetSeg(tabName, 2) + (grpName != null ? GetSeg(grpName, 2) : "") + (menuName != null ? GetSeg(menuName, 2) : "") + GetSeg(ctrlName, 2);
                    string varText = GetSeg(tabName, i) + sep + (grpName != null ? GetSeg(grpName, i) + sep : "") + (menuName != null ? GetSeg(menuName, i) + sep : "") + GetSeg(ctrlName, i);
                    CreateVariable(this._varRoot[i], i, "Menu" + varName, varText);

                    // A shortcut adds two more variables. One has the full path name plus "SC",
                    // and one has only the control name plus "SC", such as "MenuCopySC" with "Copy
                    // (Ctrl+C)". The second is shared by every path ending in that control, and
                    // the dedup keeps its first text.
                    if (shortcut != null)
                    {
                        string shortcutText = GetShortcut(shortcut, i);
                        if ((shortcutText != null))
                        {
                            string sct = " (" + shortcutText + ")";
                            CreateVariable(this._varRoot[i], i, "Menu" + varName + "SC", varText + sct);
                            CreateVariable(this._varRoot[i], i, "Menu" + GetSeg(ctrlName, 2) + "SC", GetSeg(ctrlName, i) + sct);
                        }
                    }
                }
            }

            catch (Exception x)
            {
                // Any exception while building names or text becomes an error line, so generation
                // continues with the next item.
                AddError(x.Message, tabName, grpName, ctrlName);
            }
        }

        /// <summary>
        /// Writes the variable set and snippet into the "de" and "en" subfolders of outputDir, then
        /// the list and the error log into outputDir itself. Admin output carries an "Adm" prefix
        /// so it can sit beside the default files.
        /// </summary>
        internal void Write(string outputDir)
        {
            string sPrefix = HelpWriter.Application == HelpWriter.AppType.Admin ? "Adm" : "";

            string fileName;

            for (int i = 0; i <= 1; i++)
            {
                var langDir = this.GetDirName(i);
                var pathVar = Path.Combine(outputDir, langDir);

                fileName = Path.Combine(pathVar, string.Format("UIVar_{0}MenuCascades.flvar", sPrefix));
                SaveDocument(this._varDocument[i], fileName);

                fileName = Path.Combine(pathVar, string.Format("{0}MenuCmdsReference.flsnp", sPrefix));
                SaveDocument(this._rbnDocument[i], fileName);
            }
            fileName = Path.Combine(outputDir, string.Format("Variablen_UIVar_{0}MenuCascades.htm", sPrefix));
            SaveDocument(this._lstDocument, fileName);

            fileName = Path.Combine(outputDir, sPrefix + "errors.txt");
            using (TextWriter tw = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                tw.Write(this._errors);
            }
        }

        /// <summary>
        /// Serializing to a StringWriter makes the declaration say utf-16. That text is rewritten
        /// to UTF-8 to match the encoding actually used by File.WriteAllText, and the prefix
        /// placeholder is replaced in the same pass.
        /// </summary>
        static void SaveDocument(XmlDocument doc, string outputPath)
        {
            TextWriter w = new StringWriter();
            doc.Save(w);
            string s = w.ToString();
            s = s.Replace(MadCapNmspDummy, "MadCap:");
            s = s.Replace("encoding=\"utf-16\"", "encoding = \"UTF-8\"");
            File.WriteAllText(outputPath, s, Encoding.UTF8);
        }

        #endregion

        #region Helper

        /// <summary>
        /// Index 0 maps to "de" and any other index to "en".
        /// </summary>
        private string GetDirName(int langIndex)
        {
            switch (langIndex)
            {
                case 0:
                    return "de";
                default:
                    return "en";
            }
        }

        /// <summary>
        /// Returns the requested "&lt;§&gt;" segment. For example,
        /// "Datei&lt;§&gt;File&lt;§&gt;TabFile" with index 1 gives "File". Null, and the German
        /// marker text for no available check, give null. An index past the last segment returns an
        /// error text rather than throwing, so the problem shows up in the generated output.
        /// </summary>
        internal static string GetSeg(string s, int index)
        {
            if (s == null || s == "Keine Prüfung verfügbar")
            {
                return null;
            }
            try
            {
                return s.Split(new string[1] { "<§>" }, StringSplitOptions.None)[index];

            }
            catch (Exception ex)
            {
                return "ERROR in GetSeg: " + ex.Message;
            }
        }

        #endregion
    }
}
