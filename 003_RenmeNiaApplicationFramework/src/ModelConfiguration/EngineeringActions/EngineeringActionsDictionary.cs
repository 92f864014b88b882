using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.UI;
using ActiproSoftware.Windows.Controls.Ribbon.Controls.Primitives;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.IconLibrary;
using RenmeNia.Nls;
using RenmeNia.Util.RegistryManager;
using RenmeNia.Windows.Controls.Ribbon;

namespace RenmeNia.ApplicationFramework.ModelConfiguration.EngineeringActions
{
	public class EngineeringActionsDictionary : Dictionary<MMMenuAble, EngineeringActionsList>
	{
		private readonly K_MENU _type;
		private readonly ModelDockSite _site;

		internal EngineeringActionsDictionary(ModelDockSite site, K_MENU type)
		{
			_type = type;
			_site = site;
		}

		[GeneratedCode("Innovator", "10.1")]
		[DebuggerNonUserCode]
		internal virtual EngineeringActionsList Get(MMMenuAble element)
		{ return oGet(element); }

		private EngineeringActionsList oGet(MMMenuAble element)
		{
			EngineeringActionsList result;

			if (element == null)
				return null;

			TryGetValue(element, out result);

			if (result != null)
				return result;

			result = new EngineeringActionsList(_site, _type, element);
			Add(element, result);

			return result;
		}
	}

	public class EngineeringActionsList : ExtMenu
	{
		internal EngineeringActionsList(ModelDockSite site, K_MENU type, MMMenuAble element)
		{
			var context = ((ELObject)element).Context;
			IsEnabled = true;
			ItemVariantSize = VariantSize.Medium;

			var sep = new Separator
			{
				Label = NlsMenu.HdrEngineeringActions
			};
			Items.Add(sep);

			foreach (ARG_MMMenuOut mmMenuOut in element.GetMenu(type))
			{
				foreach (ARG_MMMenuItemOut mmMenuItemOut in mmMenuOut.Seq)
				{
					if (mmMenuItemOut.OhItem == null)
					{
						//Add separator
						sep = new Separator();
						Items.Add(sep);
					}
					else
					{
						var button = new Button();
						button.SetValue(CloneService.CanCloneToQuickAccessToolBarProperty, false);
						var command = new RoutedCommand();

						if (mmMenuItemOut.KEngineering == K_ENGINEERING.Program)
						{
							var executor = new EngineeringProgram(site, mmMenuItemOut.OhItem, context);
							var commandBinding = new CommandBinding(command,
								executor.Executed, CanExe);
							CommandBindings.Add(commandBinding);
						}
						else
						{
							var executor = new EngineeringJava(site, mmMenuItemOut.OhItem, context);
							var commandBinding = new CommandBinding(command,
								executor.Executed, CanExe);
							CommandBindings.Add(commandBinding);
						}

						button.Command = command;
						button.CommandParameter = mmMenuItemOut;
						button.Label = mmMenuItemOut.NameItem;

						if (mmMenuItemOut.NameBmp != null)
						{
							button.ImageSourceSmall = IconLoader.Instance.GetSmallIcon(mmMenuItemOut.NameBmp);
							button.ImageSourceLarge = IconLoader.Instance.GetLargeIcon(mmMenuItemOut.NameBmp);
						}

						if (!string.IsNullOrEmpty(mmMenuItemOut.StrComment))
						{
							button.ScreenTipHeader = mmMenuItemOut.NameItem;
							button.ScreenTipImageSource = button.ImageSourceSmall;
							button.MenuItemDescription = mmMenuItemOut.StrComment;
							button.ScreenTipDescription = mmMenuItemOut.StrComment;
						}

						Items.Add(button);
					}
				}
			}
		}

		private static void CanExe(object sender, CanExecuteRoutedEventArgs e)
		{ e.CanExecute = true; }
	}
}
