/*
 * Rewrites ribbon key tips. The aim is for each group to have a one-character key and for each
 * control to have a two-character key that starts with its group's key and is unused elsewhere on
 * the tab. Work visits the normal tabs and then the tabs held by contextual tab groups. Each tab
 * starts a fresh TabHotKeysDict, so uniqueness is enforced only within one tab. Controls are
 * visited depth-first in tree order, and a control whose current key is still valid keeps and
 * reserves it, so earlier controls win and later ones are renamed. Exceptions are logged at tab,
 * group and control level, so a failure skips only that subtree.
 */
#pragma warning disable 1591

namespace RenmeNia.ApplicationFramework.HelpGeneration
{
    using RenmeNia.ApplicationFramework.Public;
    using RenmeNia.Util.Public;
    using RenmeNia.Windows.Controls.Ribbon;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Controls;
    using ActiproSoftware.Windows.Controls.Ribbon.Controls;
    using ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives;
    using ActiproSoftware.Windows.Controls.Docking;
    using System.Windows;
    using RenmeNia.IconLibrary;
    using ActiproSoftware.Windows.Controls.Ribbon;
    using Tab = ActiproSoftware.Windows.Controls.Ribbon.Controls.Tab;
    using Group = ActiproSoftware.Windows.Controls.Ribbon.Controls.Group;
    using Button = ActiproSoftware.Windows.Controls.Ribbon.Controls.Button;
    using ComboBox = ActiproSoftware.Windows.Controls.Ribbon.Controls.ComboBox;
    using StackPanel = ActiproSoftware.Windows.Controls.Ribbon.Controls.StackPanel;
    using Separator = ActiproSoftware.Windows.Controls.Ribbon.Controls.Separator;
    using RowPanel = ActiproSoftware.Windows.Controls.Ribbon.Controls.RowPanel;
    using RibbonGallery = ActiproSoftware.Windows.Controls.Ribbon.Controls.RibbonGallery;
    using ButtonGroup = ActiproSoftware.Windows.Controls.Ribbon.Controls.ButtonGroup;
    using ControlBase = ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives.ControlBase;
    using ItemsControlBase = ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives.ItemsControlBase;
    using System.Windows.Controls.Primitives;

    public class ShortKeyRepairService
    {
		/// <summary>
		/// Each call works on a fresh instance, so no key registry carries over between runs.
		/// </summary>
		public static void Execute()
		{
			var svc = new ShortKeyRepairService();
			svc.Work();
		}

		void Work()
		{
			var ribbon = Ino.Ribbon;

			try
			{
				foreach (var tab in ribbon.Tabs)
				{
					this.RepairTab(tab);
				}

				foreach (var group in ribbon.ContextualTabGroups)
				{
					// Items of a contextual tab group are cast to Tab. An exception here is caught
					// in Work and ends the whole walk.
					foreach (Tab tab in group.Items)
					{
						this.RepairTab(tab);
					}
				}
			}
			catch (Exception e)
			{
				Logger.ExceptionOut(e);
			}
		}

		void RepairTab(Tab t)
		{
			// The debug tab keeps its key tips unchanged.
			if (t.Name == "uxDebugRibbonTab")
				return;
			try
			{
				// A new registry per tab means the same two-character key may appear on different
				// tabs.
				this.TabHotKeys = new TabHotKeysDict();
				this.Errors.Clear();

				// Every existing group key on the tab is collected before any group is repaired,
				// so the list already holds all of them at the first GetNew call.
				var grpHotKeys = new GroupHotKeyList();
				foreach (Group group in t.Items)
				{
					grpHotKeys.AddValid(group.KeyTipAccessText);
				}

				foreach (Group group in t.Items)
				{
					this.RepairGroup(group, grpHotKeys);
				}
			}
			catch (Exception e)
			{
				Logger.ExceptionOut(e);
			}
		}

		TabHotKeysDict TabHotKeys;
		StringBuilder Errors = new StringBuilder();

		void RepairGroup(Group grp, GroupHotKeyList grpHotKeys)
		{
			try
			{
				var hotKey = grp.KeyTipAccessText;

				// Only a single-character group key is kept. Null, empty or longer keys are
				// replaced, first from the group label's characters and then from letters and
				// digits.
				if (hotKey == null || hotKey.Length != 1)
				{
					var newHotKey = grpHotKeys.GetNew(grp.Label);
					if (newHotKey == null)
					{
						newHotKey = grpHotKeys.GetNew("ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890");
					}
					grp.KeyTipAccessText = newHotKey;
					grpHotKeys.AddValid(newHotKey);
				}

				foreach (Object item in grp.Items)
				{
					// Children are repaired against the group's key as it stands after the repair
					// above. Items that are not UIElements become null and are ignored.
					this.RepairControl(item as UIElement, grp.KeyTipAccessText);
				}
			}
			catch (Exception e)
			{
				Logger.ExceptionOut(e);
			}
		}

		void RepairControl(UIElement item, string grpHotKey)
		{
			if (item == null)
				return;

			try
			{
				// Layout panels carry no key tip themselves, so their children are repaired with
				// the same group key.
				if (item is StackPanel || item is System.Windows.Controls.StackPanel || item is System.Windows.Controls.DockPanel)
				{
					foreach (UIElement element in ((System.Windows.Controls.Panel)item).Children)
					{
						this.RepairControl(element, grpHotKey);
					}
					return;
				}
		
				var btnGrp = item as ButtonGroup;
				if (btnGrp != null)
				{
					this.HandleChildren(btnGrp.Items, grpHotKey);
					return;
				}

				var grid = item as System.Windows.Controls.Grid;
				if (grid != null)
				{
					this.HandleChildren(grid.Children, grpHotKey);
					return;
				}

				var rowPanel = item as RowPanel;
				if (rowPanel != null)
				{
					this.HandleChildren(rowPanel.Children, grpHotKey);
					return;
				}

				var splitbtn = item as RibbonSplitButton;
				if (splitbtn != null)
				{
					// The control named CreateCommentMenu keeps its key tip; every other split
					// button is repaired using its label.
					if (splitbtn.Name != "CreateCommentMenu")
						this.RepairControl(splitbtn, splitbtn.Label, grpHotKey);
					return;
				}

				var ribbbonBtn = item as RibbonGallery;
				if (ribbbonBtn != null)
				{
					if (ribbbonBtn.Name != "InsertLargeTemplateGallery")
						this.RepairControl(ribbbonBtn, grpHotKey);
					return;
				}

				// Combo boxes prefer a digit as their second character and fall back to a letter.
				var combo = item as ComboBox;
				if (combo != null)
				{
					this.RepairControl(combo, grpHotKey);
					return;
				}

				// Separators, images and text blocks carry no key tip. Any other ControlBase is
				// repaired using its label, and elements of any other type are ignored.
				if (!(item is Separator || item is System.Windows.Controls.Image || item is System.Windows.Controls.TextBlock))
				{
					var ctrl = item as ControlBase;
					if (ctrl != null)
						this.RepairControl(ctrl, ctrl.Label, grpHotKey);
				}
			}
			catch (Exception e)
			{
				Logger.ExceptionOut(e);
			}
		}

		void HandleChildren(UIElementCollection children, string grpHotKey)
		{
			foreach (UIElement ctrl in children)
			{
				this.RepairControl(ctrl, grpHotKey);
			}
		}

		void HandleChildren(ItemCollection children, string grpHotKey)
		{
			foreach (UIElement ctrl in children)
			{
				this.RepairControl(ctrl, grpHotKey);
			}
		}

		/// <summary>
		/// An invalid key is replaced by the group key plus a digit, then plus a letter. For group
		/// "F", the first candidate is "F1". A kept key is still counted, so later controls avoid
		/// it.
		/// </summary>
		void RepairControl(ComboBox ctrl, string grpHotKey)
		{
			var oldKeyTip = ctrl.KeyTipAccessText;
			if (!this.TabHotKeys.IsValid(oldKeyTip, grpHotKey))
			{
				var newKeyTip = this.TabHotKeys.GetNew(grpHotKey, "1234567890");
				if (newKeyTip == null)
				{
					newKeyTip = this.TabHotKeys.GetNew(grpHotKey, "ABCDEFGHIJKLMNOPQRSTUVWXYZ");
				}
				ctrl.KeyTipAccessText = newKeyTip;
				this.TabHotKeys.Add(newKeyTip);
			}
			else
			{
				this.TabHotKeys.Add(oldKeyTip);
			}
		}

		void RepairControl(ItemsControlBase ctrl, string grpHotKey)
		{
			var oldKeyTip = ctrl.KeyTipAccessText;
			// Digits and then letters are tried in a single pass; no label is consulted.
			if (!this.TabHotKeys.IsValid(oldKeyTip, grpHotKey))
			{
				var newKeyTip = this.TabHotKeys.GetNew(grpHotKey, "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ");
				ctrl.KeyTipAccessText = newKeyTip;
				this.TabHotKeys.Add(newKeyTip);
			}
			else
			{
				this.TabHotKeys.Add(oldKeyTip);
			}
		}

	
		/// <summary>
		/// Candidates are tried in order: the first letter of each word of the label, then every
		/// character of the label, then digits and letters. For group "N" and label "Neue Seite",
		/// "NN" is tried first. If it is taken, "NS" is blocked, so the label pass yields "NE" if
		/// free. When nothing fits, the control keeps its old key and nothing is registered.
		/// </summary>
		void RepairControl(ControlBase ctrl, string label, string grpHotKey)
		{
			var oldKeyTip = ctrl.KeyTipAccessText;
			if (!this.TabHotKeys.IsValid(oldKeyTip, grpHotKey))
			{
				string newKeyTip = null;
				if (!string.IsNullOrEmpty(label))
				{
					foreach (var item in label.Split(' '))
					{
						if (newKeyTip == null && !string.IsNullOrEmpty(item))
						{
							newKeyTip = this.TabHotKeys.GetNew(grpHotKey, item[0].ToString());
						}
					}
					if (newKeyTip == null)
					{
						newKeyTip = this.TabHotKeys.GetNew(grpHotKey, label);
					}
				}
				if (newKeyTip == null)
				{
					newKeyTip = this.TabHotKeys.GetNew(grpHotKey, "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ");
				}
				if (newKeyTip != null)
				{
					ctrl.KeyTipAccessText = newKeyTip;
					this.TabHotKeys.Add(newKeyTip);
				}
			}
			else
			{
				this.TabHotKeys.Add(oldKeyTip);
			}
		}
    }

    /// <summary>
    /// Counts how many controls on one tab use each key tip; IsMultiUse reads this count.
    /// </summary>
    class TabHotKeysDict : Dictionary<string, int>
    {
	    internal bool IsMultiUse(string key)
	    {
		    // The dictionary indexer throws for an unknown key, so only keys already counted may
		    // be passed.
		    return this[key] > 1;
	    }
	    
	    internal void Add(string key)
	    {
		    if (this.ContainsKey(key))
			    this[key]++;
		    else
			    this.Add(key, 1);
	    }
	    
	    /// <summary>
	    /// Valid means exactly two characters, not yet used in this tab and not in the blocked
	    /// list, and starting with the first character of the group key when one is given.
	    /// </summary>
	    internal bool IsValid(string hotKey, string grpHotKey)
	    {
		    if (string.IsNullOrEmpty(hotKey))
			    return false;
		    if (hotKey.Length != 2)
			    return false;
		    // The group prefix is compared case-insensitively, but the lookups below are
		    // case-sensitive, so "fs" and "FS" count as different keys.
		    if (!string.IsNullOrEmpty(grpHotKey) && char.ToUpperInvariant(hotKey[0]) != char.ToUpperInvariant(grpHotKey[0]))
			    return false;
		    if (this.ContainsKey(hotKey))
			    return false;
		    if (InvalidHotKeys.Contains(hotKey))
			    return false;
		    return true;
	    }

        /// <summary>
        /// Two-character combinations that are never accepted as valid and so never handed out.
        /// </summary>
        static List<string> InvalidHotKeys = new List<string>() { "NS", "SS", "SA", "KZ", "HJ", "--" };

        /// <summary>
        /// Returns the first candidate that passes IsValid, or null. A candidate is the group key's
        /// first character plus an upper-cased letter or digit from chars; spaces and punctuation
        /// in chars are skipped. grpHotKey must have at least one character, because its first
        /// character is taken directly.
        /// </summary>
        internal string GetNew(string grpHotKey, string chars)
	    {
		    if (chars == null)
			    return null;

		    foreach(var c in chars)
		    {
			    if (char.IsLetterOrDigit(c))
			    {
				    var hotKey = grpHotKey.Substring(0, 1) + c.ToString().ToUpper();
				    if (this.IsValid(hotKey, grpHotKey))
					    return hotKey;
			    }
		    }

		    return null;
	    }



    }

}
#pragma warning restore
