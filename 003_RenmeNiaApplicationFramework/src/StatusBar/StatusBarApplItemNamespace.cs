/*
 * Shows the qualified name of a single selected element, right-aligned, or the number of selected
 * elements. It also shows an icon when that one element is locked by another login or not
 * accessible to the current login. Text, icon, image and icon tooltip stay as set until a later
 * call changes them. Errors reading the element cache are reported unless the last command was an
 * undo or redo, and any other failure blanks the text.
 */
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2elem;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Public;
using System;
using System.Windows;
using ActiproSoftware.Windows;

namespace RenmeNia.ApplicationFramework.StatusBar
{
	public class StatusBarApplItemNamespace : StatusBarLabelItem
    {
        #region Public Methods

        public override void RefreshSelection(ElementSet elSet)
        {
            this.oRefreshSelection(elSet);
        }
        #endregion Public Methods

		#region Constructor
		public StatusBarApplItemNamespace() : base()
        {
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            this.IconVisibility = Visibility.Collapsed;
		}
		#endregion Constructor
        
		#region Private Methods

		/// <summary>
		/// Layout is reapplied on every call; MinWidth 1000 keeps the right-aligned text pressed
		/// against the item's right edge.
		/// </summary>
		private void oRefreshSelection(ElementSet elSet)
        {
            this.TextControl.HorizontalAlignment = HorizontalAlignment.Right;
            this.TextControl.TextAlignment = TextAlignment.Right;
            this.TextControl.MinWidth = 1000;
            this.HorizontalContentAlignment = HorizontalAlignment.Right;
			try
            {
				string endblank = "";                
                // A null set clears the text but leaves the icon visibility as the previous call
                // set it.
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
  					    if(el != null)
                        {
                            // Reading the cache can throw; disp then falls back to empty, and lc
                            // keeps whatever was read before the failure.
                            try
                            {
                                ec = el.GetElementCache();
                                lc = ec.ValLockable;
                                disp = ec.NamespaceName + "::" + ec.DisplayName;
                            }
                            catch(Exception ex)
                            {
                                disp = "";
								// Exceptions that occur while the last executed command was an
								// undo or redo are not reported.
								if (!((ContentManager.Intern.InternalModelDockSite)Ino.Site).LastExecutedCommandIsUndoRedo) FrameworkManager.HandleException(ex, ex.Message);

                            }
                        }
						this.Text = disp + endblank;
                        // && binds tighter than ||, so the icon stays hidden when there is no lock
                        // information, or when the login has access and the element is unlocked or
                        // locked by this login. For example, access with a lock held by another
                        // login shows the lock icon.
                        if (lc == null || ModelLogin.HasAccess(lc.HasAccess) && (!lc.HasLock || lc.HasOwnLock))
                        {
                            this.IconVisibility = Visibility.Collapsed;
                        }
                        else
                        {
                            this.IconVisibility = Visibility.Visible;
                            // Missing access takes precedence over a foreign lock, so only the
                            // no-access icon and tooltip appear when both hold.
                            if (!ModelLogin.HasAccess(lc.HasAccess))
                            {
                                this.IconToolTip = NlsWin.StatusNoAccess;
                                this.ChangeIcon("pack://application:,,,/RenmeNia.ApplicationFramework;component/images/NoAccess.png", IconSourceType.Uri);
                            }
                            else
                            {
                                this.ChangeIcon("pack://application:,,,/RenmeNia.ApplicationFramework;component/images/OtherLock.png", IconSourceType.Uri);
                                // The lock icon shows without a tooltip when the cache has no unit
                                // to lock; otherwise the tooltip names the lock holder.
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
                        // Two or more selected elements show only a count; for example, 3 is
                        // formatted into StatusCountObjectsSelected.
                        this.Text = String.Format(NlsWin.StatusCountObjectsSelected, elSet.Count) + endblank;
                        this.IconVisibility = Visibility.Collapsed;
                        break;
                }
			}
			catch(Exception)
            {
                // Any failure outside the per-element catch blanks the text but leaves the icon
                // state unchanged.
                this.Text = "";
			}
		}
		#endregion Private Methods
	}
}
