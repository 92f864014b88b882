using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.UI;
using RenmeNia.ApplicationFramework.Util;
using RenmeNia.Util.ScreenTip;
using RenmeNia.Windows.Controls.Ribbon;
using RenmeNia.Windows.Public.Controls;
using RenmeNia.Util.Public;
using RenmeNia.Util;

namespace RenmeNia.ApplicationFramework.Public
{
	public static class RibbonManager
	{
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static ContextualTabGroup GetContextualTabGroup(string tabGroupName)
		{
			return sGetContextualTabGroup(tabGroupName);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static Tab GetTab(ContextualTabGroup tabGroup, string tabName)
		{
			return sGetTab(tabGroup, tabName);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static RibbonGroup GetRibbonGroup(Tab tab, string groupName)
		{
			return sGetRibbonGroup(tab, groupName);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static Tab GetTab(string tabName)
		{
			return sGetTab(tabName);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static RibbonGroup GetRibbonGroup(string groupName)
		{
			return sGetRibbonGroup(groupName);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static ContextualTabGroup CreateContextualTabGroup(string tabGroupName, string tabGroupLabel)
		{
			return sCreateContextualTabGroup(tabGroupName, tabGroupLabel);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static Tab CreateTab(ContextualTabGroup tabGroup, string tabName, string tabLabel)
		{
			return sCreateTab(tabGroup, tabName, tabLabel);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static RibbonGroup CreateRibbonGroup(Tab tab, string groupName, string groupLabel)
		{
			return sCreateRibbonGroup(tab, groupName, groupLabel);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static RibbonGroup CreateRibbonGroup(string tabName, string groupName, string groupLabel)
		{
			return sCreateRibbonGroup(tabName, groupName, groupLabel);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static RibbonMenu CreateRibbonMenu(RibbonGroup group, string label, BitmapImage smallImage, BitmapImage largeImage)
		{
			return sCreateRibbonMenu(group, label, smallImage, largeImage);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static RibbonButton CreateRibbonButton(RibbonGroup group, ExtCommand command)
		{
			return sCreateRibbonButton(group, command);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static RibbonButton CreateRibbonButton(RibbonMenu menu, ExtCommand command)
		{
			return sCreateRibbonButton(menu, command);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static void ActivateContextualTabGroup(string name)
		{
			sActivateContextualTabGroup(name);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static void AddContextualTabGroup(string name)
		{
			sAddContextualTabGroup(name);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static void RemoveContextualTabGroup(string name)
		{
			sRemoveContextualTabGroup(name);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static void ActivateContextualTabGroups(List<string> name)
		{
			sActivateContextualTabGroups(name);
		}

		private static readonly TimerList DeactivateTimerList = new TimerList();

		public static string GetStartTabName()
		{
			if (Ino.Site != null && Ino.Site.Login != null && Ino.Site.Login.IsReadOnly(ROMode.RestrictLoginLogout, false))
			{
				return "ROStartRibbonTab";
			}
			else
			{
				return "StartRibbonTab";
			}
		}

		public static Tab GetStartTab()
		{
			if (Ino.Site.Login.IsReadOnly(ROMode.RestrictLoginLogout, true))
			{
				return Ino.Ribbon.ReadonlyTab;
			}
			else
			{
				return Ino.Ribbon.StartTab;
			}
		}

		private static ContextualTabGroup sGetContextualTabGroup(string name)
		{
			foreach (ContextualTabGroup curTabGroup in Ino.Ribbon.ContextualTabGroups)
			{
				if (curTabGroup.Name == name)
				{
                    return curTabGroup;
				}
			}

            return null;
		}

		private static Tab sGetTab(ContextualTabGroup tabGroup, string name)
		{
            foreach (var item in tabGroup.Items)
            {
                var curTab = item as Tab;
				if (curTab != null && curTab.Name == name)
				{
                    return curTab;
				}
			}

            return null;
		}

		private static RibbonGroup sGetRibbonGroup(Tab t, string name)
		{
			foreach (ActiproSoftware.Windows.Controls.Ribbon.Controls.Group curGrp in t.Items)
			{
				if (curGrp.Name == name)
				{
					return curGrp as RibbonGroup;
				}
			}
			return null;
		}

		private static ContextualTabGroup sCreateContextualTabGroup(string grpName, string grpLabel)
		{
            var ribbon = Ino.Ribbon;
            var tg = GetContextualTabGroup(grpName);
            if (tg != null) return tg;

            tg = new ContextualTabGroup();
            tg.Name = grpName;
            tg.Label = grpLabel;
            tg.IsActive = false;
            ribbon.ContextualTabGroups.Add(tg);
            return tg;
		}

		private static Tab sCreateTab(ContextualTabGroup tabGroup, string tabName, string tabLabel)
		{
            var t = GetTab(tabGroup, tabName);
            if (t != null) return t;

            t = new Tab();
            t.Name = tabName;
            t.Label = tabLabel;
            tabGroup.Items.Add(t);
            return t;
		}

		private static RibbonGroup sCreateRibbonGroup(Tab tab, string grpName, string grpLabel)
		{
			if (tab != null)
			{
				var grp = GetRibbonGroup(tab, grpName);
				if (grp == null)
				{
					grp = new RibbonGroup();
					grp.Name = grpName;
					grp.Label = grpLabel;

					// Set varients
					grp.Variants.Add(new GroupVariant() {Priority = Math.Max(1, 25 - tab.Items.Count), Size = VariantSize.Large});
					grp.Variants.Add(new GroupVariant() {Priority = Math.Max(26, 50 - tab.Items.Count), Size = VariantSize.Medium});
					grp.Variants.Add(new GroupVariant() {Priority = Math.Max(51, 75 - tab.Items.Count), Size = VariantSize.Small});

					tab.Items.Add(grp);
				}
				return grp;
			}

			return null;
		}

		private static RibbonMenu sCreateRibbonMenu(RibbonGroup group, string label, BitmapImage smallImage, BitmapImage largeImage)
		{
			if (group != null)
			{
				// First create the ribbon button
				var menuButton = new ExtMenuButton();
				menuButton.Label = label;
				menuButton.ImageSourceLarge = largeImage;
				menuButton.ImageSourceSmall = smallImage;
				menuButton.KeyTipAccessText = "--";
				group.Items.Add(menuButton);

				var rm = new RibbonMenu();
				menuButton.PopupContent = rm;
				return rm;

			}
			return null;
		}

		public static void SetRibbonMenuTooltip(RibbonMenu menu, string label, string text)
		{
			var menuButton = menu.Parent;
			if (menuButton == null) return;

			var description = ScreenTipFormatter.GetDescription(text);
			var footer = ScreenTipFormatter.GetFooter(text);
			
			if (label != null)
			{
				menuButton.SetValue(ScreenTipService.ScreenTipHeaderProperty, label);	
			}
			
			if (description != null)
			{
				menuButton.SetValue(ScreenTipService.ScreenTipDescriptionProperty, description);	
			}
			
			if (footer != null)
			{
				menuButton.SetValue(ScreenTipService.ScreenTipFooterProperty, footer);	
			}
			
		}

		private static RibbonButton sCreateRibbonButton(RibbonGroup group, ExtCommand command)
		{
			if (group != null)
			{
				RibbonButton ribbonButton = new RibbonButton();
				ribbonButton.Command = command;
				ribbonButton.KeyTipAccessText = "--";
				group.Items.Add(ribbonButton);
				return ribbonButton;
			}

			return null;
		}
			
		private static RibbonButton sCreateRibbonButton(RibbonMenu menu, ExtCommand command)
		{
			if (menu != null)
			{
				RibbonButton ribbonButton = new RibbonButton();
				menu.Items.Add(ribbonButton);
				ribbonButton.Command = command;
				return ribbonButton;
			}

			return null;
		}

		private static Tab sGetTab(string name)
		{
            foreach (Tab curTab in Ino.Ribbon.Tabs)
            {
				if (curTab.Name == name)
				{
                    return curTab;
                }
			}

            return null;
		}

		private static RibbonGroup sGetRibbonGroup(string name)
		{
			var r = Ino.Ribbon;
			foreach (var t in r.Tabs)
			{
				RibbonGroup g = GetRibbonGroup(t, name);
				if (g != null)
				{
					return g;
				}
			}

			foreach (var ctg in r.ContextualTabGroups)
			{
				foreach (Tab t in ctg.Items)
				{
					RibbonGroup g = GetRibbonGroup(t, name);
					if (g != null)
					{
						return g;
					}
				}
			}

			return null;
		}

		private static RibbonGroup sCreateRibbonGroup(string tabName, string grpName, string grpLabel)
		{
			var tab = GetTab(tabName);
			return CreateRibbonGroup(tab, grpName, grpLabel);
		}

		public static void RemoveViewToolWindowButton(string toolWindowType)
		{
			ExtMenu viewMenu = ElementNavigator.TryFindLogicalChild<ExtMenu>(Ino.Window.Ribbon, "uxToolWindowMenu");
			foreach (var curMenuitem in viewMenu.Items)
			{
				ExtMenuCommand command = curMenuitem as ExtMenuCommand;
				if (command != null)
				{
					List<string> parms = command.CommandParameter as List<string>;
					if (parms != null && parms.Count == 2)
					{
						if (toolWindowType == parms[1])
						{
							viewMenu.Items.Remove(command);
							return;
						}
					}
				}
			}
		}

		static void sActivateContextualTabGroup(string name)
		{
			foreach (var tabGroup in Ino.Ribbon.ContextualTabGroups)
			{
				try
				{
					if (tabGroup.Name == name)
					{
						if (DeactivateTimerList.IsTimerRunning(tabGroup))
						{
							DeactivateTimerList.StopTimer(tabGroup);
						}
						else
						{
							tabGroup.IsActive = true;
						}
					}
					else
					{
						if (tabGroup.IsActive)
						{
							// deactivate after 200 ms, so if we quickly activate another group, it won't flash the bg colors
							Deactivate(tabGroup);
						}
					}
				}
				catch
				{
					// some tab groups are invalid and we wont ever see them
				}
			}
		}

		static void sActivateContextualTabGroups(List<string> nameList)
		{
			foreach (string curName in nameList)
			{
				foreach (var tabGroup in Ino.Ribbon.ContextualTabGroups)
				{
					if (tabGroup.Name == curName)
					{
						if (DeactivateTimerList.IsTimerRunning(tabGroup))
						{
							DeactivateTimerList.StopTimer(tabGroup);
						}
						else
						{
							tabGroup.IsActive = true;
						}
					}
				}
			}

			foreach (var tabGroup in Ino.Ribbon.ContextualTabGroups)
			{

				// deactivate after 200 ms, so if we quickly activate another group, it won't flash the bg colors

				if ((!nameList.Contains(tabGroup.Name)) && tabGroup.IsActive)
				{
					Deactivate(tabGroup);
				}
			}
		}

		
		static void sAddContextualTabGroup(string name)
		{
			var tabGroup = GetContextualTabGroup(name);
			if (tabGroup != null)
			{
				DeactivateTimerList.StopTimer(tabGroup);
				tabGroup.IsActive = true;
			}
		}

		static void sRemoveContextualTabGroup(string name)
		{
			var tabGroup = GetContextualTabGroup(name);
			if (tabGroup != null)
			{
				// deactivate after 200 ms, so if we quickly activate another group, it won't flash the bg colors
				Deactivate(tabGroup);
			}
		}

		static void Deactivate(ContextualTabGroup tg)
		{
			DeactivateTimerList.StopTimer(tg);
			
			var t = new DispatcherTimer();
			DeactivateTimerList.Add(t);

			t.Interval = TimeSpan.FromMilliseconds(200);
			t.Tick += DeactivateTimerCb;
			t.Tag = tg;

			t.Start();
		}

		static void DeactivateTimerCb(object sender, EventArgs e)
		{
			var t = sender as DispatcherTimer;
			var tg = t.Tag as ContextualTabGroup;
			DeactivateTimerList.StopTimer(tg);
			tg.IsActive = false;
		}
	}

	public class ShowInfoTableRequest : Request
	{
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static ShowInfoTableRequest CreateTableRequest(List<string> columns, List<object> rows, string caption, bool append, bool bringToFront)
		{
			return sCreateTableRequest(columns, rows, caption, append, bringToFront);
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static ShowInfoTableRequest CreateTableRequest(List<string> columns, List<string> headercols, List<object> rows, string caption, bool append, bool bringToFront)
		{
			return sCreateTableRequest(columns, headercols, rows, caption, append, bringToFront);
		}

		List<string> _Columns = new List<string>();
		public virtual List<string> Columns
		{
			get
			{
				return _Columns;
			}
			set
			{
				_Columns = value;
			}
		}

		List<object> _Rows = new List<object>();
		public virtual List<object> Rows
		{
			get
			{
				return _Rows;
			}
			set
			{
				_Rows = value;
			}
		}

		private string _Caption;
		public virtual string Caption
		{
			get
			{
				return _Caption;
			}
			set
			{
				_Caption = value;
			}
		}

		private bool _Append = true;
		public virtual bool Append
		{
			get
			{
				return _Append;
			}
			set
			{
				_Append = value;
			}
		}
		private bool _BringToFront = true;
		public virtual bool BringToFront
		{
			get
			{
				return _BringToFront;
			}
			set
			{
				_BringToFront = value;
			}
		}

		List<string> _ColumnHeader = new List<string>();
		public virtual List<string> ColumnHeader
		{
			get
			{
				return _ColumnHeader;
			}
			set
			{
				_ColumnHeader = value;
			}
		}

		protected ShowInfoTableRequest() : base(RequestType.ShowInfo) { }

		static ShowInfoTableRequest sCreateTableRequest(List<string> columns, List<object> rows, string caption, bool append, bool bringToFront)
		{
			return sCreateTableRequest(columns, columns, rows, caption, append, bringToFront);
		}

		static ShowInfoTableRequest sCreateTableRequest(List<string> columns, List<string> headercols, List<object> rows, string caption, bool append, bool bringToFront)
		{
			return new ShowInfoTableRequest() { Caption = caption ,ColumnHeader = headercols, Columns = columns, Rows = rows, Append = append, BringToFront = bringToFront };
		}
	}

	public class ShowInfoTextRequest : Request
	{
		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode()]
		public static ShowInfoTextRequest CreateTextRequest(string caption, string text, bool append, bool bringToFront)
		{
			return sCreateTextRequest(caption, text, append, bringToFront);
		}

		string _Text;
		public virtual string Text
		{
			get
			{
				return _Text;
			}
			set
			{
				_Text = value;
			}
		}

		string _Caption;
		public virtual string Caption
		{
			get
			{
				return _Caption;
			}
			set
			{
				_Caption = value;
			}
		}

		private bool _Append = true;
		public virtual bool Append
		{
			get
			{
				return _Append;
			}
			set
			{
				_Append = value;
			}
		}
		private bool _BringToFront = true;

		public virtual bool BringToFront
		{
			get
			{
				return _BringToFront;
			}
			set
			{
				_BringToFront = value;
			}
		}

		public ShowInfoTextRequest() : base(RequestType.ShowInfo) { }

		static ShowInfoTextRequest sCreateTextRequest(string caption, string text, bool append, bool bringToFront)
		{
			return new ShowInfoTextRequest() { Caption = caption, Text = text, Append = append, BringToFront = bringToFront };
		}
	}
}
