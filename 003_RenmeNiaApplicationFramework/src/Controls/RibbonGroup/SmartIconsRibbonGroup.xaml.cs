/*
 * Builds the smart-icon toggle buttons in the ribbon group and combines the smart icons that each
 * source reports for a set of elements. GetSmartIconDefinitions must run first: it registers every
 * component that is an ISmartIconsSource and creates one button and command binding for each
 * definition. The enabled icon IDs live in GlobalOptions.SmartIconInfoMode. The command handlers
 * keep the buttons in step with that set, and clicking a button writes the set back to the ini
 * file. GetSmartIcons then asks each registered source for each enabled ID.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Input;
using RenmeNia.API.icw2elem;
using RenmeNia.ApplicationFramework.InterProcessCommunication;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.IconLibrary;
using RenmeNia.Util;
using RenmeNia.Util.Public;
using RenmeNia.Windows.Controls.Ribbon;
using RenmeNia.Windows.Public.Controls;
using GlobalOptions = RenmeNia.Util.ConfigurationFile.GlobalOptions;

namespace RenmeNia.ApplicationFramework.Controls.RibbonGroup
{
	/// <summary>
	/// Interaction logic for SmartIconsRibbonGroup.xaml
	/// </summary>
	public partial class SmartIconsRibbonGroup : RenmeNia.Windows.Public.Controls.RibbonGroup
	{
		/// <summary>
		/// Lazily resolved from the ribbon by name, so the static methods reach the group instance
		/// that the ribbon created.
		/// </summary>
		private static SmartIconsRibbonGroup _inst;
		/// <summary>
		/// Row position (0 to 2) in the current panel. It is static, so it carries over between
		/// sources and calls, and a later source fills up a partly used panel.
		/// </summary>
		private static int _cmdPos;
		private static StackPanel _panel;

		private static SmartIconsRibbonGroup Instance {
			get { return _inst ?? (_inst = (SmartIconsRibbonGroup)RibbonManager.GetRibbonGroup("ViewSmartIconsRibbonGroup")); }
		}

		private List<RibbonButton> Buttons { get; }
		private List<ISmartIconsSource> SmartIconsSources { get; }

		public SmartIconsRibbonGroup()
		{
			this.InitializeComponent();
			this.Buttons = new List<RibbonButton>();
			this.SmartIconsSources = new List<ISmartIconsSource>();
		}

		private void CanExeCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			// Syncs the button's check mark to whether its ID is in SmartIconInfoMode. The
			// parameter is only marked handled when the state actually changes.
			var ce = (ICheckableCommandParameter)e.Parameter;
			var sid = (SmartIconDefinition)ce.Tag;
			bool match = GlobalOptions.SmartIconInfoMode.Contains(sid.ID);
			
			if (ce.IsChecked != match) {
				ce.Handled = true;
				ce.IsChecked = match;
			}

			e.CanExecute = true;
			e.Handled = true;
		}

		public void ExecuteCommand(object sender, ExecutedRoutedEventArgs e)
		{
			// Rebuilds the enabled set from the buttons' check states. The clicked button's state
			// is inverted: it is added only when it shows unchecked. Any other button is added
			// only when it is checked.
			var ce = (ICheckableCommandParameter)e.Parameter;
			var sid = (SmartIconDefinition)ce.Tag;
			var s = new RenmeNia.Util.ConfigurationFile.SmartIconSet();
			foreach (RibbonButton rb in this.Buttons) {
				string id = ((SmartIconDefinition)rb.Tag).ID;
				if (rb.IsChecked != false && sid.ID == id)
					continue;
				if (rb.IsChecked != true && sid.ID != id)
					continue;

				s.Add(id);
			}
			// This ID has no button and would otherwise be lost from the rebuilt set, so it is
			// added back whenever its option is on.
			if (GlobalOptions.ShowDynDiaCompleteness)
				s.Add("DynDiaCompleteness");

			GlobalOptions.SmartIconInfoMode = s;
			// The new set is saved and then announced to other processes, so they reload the
			// options.
			GlobalOptions.WriteIniFile();
			IPCRequest.SendReadConfigFile("CfgTypeOptions");
		}

		/// <summary>
		/// Query smart icon sources for SmartIcon definitions, and add controls to GUI.
		/// </summary>
		public static void GetSmartIconDefinitions(IEnumerable<IApplicationComponent> components)
		{
			var group = Instance;
			foreach (IApplicationComponent ac in components) {
				var sis = ac as ISmartIconsSource;
				if (sis == null)
					continue;

				Instance.SmartIconsSources.Add(sis);

				List<SmartIconDefinition> dl = null;
				try {
					// If a source throws, the error is logged and that source contributes no
					// buttons, but it stays registered for GetSmartIcons.
					dl = sis.GetSmartIconDefinitions();
				}
				catch (Exception ex) {
					Logger.ExceptionOut(ex);
				}
				if (dl == null)
					continue;

				foreach (SmartIconDefinition d in dl) {
					if (!d.ShowInRibbon)
						continue;

					// start a new panel
					if (_cmdPos == 0) {
						_panel = new StackPanel {
							HorizontalContentAlignment = HorizontalAlignment.Stretch,
							ItemVariantBehavior = StackPanelItemVariantBehavior.FixedHeight3
						};
						group.Items.Add(_panel);
					}
					// increment/reset row counter
					_cmdPos = (_cmdPos + 1) % 3;

					// create a command for each smart icon definition
					ExtCommand cmd = new ExtCommand {
						LabelTitle = d.Label,
						ToolTipText = d.ToolTip,
					};
					try {
						// A value containing "://" is loaded as a URI bitmap, and any other value
						// is looked up by name in the icon library. A failed load is logged and
						// leaves the button without an image.
						if (d.IconURI != null) {
							cmd.SmallImageSource = d.IconURI.Contains("://")
								? new BitmapImage(new Uri(d.IconURI))
								: (ImageSource)IconLoader.Instance.GetSmallIcon(d.IconURI);
						}
					}
					catch (Exception ex) {
						Logger.ExceptionOut(ex);
					}

					CommandBinding b = new CommandBinding(
						cmd,
						Instance.ExecuteCommand,
						Instance.CanExeCommand);
					// The binding is added to the main window so both handlers run no matter where
					// focus is.
					Ino.Window.CommandBindings.Add(b);

					var rb = new RibbonButton(cmd) {
						Tag = d,
						CommandParameter = new CheckableCommandParameter { Tag = d },
						KeyTipAccessText = "--",
					};
					_panel.Children.Add(rb);
					Instance.Buttons.Add(rb);
				}
			}
		}

		/// <summary>
		/// Query smart icon sources for SmartIcons.
		/// </summary>
		public static Dictionary<ELElement, List<string>> GetSmartIcons(List<ELElement> elements)
		{
			// Results are appended per element in source order and then ID order. Elements that no
			// source reports are left out, and repeated strings are not removed.
			var ce = new Dictionary<ELElement, List<string>>();

			foreach (ISmartIconsSource sis in Instance.SmartIconsSources)
				foreach (string id in GlobalOptions.SmartIconInfoMode) {
					Dictionary<ELElement, List<string>> sil;
					if (!sis.GetSmartIcons(id, elements, out sil))
						continue;

					foreach (ELElement element in elements)
						if (sil.ContainsKey(element)) {
							if (!ce.ContainsKey(element))
								ce.Add(element, new List<string>());
							ce[element].AddRange(sil[element]);
						}
				}

			return ce;
		}
	}
}
