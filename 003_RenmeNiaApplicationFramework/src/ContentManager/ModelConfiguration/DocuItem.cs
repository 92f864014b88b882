/*
 * Wraps a menu item record for display, exposing its name, comment, icon and command.
 */
using System.Windows.Media;
using RenmeNia.IconLibrary;

namespace RenmeNia.ApplicationFramework.ContentManager.ModelConfiguration
{
	public class DocuItem
	{
		readonly API.icw2meta.ARG_MMMenuItemOut _data;
		readonly ImageSource _largeIcon;

		public string Label
		{
			get { return _data.NameItem;}
		}

		public string Description
		{
			get { return _data.StrComment;}
		}

		public ImageSource LargeIcon
		{
			get { return _largeIcon; }
		}

		public API.icw2dg.DGCommand DGCommand
		{
			// Casts the stored object; a non-null value of another type throws
			// InvalidCastException.
			get { return (API.icw2dg.DGCommand)_data.OhAble; }
		}

		internal DocuItem(API.icw2meta.ARG_MMMenuItemOut data)
		{
			_data = data;
			// Resolved once: falls back to the small icon of the same bitmap name when no large
			// one is found.
			_largeIcon = IconLoader.Instance.GetLargeIcon(data.NameBmp) ?? IconLoader.Instance.GetSmallIcon(data.NameBmp);
		}
	}
}
