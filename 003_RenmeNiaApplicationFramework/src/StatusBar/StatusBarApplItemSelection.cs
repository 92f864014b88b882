/*
 * Shows the name of a single selected element with a leading server and model scope trimmed, or a
 * count of selected elements. It adds an icon when that one element is locked by another login or
 * not accessible. If reading the element's cache fails outside undo or redo, keyboard focus moves
 * here, the error is reported for most element types, and the selection is cleared through the
 * site. Any other failure blanks the text.
 */
using System;
using System.Windows;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2elem;
using RenmeNia.ApplicationFramework.ContentManager.Intern;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Util.Public;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Windows;
using ActiproSoftware.Windows;

// ReSharper disable once CheckNamespace
namespace RenmeNia.ApplicationFramework.StatusBar
{
	public class StatusBarApplItemSelection : StatusBarLabelItem
	{
		#region Public Methods
		public override void RefreshSelection(ElementSet elSet)
		{
			this.oRefreshSelection(elSet);
		}
		#endregion Public Methods

		#region Constructor



		public StatusBarApplItemSelection()  : base()
		{
			this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
			this.MinWidth = 100;
		}
		#endregion Constructor
		
		#region Private Methods
		private void oRefreshSelection(ElementSet elSet)
		{
			try
			{
				string endblank = "";
				if (elSet == null)
				{
					this.Text = endblank;
					return;
				}

				switch (elSet.Count)
				{
					case 0:
						this.Text = endblank;
						this.IconVisibility = Visibility.Collapsed;
						break;
					case 1:
						string disp = "";
						ELElement el = elSet.GetSingleElement();
						ARG_LockableCache lc = null;
						ARG_ElementCache ec = null;
						if (el != null)
						{
							try
							{
								ec = el.GetElementCache();
								lc = ec.ValLockable;
								disp = ec.NamespaceName + "::" + ec.DisplayName;
							}
							catch (Exception ex)
							{
								disp = "";
								InternalModelDockSite site = (InternalModelDockSite)Ino.Site;
								if (!site.LastExecutedCommandIsUndoRedo)
								{
									FocusHelper.SetKeyboard(this);
									// Failures on ADUserNotification and ADNSchedule elements
									// still clear the selection but are not reported.
									if (!(el is ADUserNotification || el is ADNSchedule))
									{
										FrameworkManager.HandleException(ex, NlsWin.PropInvalidSelection);
									}
									// Replacing the selection with an empty set drops the element
									// whose cache could not be read.
									site.SetSelection(new ElementSet(), true, true);//deselect an unaccessible item
								}
							}
						}
						// With server S and model M, "S::M::X" becomes "M::X" and then "X", while
						// "S::M2::X" stays "M2::X".
						if (disp.StartsWith(Ino.Model.Server.Name + "::"))
						{
							disp = disp.Replace((Ino.Model.Server.Name + "::"), "");
							if (disp.StartsWith(Ino.Model.Name + "::"))
							{
								// Removes the model name plus the two separator characters.
								disp = disp.Remove(0, Ino.Model.Name.Length + 2);
							}
						}
						this.Text = disp + endblank;
						// The icon is hidden when there is no lock information, or when the login
						// has access and the element is unlocked or locked by this login. Missing
						// access shows the no-access icon ahead of the lock icon.
						if (lc == null || ModelLogin.HasAccess(lc.HasAccess) && (!lc.HasLock || lc.HasOwnLock))
						{
							this.IconVisibility = Visibility.Collapsed;
						}
						else
						{
							this.IconVisibility = Visibility.Visible;
							if (!ModelLogin.HasAccess(lc.HasAccess))
							{
								this.IconToolTip = NlsWin.StatusNoAccess;
								this.ChangeIcon("pack://application:,,,/RenmeNia.ApplicationFramework;component/images/NoAccess.png", IconSourceType.Uri);
							}
							else
							{
								this.ChangeIcon("pack://application:,,,/RenmeNia.ApplicationFramework;component/images/OtherLock.png", IconSourceType.Uri);
								if (ec.UnitToLock == null)
									this.IconToolTip = null;
								else
								{
									this.IconToolTip = String.Format(NlsWin.StatusLockedBy0, lc.LockName);
								}
							}
						}

						break;
					default:
						// Two or more elements show only a count formatted into
						// StatusCountObjectsSelected.
						this.Text = String.Format(NlsWin.StatusCountObjectsSelected, elSet.Count) + endblank;
						this.IconVisibility = Visibility.Collapsed;
						break;
				}
			}
			catch (Exception)
			{
				this.Text = "";
			}
		}
		#endregion Private Methods
	}
}
