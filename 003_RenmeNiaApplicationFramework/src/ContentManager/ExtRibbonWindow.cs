/*
 * Extends the ribbon window with a process-wide reference to the first window built, lazy lookup
 * of the quick access toolbar and its customize and overflow buttons, and generation of menu
 * entries for tool work areas. CreateViewButtons reads Ribbon and Site through the virtual
 * properties, finds the tool window menu, and appends one command per qualifying work area. Every
 * such command is bound to the shared static ActivatePlugin command.
 */
using System.Collections.Generic;
using System.Windows;
using RenmeNia.Util;
using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives;
using Ino = RenmeNia.ApplicationFramework.Public.Ino;

namespace RenmeNia.ApplicationFramework.ContentManager
{
	public class ExtRibbonWindow : RibbonWindow
	{
		/// <summary>
		/// Holds the first ExtRibbonWindow constructed; the constructor never replaces it, so later
		/// windows leave it pointing at the first one.
		/// </summary>
		internal static ExtRibbonWindow Instance;
		private QuickAccessToolBar _qat;

		public ExtRibbonWindow() : base()
		{
			if (Instance == null)
				Instance = this;
		}

		public virtual ExtRibbon Ribbon { get { return default; } }

		public virtual ExtDockSite DockingManager { get { return default; } }

		public virtual ModelDockSite Site { get { return default; } }

		public virtual RenmeNia.API.srv.Model Model { get { return default; } }

		public virtual bool HasModelLogin { get { return default; } }

		public bool IsExiting { get; set; }

		public QuickAccessToolBar QAT
		{
			get
			{
				if (_qat == null)
				{
					// Searches the whole visual tree below Ino.Window, not below this instance,
					// for the toolbar named PART_QATAbove. If none is found nothing is cached, so
					// the search repeats on the next read.
					foreach (var child in ElementNavigator.TryFindVisualChildren<QuickAccessToolBar>(Ino.Window, ElementNavigatorMode.FullDown))
					{
						if (child.Name == "PART_QATAbove")
						{
							_qat = child;
							return _qat;
						}
					}

					return null;
				}

				return _qat;
			}
		}

		public QuickAccessToolBarCustomizeButton QATCustomizeButton
		{
			get
			{
				var qat = QAT;
				if (qat == null)
					return null;

				// Not cached: each read walks the toolbar's visual children again.
				return ElementNavigator.TryFindVisualChild<QuickAccessToolBarCustomizeButton>(qat);
			}
		}

		public QuickAccessToolBarOverflowButton QATOverflowButton
		{
			get
			{
				var qat = QAT;
				if (qat == null)
					return null;

				return ElementNavigator.TryFindVisualChild<QuickAccessToolBarOverflowButton>(qat);
			}
		}

		public static ActiproSoftware.Windows.Controls.Ribbon.Input.RibbonCommand ActivatePlugin {get; set; }

		public void CreateViewButtons()
		{
			var toolWindowMenu = RenmeNia.Util.ElementNavigator.TryFindLogicalChild<ExtMenu>(Ribbon, "uxToolWindowMenu");
			// A separator left by an earlier call is found by its name, so repeated calls add at
			// most one.
			bool addSeparator = true;
			var separatorName = "PluginSeparator";
			foreach (var item in toolWindowMenu.Items)
			{
				var sep = item as ActiproSoftware.Windows.Controls.Ribbon.Controls.Separator;
				if (sep != null && sep.Name == separatorName)
				{
					addSeparator = false;
					break;
				}
			}
			foreach (IToolWorkArea toolWorkArea in Site.ToolWorkAreas)
			{
				// Only work areas that have an identifier outside the RenmeNia.WorkAreaContent
				// prefix and are flagged as view menu entries get a button. The separator goes in
				// just before the first such button, so no separator appears when none qualifies.
				if (WorkArea.GetComponentIdentifier(toolWorkArea) != null &&
					!WorkArea.GetComponentIdentifier(toolWorkArea).StartsWith("RenmeNia.WorkAreaContent") && WorkArea.IsViewMenuEntry(toolWorkArea))
				{
					if (addSeparator)
					{
						addSeparator = false;
						var sep = new ActiproSoftware.Windows.Controls.Ribbon.Controls.Separator();
						sep.Name = separatorName;
						toolWindowMenu.Items.Add(sep);
					}
					var button = new ExtMenuCommand() { Label = WorkArea.GetTitle(toolWorkArea) };
					var window = ((FrameworkElement)toolWorkArea).Parent as ExtToolWindow;
					if (window != null)
					{
						button.ImageSourceSmall = window.ImageSource;
						button.ToolTip = window.CmdScreenTip;
					}
					// Keeps these generated entries out of the quick access toolbar; the parameter
					// list carries the component identifier, then the tool window type, for
					// ActivatePlugin.
					button.SetValue(ActiproSoftware.Windows.Controls.Ribbon.UI.CloneService.CanCloneToQuickAccessToolBarProperty, false);
					button.Command = ActivatePlugin;
					button.CommandParameter = new List<string>() { WorkArea.GetComponentIdentifier(toolWorkArea), toolWorkArea.ToolWindowType };
					// ExtMenu.Contains compares label and command parameter, so an entry added by an
					// earlier call is not added again.
					if (!toolWindowMenu.Contains(button))
						toolWindowMenu.Items.Add(button);
				}
			}
		}
	}
}
