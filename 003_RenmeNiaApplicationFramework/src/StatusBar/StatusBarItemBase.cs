using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using RenmeNia.Util.Public;
using RenmeNia.IconLibrary;
using ActiproSoftware.Windows.Themes;

namespace RenmeNia.ApplicationFramework.StatusBar
{
	/// <summary>
	/// A StatusBarItem
	/// </summary>
	public class StatusBarItemBase : System.Windows.Controls.Primitives.StatusBarItem
	{
		/// <summary>
		/// A separator item which will be displayed before this item
		/// </summary>
		public Separator Separator { get; set; }

		/// <summary>
		/// Refresh the Gui on Model change
		/// </summary>
		public virtual void RefreshModel()
        {
			// The base refresh does nothing; derived items override this to read the current
			// model.
			RefreshModelInternal();
        }

		private void RefreshModelInternal()
        {
		}

		/// <summary>
		/// Refresh the container on a Selection change
		/// </summary>
		public virtual void RefreshSelection(ElementSet elSet)
        {
			// The base does nothing with the selection; derived items override this.
			RefreshSelectionInternal(elSet);
        }

		private void RefreshSelectionInternal(ElementSet elSet)
        {
		}

		/// <summary>
		/// Sets Visibility also for the associated Separator
		/// </summary>
		/// <param name="v">Visibility to set</param>
		protected void SetVisibility(Visibility v)
		{
			// Keeps the separator in step, so hiding an item does not leave a stray separator in
			// the bar.
			Visibility = v;
			if (Separator != null)
			{
				Separator.Visibility = v;
			}
		}

		/// <summary>
		/// Update the item if the theme was updated
		/// </summary>
        protected internal virtual void UpdateTheme()
        {
        }
	}
}
