/*
 * Shows the current model's name and icon in the status bar. RefreshModel must be called after a
 * model change to update both.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using RenmeNia.API.srv;
using RenmeNia.IconLibrary;
using RenmeNia.Util.IconManager;
using RenmeNia.ApplicationFramework.Public;

namespace RenmeNia.ApplicationFramework.StatusBar
{
	/// <summary>
	/// StatusBarItem containing the current Model information
	/// </summary>
	public class StatusBarApplItemModel : StatusBarLabelItem
	{
		/// <summary>
		/// Default Constructor
		/// </summary>
		public StatusBarApplItemModel() : base()
		{
			ToolTip = RenmeNia.Nls.NlsWin.StatusModel;
			MinWidth = 100;
		}

		/// <summary>
		/// Refresh the Gui on Model change
		/// </summary>
		public override void RefreshModel()
		{
			Model rm = Ino.Site.Model;

			// A private-server model shows its name with ".inomdl". Otherwise a version model
			// shows its version name in parentheses, and any other model shows its server name.
			if (rm.Server.IsPrivate)
			{
				//Local server
				Text = rm.Name +
					   ".inomdl";
			}
			else
			{
				if (rm.IsVersionModel)
				{
					Text = rm.Name + " (" + rm.VersionName + ")";
				}
				else
				{
					Text = rm.Name + " (" + rm.Server.Name + ")";
				}
			}

			// An empty or null icon name falls back to a packaged image loaded by Uri.
			if (!string.IsNullOrEmpty(rm.IconName))
			{
				ChangeIcon(rm.IconName, IconSourceType.IconManager);
			}
			else
			{
				ChangeIcon("pack://application:,,,/RenmeNia.ApplicationFramework;component/images/InoXModel.png", IconSourceType.Uri);
			}
		}
	}
}
