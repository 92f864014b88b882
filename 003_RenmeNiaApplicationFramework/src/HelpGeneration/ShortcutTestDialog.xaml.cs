/*
 * Builds a plain-text report of all ribbon key tips and shows it in the dialog's text box; no
 * control is changed. The constructor runs Execute, which visits the normal tabs and then the tabs
 * inside contextual tab groups. GenTab resets per-tab state, GenGroup writes and checks the group
 * line, and GenControl descends through panels to write one row per control via GetItemText, which
 * also calls CheckKeyTip. Per-tab problems collect in Errors and follow that tab's listing.
 * Commands reachable through more than one key are gathered across all tabs in InoCmdDict and
 * reported at the end.
 */
#pragma warning disable 1591

namespace RenmeNia.ApplicationFramework.HelpGeneration
{
    using RenmeNia.ApplicationFramework.Public;
    using RenmeNia.Windows.Controls.Ribbon;
    using System;
    using System.Collections.Generic;
    using System.Linq;
	using System.Text;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
    using ActiproSoftware.Windows.Controls.Ribbon;
    using ActiproSoftware.Windows.Controls.Ribbon.Controls;
    using Tab = ActiproSoftware.Windows.Controls.Ribbon.Controls.Tab;
    using Group = ActiproSoftware.Windows.Controls.Ribbon.Controls.Group;
    using Button = ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
    using ComboBox = ActiproSoftware.Windows.Controls.Ribbon.Controls.ComboBox;
    using StackPanel = ActiproSoftware.Windows.Controls.Ribbon.Controls.StackPanel;
    using RowPanel = ActiproSoftware.Windows.Controls.Ribbon.Controls.RowPanel;
    using RibbonGallery = ActiproSoftware.Windows.Controls.Ribbon.Controls.RibbonGallery;

    /// <summary>
    /// Interaction logic for ShortcutTestDialog.xaml
    /// </summary>
	public partial class ShortcutTestDialog : Window
	{
		/// <summary>
		/// Width to which group labels are padded or cut in the report.
		/// </summary>
		const int LabelColWidth = 30;

		/// <summary>
		/// Show opens the dialog without blocking; the report is already complete because the
		/// constructor builds it.
		/// </summary>
		public static void Open()
		{
			var dlg = new ShortcutTestDialog();
			dlg.Show();
		}

		/// <summary>
		/// Counts of each control key tip on the current tab, replaced in GenTab.
		/// </summary>
		TabHotKeysDict TabHotKeys;
		List<char> GroupHintList;
		/// <summary>
		/// Character each control key in the current group must start with. It is null when the
		/// group key is missing, is not one character long, or the ribbon is not in XShell mode; in
		/// that case CheckKeyTip skips the prefix check.
		/// </summary>
		char? GroupHint;

		/// <summary>
		/// Evaluated once per dialog instance. It decides whether groups are expected to have a
		/// one-character key or no key at all.
		/// </summary>
		bool IsXShell = Ino.DockingManager != null;

		StringBuilder Errors = new StringBuilder();
		/// <summary>
		/// Maps an ExtCommand identifier to the distinct second characters of the two-character
		/// keys that invoke it, across all tabs.
		/// </summary>
		Dictionary<string, List<string>> InoCmdDict;

		public ShortcutTestDialog()
		{
			InitializeComponent();
			this.Execute();
		}

		/// <summary>
		/// InoCmdDict and the report text are rebuilt on each call, so repeated calls do not
		/// accumulate.
		/// </summary>
		public void Execute()
		{
			var app = Application.Current;
			var ribbon = Ino.Ribbon;
			var sb = new StringBuilder();

			InoCmdDict = new Dictionary<string, List<string>>();

			foreach (var tab in ribbon.Tabs)
			{
				this.GenTab(sb, tab);
			}

			foreach (var group in ribbon.ContextualTabGroups)
			{
				foreach (Tab tab in group.Items)
				{
					this.GenTab(sb, tab);
				}
			}

			// A command with more than one distinct second character is reachable through
			// different keys and gets one report line listing all of them.
			foreach(var cmdId in InoCmdDict.Keys)
			{
				var hotKeyss = InoCmdDict[cmdId];
				if (hotKeyss.Count > 1)
				{
					string s = string.Empty;
					foreach (var hotkeys in hotKeyss)
					{
						s += hotkeys + "  ";
					}
					sb.AppendLine(string.Format("Nicht eindeutiger Hotkey für Kommando {0}:  '{1}'", cmdId, s));
				}
			}

			this.uxText.Text = sb.ToString();
		}

		void GenTab(StringBuilder sb, Tab t)
		{
			if (t.Name == "uxDebugRibbonTab")
				return;

			// Per-tab state is reset here, so duplicates are detected only within one tab.
			this.TabHotKeys = new TabHotKeysDict();
			this.Errors.Clear();

			sb.AppendLine(string.Format("\n{0} ({1})\n", t.Label, t.Name));
			this.GroupHintList = new List<char>();
			foreach (Group group in t.Items)
			{
				this.GenGroup(sb, group, t.Tag);
			}
			sb.AppendLine("\n\n");
			// Each recorded key gets two checks. A key counted more than once, other than "--", is
			// reported as a duplicate. A one-character key is reported against every two-character
			// key that begins with the same character.
			foreach (var hotKey in this.TabHotKeys.Keys)
			{
				if (this.TabHotKeys.IsMultiUse(hotKey) && hotKey != "--")
				{
					sb.AppendLine(string.Format("!!! Doppelter Hotkey '{0}'", hotKey));
				}
				if (hotKey.Length == 1)
				{
					foreach (var hotKey2 in this.TabHotKeys.Keys)
					{
						if (hotKey2.Length == 2 && hotKey2[0] == hotKey[0])
						{
							sb.AppendLine(string.Format("!!! Doppelter HotKey '{0}' / '{1}'", hotKey, hotKey2));
						}

					}
				}

			}
			// Errors gathered while listing the tab are written after the duplicate checks.
			sb.Append(Errors.ToString());
			sb.AppendLine("\n\n\n\n");
		}

		void GenGroup(StringBuilder sb, Group grp, object tabTag = null)
		{
			string grpKeyTipText = grp.KeyTipAccessText;
			// In XShell mode a group must have exactly one key character, which becomes the prefix
			// its controls are checked against. Outside XShell mode, any non-null group key, even
			// an empty one, is reported.
			if (IsXShell)
			{
				this.GroupHint = null;
				if (grpKeyTipText == null)
				{
					this.Errors.AppendLine(string.Format("!!! Fehlender Hotkey für Gruppe '{0}'.", grp.Label));
				}
				else if (grpKeyTipText.Length != 1)
				{
					this.Errors.AppendLine(string.Format("!!! Hotkey für Gruppe '{0}' hat nicht die Länge 1.", grp.Label));
				}
				else
				{
					this.GroupHint = grpKeyTipText[0];
					if (!this.GroupHintList.Contains((char) this.GroupHint))
						this.GroupHintList.Add((char)this.GroupHint);
				}
			}
			else if (grpKeyTipText != null)
			{
				this.Errors.AppendLine(string.Format("!!! Hotkey für Gruppe '{0}' hat nicht die Länge 0.", grp.Label));				
			}

			// Writes the group line: its key in parentheses, the label padded or cut to
			// LabelColWidth, and the control name.
			sb.AppendLine(string.Format("({0})\t{1}   [{2}]", grpKeyTipText, Truncate(grp.Label, LabelColWidth), grp.Name));

			// A group gets a dialog-launcher row when it has a launcher key or a command, so a
			// command without a launcher key is reported as missing by CheckKeyTip.
			if (!string.IsNullOrEmpty(grp.DialogLauncherKeyTipAccessText) || grp.Command != null)
			{
				sb.AppendLine(
					GetItemText(
					    keyTip: grp.DialogLauncherKeyTipAccessText,
					    label:  "Gruppendialog",
					    cmd:    grp.Command,
					    ctrlName: null,
						itemType: null,
						vis: grp.Visibility
					    ));
			}
			foreach (Object item in grp.Items)
			{
				// Items that are not UIElements become null and are skipped.
				this.GenControl(sb, item as UIElement);
			}
		}

		void GenControl(StringBuilder sb, UIElement item)
		{
			if (item == null)
				return;			

			// The checks run in order and the first match returns, so a control matching several
			// types is reported under the earliest one.
			if (item is StackPanel || item is System.Windows.Controls.StackPanel || item is System.Windows.Controls.DockPanel)
			{
				foreach (UIElement ctrl in ((System.Windows.Controls.Panel)item).Children)
				{
					this.GenControl(sb, ctrl);
				}
				return;
			}
            
            var btnGrp = item as ActiproSoftware.Windows.Controls.Ribbon.Controls.ButtonGroup;
            if (btnGrp != null)
            {
                this.HandleChildren(sb, btnGrp.Items);
                return;
            }

            var grid = item as System.Windows.Controls.Grid;
            if (grid != null)
            {
                this.HandleChildren(sb, grid.Children);
                return;
            }

            var rowPanel = item as RowPanel;
            if (rowPanel != null)
            {
                this.HandleChildren(sb, rowPanel.Children);
                return;
            }

            var splitbtn = item as RibbonSplitButton;
            if (splitbtn != null)
            {
                // The control named CreateCommentMenu is left out of the report, as in the repair
                // service.
                if (splitbtn.Name != "CreateCommentMenu")
                {
                    sb.AppendLine(
                        GetItemText(
                            keyTip: splitbtn.KeyTipAccessText,
                            label: splitbtn.Label,
                            cmd: splitbtn.Command,
                            ctrlName: splitbtn.Name,
                            itemType: "RibbonSplitButton",
                            vis: splitbtn.Visibility
                        ));
                }
                return;
            }

            var menubtn = item as ExtMenuButton;
            if (menubtn != null)
            {
                sb.AppendLine(
                        GetItemText(
                            keyTip: menubtn.KeyTipAccessText,
                            label: menubtn.Label,
                            cmd: menubtn.Command,
                            ctrlName: menubtn.Name,
                            itemType: "ExtMenuButton",
                            vis: menubtn.Visibility
                        ));
                return;
            }

            var ribbbonBtn = item as RibbonButton;
			if (ribbbonBtn != null)
			{
                sb.AppendLine(
                    GetItemText(
                        keyTip:   ribbbonBtn.KeyTipAccessText,
                        label:    ribbbonBtn.Label,
                        cmd:      ribbbonBtn.Command,
                        ctrlName: ribbbonBtn.Name,
                        itemType: "RibbonButton",
                        vis:      ribbbonBtn.Visibility
                    ));
                return;
			}

            var btn = item as Button;
            if (btn != null)
            {
                sb.AppendLine(
                    GetItemText(
                        keyTip:   btn.KeyTipAccessText,
                        label:    btn.Label,
                        cmd:      btn.Command,
                        ctrlName: btn.Name,
                        itemType: "Button",
                        vis: btn.Visibility
                    ));
                return;
            }

            var combo = item as ComboBox;
            if (combo != null)
            {
                sb.AppendLine(
                    GetItemText(
                        keyTip:   combo.KeyTipAccessText,
                        label:    combo.Label,
                        cmd:      combo.Command,
                        ctrlName: combo.Name,
                        itemType: "ComboBox",
                        vis: combo.Visibility
                    ));
                return;
			}

            var gallery = item as RibbonGallery;
            if (gallery != null)
            {
                if (gallery.Name != "InsertLargeTemplateGallery")
                {
                    sb.AppendLine(
                        GetItemText(
                            keyTip:   gallery.KeyTipAccessText,
                            label:    gallery.Label,
                            cmd:      gallery.Command,
                            ctrlName: gallery.Name,
                            itemType: "RibbonGallery",
                            vis:      gallery.Visibility
                        ));
                }
                return;
            }

            var txtBox = item as ActiproSoftware.Windows.Controls.Ribbon.Controls.TextBox;
            if (txtBox != null)
            {
                sb.AppendLine(
                    GetItemText(
                        keyTip:   txtBox.KeyTipAccessText,
                        label:    txtBox.Label,
                        cmd:      txtBox.Command,
                        ctrlName: txtBox.Name,
                        itemType: "TextBox",
                        vis: txtBox.Visibility
                    ));
                return;
            }

            // Separators, images and text blocks are ignored silently; any other unrecognised
            // element is listed as unsupported with its runtime type.
            if (!((item as ActiproSoftware.Windows.Controls.Ribbon.Controls.Separator) != null || 
                  (item as System.Windows.Controls.Image) != null || 
                  (item as System.Windows.Controls.TextBlock) != null))
            {
                sb.AppendLine("!!! Nicht unterstütztes Control vom Typ " + item.GetType().ToString());
            }
        }

        void HandleChildren(StringBuilder sb, UIElementCollection children)
        {
            foreach (UIElement ctrl in children)
            {
                this.GenControl(sb, ctrl);
            }
        }
       
        void HandleChildren(StringBuilder sb, ItemCollection children)
        {
            foreach (UIElement ctrl in children)
            {
                this.GenControl(sb, ctrl);
            }
        }

        /// <summary>
        /// Records one control key for the current tab. A missing key is an error naming the
        /// control by its label or command text. Otherwise the first character must equal GroupHint
        /// exactly, case included, unless the key is "--", and a key longer than two characters is
        /// flagged. Every non-empty key is counted, even a flagged one, so GenTab's duplicate
        /// checks see it.
        /// </summary>
        void CheckKeyTip(string keyTip, string ctrlType, string label)
        {
            if (string.IsNullOrEmpty(keyTip))
                this.Errors.AppendLine(string.Format("!!! Fehlender Hotkey für {0} '{1}'", ctrlType, label ?? "<ohne Namen>"));
            else 
            {                
                if (this.GroupHint != null && keyTip[0] != this.GroupHint && keyTip != "--")
                    this.Errors.AppendLine(string.Format("!!! Hotkey '{0}' entspricht nicht Gruppen-Hotkey '{1}'", keyTip, this.GroupHint));
                if (keyTip.Length > 2)
                    this.Errors.AppendLine(string.Format("!!! Hotkey '{0}' zu lang.", keyTip));
                this.TabHotKeys.Add(keyTip);
            }
        }


        string GetItemText(string keyTip, string label, ICommand cmd, string ctrlName, string itemType, Visibility vis)
		{
			// An empty label counts as missing, so the command text below is used in its place.
			if (label == "") label = null;
			string cmdName = null;

			var extCmdId = cmd as RenmeNia.Util.Public.ExtCommand;
			if (extCmdId != null)
			{
				// For an ExtCommand the identifier is shown. Without one, a placeholder appears
				// only when there is also no control name; otherwise the name is shown further
				// down.
				cmdName = extCmdId.Identifier ?? (string.IsNullOrEmpty(ctrlName) ? "<ExtCommand ohne ID/Namen>" : null);
				// Only two-character keys are tracked per command, by their second character. So
				// "F1" in one group and "E1" in another count as the same key for that command.
				if (extCmdId.Identifier != null && keyTip != null && keyTip.Length == 2)
				{
					//Detect multiple hotkeys for same command
					var cmdHotKey = keyTip.Substring(1);
					if (!InoCmdDict.ContainsKey(extCmdId.Identifier))
					{
						InoCmdDict.Add(extCmdId.Identifier, new List<string>());
					}
					if (!InoCmdDict[extCmdId.Identifier].Contains(cmdHotKey))
					{
						InoCmdDict[extCmdId.Identifier].Add(cmdHotKey);
					}
				}
			}
			else
			{
				var rtCmd = cmd as System.Windows.Input.RoutedCommand;
				if (rtCmd != null)
				{
					// A routed command is shown by control name when there is one. Otherwise
					// "NotACommand" shows as a standard-menu placeholder, and any other command
					// shows its owner type name in angle brackets.
					cmdName = (!string.IsNullOrEmpty(ctrlName))
						? null
						: rtCmd.Name == "NotACommand"
							? "<StandardMenuCommand>"
							: string.Format("<{0}>", rtCmd.OwnerType.Name);
				}
				else if (cmd is RenmeNia.Util.MVVM.ActionCommand)
				{
					cmdName = string.IsNullOrEmpty(ctrlName) 
						? "<MVVM.ActionCommand>"
						: null;
				}
			}

			// Any control still lacking command text is shown by its name in brackets. For
			// example, a RoutedCommand on control "uxSave" appears as "[uxSave]".
			if (cmdName == null)
				cmdName = !string.IsNullOrEmpty(ctrlName) ? string.Format("[{0}]", ctrlName) : null;

			this.CheckKeyTip(keyTip, itemType, label ?? cmdName);
		
			// Row layout: key, a tab, the label in 26 columns, the command text in 40, the control
			// type, and a marker when the control is hidden or collapsed.
			return string.Format("{0}\t    {1}   {2}   {3}{4}", 
                            keyTip,
                            Truncate(label, 26),
                            Truncate(cmdName, 40),
                            itemType, 
                            vis != Visibility.Visible ? " (nicht sichtbar)" : null);
		}

        /// <summary>
        /// Cuts s to len characters or pads it with spaces to exactly len; null becomes a blank
        /// column. For example, Truncate("Speichern", 5) gives "Speic".
        /// </summary>
        string Truncate(string s, int len)
        {
			if (s == null) s = " ";
			s = s.Substring(0, Math.Min(len, s.Length));
			while (s.Length < len) s += " ";
            return s;
        }

    }
}
#pragma warning restore
