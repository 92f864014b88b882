/*
 * Walks a ribbon's application menu, normal tabs and contextual tabs and records each visible
 * command in a JgoMenuFile as tab, group, menu and control entries with labels, tooltips and
 * shortcuts, then writes that file to a versioned output folder. Execute drives the run; JgoGenTab
 * and JgoGenGroup handle tabs and groups, and JgoGenControl recurses through nested panels, menus
 * and popups. Labels are three-part strings split by "<§>", and GetLogName reads the third part
 * for the special cases. Unknown control types are sent to AddError rather than stopping the run.
 * The static Application and GenDiaCreateGallery fields hold state across the whole walk.
 */
namespace RenmeNia.ApplicationFramework.HelpGeneration
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using RenmeNia.Windows.Controls.DateTimeEdit;
    using RenmeNia.Util.Public;
    using RenmeNia.Windows.Controls.Ribbon;
    using RenmeNia.Nls;

    using WindowMenu = ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu;

    /// <summary>
    /// This class generates the documentation of the ribbons of innovator x
    /// </summary>
    public class HelpWriter
    {
        /// <summary>
        /// The application type
        /// </summary>
        public enum AppType
        {
            /// <summary>
            /// Modelling application
            /// </summary>
            XShell  = 1,

            /// <summary>
            /// Administration application
            /// </summary>
            Admin,
        }

        /// <summary>
        /// Lets only the first diagram-create gallery found on TabDesign/GrpInsertGallery be
        /// written; JgoGenControl clears it on that first match and skips later matches. Nothing
        /// shown sets it back to true.
        /// </summary>
        private static bool GenDiaCreateGallery = true;
        /// <summary>
        /// Set at the start of Execute and read by GetApplMenuText, so it must be assigned before
        /// any traversal method runs.
        /// </summary>
        internal static AppType Application;


        /// <summary>
        /// Base output folder; Execute adds the assembly version info as a subfolder before
        /// writing.
        /// </summary>
        private const string ROOT_DIR = "\\\\fileserver.example\\tfsdrop\\Help_for_Writer";


        /// <summary>
        /// Start the generation of documentation for the ribbons of innovator x
        /// </summary>
        /// <param name="rbn">Menubar as starting point</param>
        /// <param name="type">The type of application for which this generator started. this types are stored in the enumeration <see cref="HelpWriter.AppType"/></param>
        public static void Execute(ExtRibbon rbn, AppType type = AppType.XShell)
        {
            // Stored before anything else because GetApplMenuText, which Execute and JgoGenControl
            // both call, depends on it.
            Application = type;

            // Without the "<§>" separator in this resource, the labels are not in the three-part
            // form that GetLogName and the special cases need, so the run returns without
            // generating or writing anything.
            if(!NlsMenu.TabStart.Contains("<§>"))
            {
                return;
            }

            // Collects every entry that the methods below generate; nothing is written until
            // file.Write at the end.
            JgoMenuFile file = new JgoMenuFile(type);

            var applMenu = rbn.ApplicationMenu as ActiproSoftware.Windows.Controls.Ribbon.Controls.Backstage;

            // The application menu is recorded first, as a tab with no contextual group plus a
            // backstage group. Its items then get this same text as tabName, which is what lets
            // JgoGenControl recognise and drop RibbonButtons placed there.
            file.GenTab(null, GetApplMenuText());
            file.GenBackstageGroup(GetApplMenuText());
            foreach (UIElement item in applMenu.Items)
            {
                JgoGenControl(file, GetApplMenuText(), null, null, item);
            }

            // Normal tabs come before contextual tabs, and the output follows this order.
            foreach(ActiproSoftware.Windows.Controls.Ribbon.Controls.Tab t in rbn.Tabs)
            {
                JgoGenTab(file, null, t);
            }

            // Contextual tabs pass their group so GenTab can record the group label alongside the
            // tab label.
            foreach(ActiproSoftware.Windows.Controls.Ribbon.Controls.ContextualTabGroup ctg in rbn.ContextualTabGroups)
            {
                foreach(ActiproSoftware.Windows.Controls.Ribbon.Controls.Tab t in ctg.Items)
                {
                    JgoGenTab(file, ctg, t);
                }
            }

            string path = ROOT_DIR;
            // Gives each assembly version its own subfolder under ROOT_DIR.
            path = Path.Combine(path, AssemblyVersionInfo.Info);
            file.Write(path);
        }

        /// <summary>
        /// Returns the three-part label of the application menu, which changes with Application.
        /// Its third part (for example "ApplicationMenu") is the logical name GetLogName would
        /// return.
        /// </summary>
        private static string GetApplMenuText()
        {
            if(Application == AppType.Admin)
            {
                return "Administration<§>Administration<§>AdministrationMenu";
            }

            return "Modell<§>Model<§>ApplicationMenu";
        }

        /// <summary>
        /// Dispatches on the runtime type of item. Because the branches are else-if, an item that
        /// matches several types is handled only by the first matching branch. Container types
        /// recurse into their children. Leaf types produce a GenControl or GenMenu entry, known
        /// decorative types are ignored, and anything else is reported through AddError.
        /// </summary>
        private static void JgoGenControl(JgoMenuFile menuFile, string tabName, string grpName, string menuName, UIElement item)
        {
            if(item == null)
            {
                return;
            }

            if(item is RibbonButton)
            {
                // RibbonButtons inside the application menu are skipped; per the original comment
                // these are alias buttons that look like ribbon buttons.
                if(tabName != GetApplMenuText())    // damit werden Aliasbutton weggeworfen, die sehen im ribbon so aus.
                {
                    ExtCommand command = (ExtCommand)((RibbonButton)item).Command;
                    string toolTip = null;
                    string shortcut = null;
                    if(command != null)
                    {
                        toolTip = command.ToolTipText;
                        shortcut = command.ShortcutText;
                    }

                    string label = ((RibbonButton)item).Label;
                    // This button has an empty label on the ribbon, so a localized label is used
                    // to give it a name in the output.
                    if(label == "" && command.Identifier == "DiagramEyeDropper")
                    {
                        label = NlsMenu.DiagramEyeDropper;
                    }

                    string logName = GetLogName(label);
                    // These two buttons are left out of the output but still reach the check
                    // below.
                    if(logName != "HdrDiagramCommentCreate" && logName != "MiniSpec")
                    {
                        menuFile.GenControl(tabName, grpName, menuName, label, toolTip, shortcut);
                    }

                    // An extra property entry is added straight after this button's control entry.
                    if(logName == "DiagramResourceOrientationVerticalLeftRight")
                    {
                        menuFile.GenProperty(NlsMenu.JgoDiagramAlignSugiyama, NlsMenu.JgoDiagramAlignSugiyamaTT);
                    }
                }
            }
            else if(item is ActiproSoftware.Windows.Controls.Ribbon.Controls.Button)
            {
                ActiproSoftware.Windows.Controls.Ribbon.Controls.Button b = (ActiproSoftware.Windows.Controls.Ribbon.Controls.Button)item;
                string toolTip = null;
                string shortcut = null;
                if(b.Command != null)
                {
                    // When a command exists, tooltip and shortcut come from it; otherwise only the
                    // screen tip is used and shortcut stays null.
                    toolTip = b.Command != null ? ((ExtCommand)b.Command).ToolTipText : "";
                    shortcut = b.Command != null ? ((ExtCommand)b.Command).ShortcutText : "";
                }
                else
                {
                    toolTip = (string)b.ScreenTipDescription;
                }

                // Buttons with this placeholder label produce no entry.
                if(((ActiproSoftware.Windows.Controls.Ribbon.Controls.Button)item).Label != "Keine Prüfung verfügbar")
                    menuFile.GenControl(tabName, grpName, menuName, ((ActiproSoftware.Windows.Controls.Ribbon.Controls.Button)item).Label, toolTip, shortcut);
            }
            else if(item is ActiproSoftware.Windows.Controls.Ribbon.Controls.BackstageTab)
            {
                ActiproSoftware.Windows.Controls.Ribbon.Controls.BackstageTab e = (ActiproSoftware.Windows.Controls.Ribbon.Controls.BackstageTab)item;
                // Multi-line backstage headers are joined with spaces, and the tab's Tag string
                // serves as its description.
                menuFile.GenControl(tabName, grpName, menuName, ((string)e.Header).Replace("\n", " "), (string)e.Tag, null);
            }
            else if(item is RibbonSplitButton)
            {
                RibbonSplitButton sp = (RibbonSplitButton)item;

                // The kind of popup decides the output: a Menu gives a menu entry plus recursive
                // entries for its items, colour and transparency popups give a single menu entry
                // from the command, and a missing popup also falls back to the command's texts.
                object o = sp.PopupContent;
                if(o != null)
                {
                    if(o is ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu)
                    {
                        string logName = GetLogName(sp.Label);
                        // Split buttons with these logical names are dropped together with all
                        // their menu items.
                        if(logName != "DBManNew" && logName != "DBManReplace" && logName != "DBManDDL" && logName != "DBManDiff" && logName != "DBManDDLExport")
                        {
                            string label = sp.Label;
                            if(label == "Modell- fragment")
                            {
                                // muss aus Gründen der Verständlichkeit gegen "Modellfragment" ausgetauscht werden.
                                // im Context auf der Seite sind beide Einträge gefunden worden.
                                label = "Modellfragment";
                            }
                            else if(label == "Prüf- Assistent")
                            {
                                // muss aus Gründen der Verständlichkeit gegen "Prüfassistent" ausgetauscht werden.
                                label = "Prüfassistent";
                            }

                            // The normalized label becomes menuName for the children, so their
                            // entries are filed under it.
                            menuFile.GenMenu(tabName, grpName, label, (string)sp.ScreenTipDescription);
                            foreach(UIElement c in ((ActiproSoftware.Windows.Controls.Ribbon.Controls.Menu)o).Items)
                            {
                                JgoGenControl(menuFile, tabName, grpName, label, c);
                            }
                        }
                    }
                    else if(o is RenmeNia.Windows.Controls.Ribbon.ColorMenu)
                    {
                        ExtCommand ec = sp.Command as ExtCommand;
                        menuFile.GenMenu(tabName, grpName, ec.LabelTitle, ec.ToolTipText);
                    }
                    else if(o.GetType().ToString().Contains("WorkAreaContent.Diagram.Dialog.Transparency.TransparencyControl"))
                    {
                        ExtCommand ec = sp.Command as ExtCommand;
                        menuFile.GenMenu(tabName, grpName, ec.LabelTitle, ec.ToolTipText);
                    }
                    else
                    {
                        // Reports the popup type plus tab, group and label, and the run continues.
                        menuFile.AddError("Unbekanntes RibbonSplitButton-Popup vom Typ " + o.GetType()?.ToString(),
                            tabName, grpName, sp.Label);
                    }
                }
                else
                {
                    ExtCommand ec = sp.Command as ExtCommand;
                    menuFile.GenMenu(tabName, grpName, ec.LabelTitle, ec.ToolTipText);
                }
            }
            else if(item is ExtMenuButton)
            {
                ExtMenuButton b = (ExtMenuButton)item;
                object o = b.PopupContent;

                // The menu entry is written before the popup check, so it exists even when
                // PopupContent is null.
                menuFile.GenMenu(tabName, grpName, b.Label, (string)b.ScreenTipDescription);

                if(o != null)
                {
                    if(o is ExtMenu)
                    {
                        foreach(UIElement c in ((ExtMenu)o).Items)
                        {
                            // Children are filed under the button's raw label; no hyphen
                            // normalization is done here, unlike the split-button branch.
                            JgoGenControl(menuFile, tabName, grpName, b.Label, c);
                        }
                    }
                    else if(o is WindowMenu && GetLogName(b.Label) == "HdrNewDiagram")
                    {
                        // arbeitet tatsächlich nur auf TfmRibbon, nicht auf ExtRibbon und nicht auf der außerhalb
                        //      nicht notwendig
                    }
                    else
                    {
                        menuFile.AddError("Unbekanntes ExtMenuButton-Popup vom Typ " + o.GetType()?.ToString(),
                            tabName, grpName, b.Label);
                    }
                }
            }
            else if(item is ActiproSoftware.Windows.Controls.Ribbon.Controls.StackPanel ||
                    item is System.Windows.Controls.StackPanel ||
                    item is System.Windows.Controls.DockPanel)
            {
                // Panels only group controls: each child is visited with menuName set to null, so
                // its entry is recorded at group level.
                foreach(UIElement u in((System.Windows.Controls.Panel)item).Children)
                {
                    JgoGenControl(menuFile, tabName, grpName, null, u);
                }
            }
            else if(item is ActiproSoftware.Windows.Controls.Ribbon.Controls.RowPanel)
            {
                foreach(UIElement u in ((ActiproSoftware.Windows.Controls.Ribbon.Controls.RowPanel)item).Children)
                {
                    JgoGenControl(menuFile, tabName, grpName, null, u);
                }
            }
            else if(item is ActiproSoftware.Windows.Controls.Ribbon.Controls.ButtonGroup)
            {
                foreach(UIElement u in ((ActiproSoftware.Windows.Controls.Ribbon.Controls.ButtonGroup)item).Items)
                {
                    JgoGenControl(menuFile, tabName, grpName, null, u);
                }
            }
            else if(item is System.Windows.Controls.Border)
            {
                // A Border holds a single child, reached through Decorator.Child; a null child
                // stops at the null check on entry.
                Decorator b = (Decorator)item;
                JgoGenControl(menuFile, tabName, grpName, null, b.Child);
            }
            else if(item is System.Windows.Controls.ContentControl)
            {
                ContentControl b = (ContentControl)item;
                // The content is cast to UIElement and visited; null content ends at the entry
                // null check.
                JgoGenControl(menuFile, tabName, grpName, null, (UIElement)b.Content);
            }
            else if(item is ActiproSoftware.Windows.Controls.Ribbon.Controls.RibbonGallery)
            {
                // This gallery may appear more than once on the design tab's insert group; with
                // GenDiaCreateGallery only the first top-level occurrence is recorded.
                if(IsLogName(tabName, "TabDesign") && IsLogName(grpName, "GrpInsertGallery") &&
                    menuName == null && IsLogName(((ActiproSoftware.Windows.Controls.Ribbon.Controls.RibbonGallery)item).Label, "DiagramDynCreate"))
                {
                    if(GenDiaCreateGallery)
                    {
                        GenDiaCreateGallery = false;
                    }
                    else
                    {
                        return;
                    }
                }

                // Galleries are recorded as plain controls with their screen tip and no shortcut.
                menuFile.GenControl(tabName, grpName, menuName, ((ActiproSoftware.Windows.Controls.Ribbon.Controls.RibbonGallery)item).Label,
                    (string)((ActiproSoftware.Windows.Controls.Ribbon.Controls.RibbonGallery)item).ScreenTipDescription, null);
            }
            else if(item is ActiproSoftware.Windows.Controls.Ribbon.Controls.ComboBox)
            {
                ActiproSoftware.Windows.Controls.Ribbon.Controls.ComboBox c = (ActiproSoftware.Windows.Controls.Ribbon.Controls.ComboBox)item;
                switch(c.Name)
                {
                    case "uxReplacement":
                        // Wird (noch) nicht mit erzeugt
                        break;

                    // Recorded with the same localized text as both label and tooltip.
                    case "uxDiaPattern":
                        // dient noch als gemeinsamer Platzhalter, nicht per se als Befehl

                        menuFile.GenControl(tabName, grpName, menuName,
                            RenmeNia.Nls.NlsMenu.DiagramFindNameInContentComboTTLabel,
                            RenmeNia.Nls.NlsMenu.DiagramFindNameInContentComboTTLabel, null);

                        break;

                    case "uxPerspectives":
                    case "uxFontFamily":
                    case "uxFontSize":
                    case "uxPattern":
                        // Label and tooltip come from the bound command; a combobox of a listed
                        // name with no ExtCommand is reported as unknown.
                        ExtCommand ec = c.Command as ExtCommand;
                        if(ec != null)
                        {
                            menuFile.GenControl(tabName, grpName, menuName, ec.LabelTitle, ec.ToolTipText, null);
                        }
                        else
                        {
                            // "?<§>?<§>?" fills the menu position with a three-part placeholder,
                            // since there is no real name to record.
                            menuFile.AddError("Unbekannte Combobox " + c.Name, tabName, grpName, "?<§>?<§>?");
                        }

                        break;

                    default:
                        menuFile.AddError("Unbekannte Combobox " + c.Name, tabName, grpName, "?<§>?<§>?");
                        break;
                }
            }
            else if(item is RenmeNia.Windows.Controls.ExtTextBox ||
                    item is System.Windows.Controls.Grid ||
                    item is System.Windows.Controls.TextBlock ||
                    item is ActiproSoftware.Windows.Controls.Ribbon.Controls.Separator ||
                    item is System.Windows.Controls.Separator)
            {
                // baue hier nichts ein
            }
            else if(item is ActiproSoftware.Windows.Controls.Ribbon.Controls.CheckBox)
            {
                ActiproSoftware.Windows.Controls.Ribbon.Controls.CheckBox c =
                    (ActiproSoftware.Windows.Controls.Ribbon.Controls.CheckBox)item;

                // Only these two checkboxes are expected and they produce no entry; any other name
                // is reported.
                switch(c.Name)
                {
                    case "uxIsFrom":
                    case "uxIsTo":
                        break;

                    default:
                        menuFile.AddError("Unbekannte Checkbox " + c.Name, tabName, grpName, "?<§>?<§>?");
                        break;
                }
            }
            else if(item is InoDateTimeEditBox aheDteEdtBox)
            {
                // Only the from/to date boxes map to localized entries; other names are reported.
                switch(aheDteEdtBox.Name)
                {
                    case "uxFromDateTime":
                        menuFile.GenControl(tabName, grpName, menuName, NlsMenu.CSTblFrom, NlsMenu.CSTblFromTT, null);
                        break;

                    case "uxToDateTime":
                        menuFile.GenControl(tabName, grpName, menuName, NlsMenu.CSTblTo, NlsMenu.CSTblToTT, null);
                        break;

                    default:
                        menuFile.AddError("Unbekannte InoDateTimeEditBox " + aheDteEdtBox.Name, tabName, grpName, "?<§>?<§>?");
                        break;
                }
            }
            else
            {
                // The fallback for any type not matched above, so new control types show up as
                // errors instead of being silently dropped.
                menuFile.AddError("Unbekannter Gruppeninhalt vom Typ " + item.GetType()?.ToString(), tabName, grpName, "?<§>?<§>?");
            }
        }

        /// <summary>
        /// A null or non-three-part text yields null from GetLogName and so never matches a
        /// non-null name.
        /// </summary>
        private static bool IsLogName(string text, string name)
        {
            return GetLogName(text) == name;
        }

        /// <summary>
        /// Returns the third "&lt;§&gt;" segment only when the text splits into exactly three
        /// parts. For example, "Modell&lt;§&gt;Model&lt;§&gt;ApplicationMenu" gives
        /// "ApplicationMenu", while "a&lt;§&gt;b" or a four-part string gives null. Null input and
        /// any exception also give null.
        /// </summary>
        internal static string GetLogName(string s)
        {
            if(s == null)
            {
                return null;
            }

            try
            {
                string[] strArr = s.Split(separator: new string[] { "<§>" }, StringSplitOptions.None);
                return (strArr.Length == 3 ? strArr[2] : null); // index 0 &1 are german and english names
            }
            catch(System.Exception)
            {
                return null;
            }
        }

        private static void JgoGenTab(JgoMenuFile menuFile, ActiproSoftware.Windows.Controls.Ribbon.Controls.ContextualTabGroup ctg,
            ActiproSoftware.Windows.Controls.Ribbon.Controls.Tab t)
        {
            // Tabs with these two names are never written, and neither are their groups.
            if(t.Name == "ROStartRibbonTab")    // Sonderfall, wird nicht angezeigt, wird/wurde nicht mitgeneriert
            {
                return;
            }

            if(t.Name == "uxDebugRibbonTab")    // Sonderfall, wird im Quelltext ohne normale Fehlerroutine disabled
            {
                return;
            }

            // The contextual group label is null for normal tabs.
            menuFile.GenTab(ctg != null ? ctg.Label : null, t.Label);

            if(0 < t.Items.Count)
            {
                foreach(ActiproSoftware.Windows.Controls.Ribbon.Controls.Group g in t.Items)
                {
                    // The tab's Tag goes along so JgoGenGroup can decide whether to add the
                    // table-tools property.
                    JgoGenGroup(menuFile, t.Label, g, t.Tag);
                }
            }
        }

        /// <summary>
        /// Writes the group entry, an optional extra property, an entry for each UIElement item,
        /// and finally a dialog starter when the group has a command. Items that are not UIElements
        /// are skipped.
        /// </summary>
        private static void JgoGenGroup(JgoMenuFile menuFile, string tabName, ActiproSoftware.Windows.Controls.Ribbon.Controls.Group grp, object tabTag = null)
        {
            menuFile.GenGroup(tabName, grp.Label);
            // The extra property is added only for GrpCreate on TabDesign when the tab is tagged
            // "JgoClassifierTable".
            if(JgoMenuFile.GetSeg(tabName, 2) == "TabDesign" && JgoMenuFile.GetSeg(grp.Label, 2) == "GrpCreate")
            {
                if(((tabTag as string) == "JgoClassifierTable"))
                {
                    menuFile.GenProperty(NlsMenu.JgoTableToolsGroupNew, NlsMenu.JgoTableToolsGroupNewTT);
                }
            }

            foreach(object item in grp.Items)
            {
                UIElement elem = item as UIElement;
                if(elem != null)
                {
                    JgoGenControl(menuFile, tabName, grp.Label, null, elem);
                }
            }

            // The dialog starter is written after all of the group's controls and takes its texts
            // from the group's ExtCommand.
            if(grp.Command != null)
            {   // necessary if a new group was created by command
                ExtCommand ec = (ExtCommand)grp.Command;
                menuFile.GenDialogStarter(tabName, grp.Label, ec.LabelTitle, ec.ToolTipText);
            }
        }
    }
}
