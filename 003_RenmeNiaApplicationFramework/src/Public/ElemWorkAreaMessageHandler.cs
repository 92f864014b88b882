using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Public;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenmeNia.ApplicationFramework.Public
{
    /// <summary>
    /// Handles WindowMessages affecting an ElementWorkArea. Manages two different kind of actions: deleting and closing.
    /// If the model element of an associated window of this class is deleted, the window is closed in two steps:
    /// - in the deleting phase the deleted element is registered, the window stays open
    /// - on the refresh following the deletion the window closes itself.
    /// When the last window showing the element is closed, the element is unlocked.
    /// Closing a saveable window triggers an enquiry to store.
    /// </summary>
    public class ElemWorkAreaMessageHandler
    {
        /// <summary>
        /// Deletion state: 0 means not affected, 1 means the element was deleted and the window
        /// waits for the next refresh, 2 means the window is closing because of deletion.
        /// </summary>
        private int _deletionPhase = 0;
        private AskForSavingDelegate _askForSavingCallback;
        private IElemWorkArea _window;

		/// <summary>
		/// Remembered save answers per id while a batch of windows is being closed; null outside
		/// FinishingWindowsStart and FinishingWindowsEnd.
		/// </summary>
		private static Dictionary<string, bool> SaveChanges;

		public ElemWorkAreaMessageHandler(IElemWorkArea window, AskForSavingDelegate askForSavingCallback)
        {
            _window = window;
            _askForSavingCallback = askForSavingCallback;
        }

        #region Message handling
        /// <summary>
        /// Interpretes the different message of Innovators work area message types.
        /// </summary>
        /// <param name="msg">The handled message.</param>
        /// <returns>True, if the message had been used, else false.</returns>
        private bool oHandleMessage(WindowMessage msg)
        {
            switch (msg.Type)
            {
                case WindowMessageType.Deleting:
                    {
                        ElementWindowMessage emsg = (ElementWindowMessage)msg;
                        ADClientAble el = WorkArea.GetElement(_window) as ADClientAble;
                        // The window counts as deleted when the deleted set holds either its lock
                        // unit or the element it shows.
                        _deletionPhase = (emsg.ElSet.Contains((ADClientAble)WorkArea.GetInfo(_window).LockUnit) || ((el != null) && emsg.ElSet.Contains(el))) ? 1 : 0;
                        return true;
                    }
                case WindowMessageType.Refresh:
                    {
                        RefreshWindowMessage rmsg = (RefreshWindowMessage)msg;
                        // Closing is delayed to the refresh after deletion so the window is not
                        // closed while the deletion is still running.
                        if (rmsg.Mode == RefreshMode.Delete || rmsg.Mode == RefreshMode.Command)
                        {
                            switch (_deletionPhase)
                            {
                                case 0:
                                    return false;
                                case 1:
                                    // Now the window should close its itself.
                                    _deletionPhase = 2;
                                    // Phase 2 is set before closing so the Closing message that
                                    // follows skips the save prompt and unlock.
                                    WorkArea.Close(_window);    // The implementation may ignore the request.
                                    return true;
                            }
                        }
                        break;
                    }
                case WindowMessageType.Closing:
                    {
                        #region Not saving on delete
                        // A window closing because its element was deleted is neither asked to
                        // save nor unlocked.
                        if (_deletionPhase == 2)
                        {
                            return false;
                        }
                        #endregion Not saving on delete

                        #region Save check
                        // Any other window linked to the element?
                        ModelDockSite site = WorkArea.GetSite(_window);
                        Boolean anyOtherView = false;
                        if (site != null)
                        {
                            foreach (IDocWorkArea dwa in site.DocumentWorkAreas)
                            {
                                IElemWorkArea iewa = dwa as IElemWorkArea;
                                // Another window showing the same lock unit keeps the lock, so
                                // only the last such window unlocks.
                                if ((iewa != null)
                                    && (object.Equals((ADClientAble)WorkArea.GetInfo(_window).LockUnit, (ADClientAble)WorkArea.GetInfo(iewa).LockUnit))
                                    && (_window != iewa))
                                {
                                    anyOtherView = true;
                                    break;
                                }
                            }
                        }
                        #endregion Save check

                        // Cancelling possible
                        msg.IsCancelled = CallSavingCallback(true);
                        if (msg.IsCancelled)
                        {
                            return true;
                        }

                        // Now it is the last window and the user accepted to close the window, so unlock the element.
                        if (!anyOtherView)
                        {
                            // Unlock errors are swallowed so closing the window still proceeds.
                            try
                            {
                                // Unlock
                                ElementSet elSet = new ElementSet((ELElement)WorkArea.GetInfo(_window).LockUnit);
                                var elements = elSet.ToList<ADLockAble>();
                                ADLockAbleHelper.UnlockCmd(site.Model, elements);
                                // Other windows are told the lock changed so they can refresh
                                // their lock state.
                                WindowMessage.RefreshModel(RefreshMode.ChangeLock, elSet);
                            }
                            catch
                            {
                                // Bad luck: do not unlock but can't do nothing.
                            }
                        }
                        return true;
                    }
                case WindowMessageType.Unlocking:
                    {
                        ElementWindowMessage emsg = (ElementWindowMessage)msg;
                        // A null set means all elements are being unlocked, so the save prompt is
                        // shown without a cancel choice.
                        if (emsg.ElSet == null || emsg.ElSet.Contains((ADClientAble)WorkArea.GetInfo(_window).LockUnit))
                        {
                            CallSavingCallback(false);
                        }
                        return true;
                    }
            }
            return false;
        }

        private bool CallSavingCallback(bool isCancelButton)
        {
            // Without a callback closing is never cancelled.
            if (_askForSavingCallback == null)
            {
                return false;
            }

            return _askForSavingCallback(_window, isCancelButton);
        }
        #endregion Message handling

        #region Select operatoins
        private bool getIsDeleting()
        {
            return (_deletionPhase == 2);
        }
        #endregion Select operatoins

        #region Workflow
        public static void FinishingWindowsStart()
        {
            SaveChanges = new Dictionary<string, bool>();
        }

		public static bool IsSaveChangesActive
		{
			get { return (SaveChanges != null); }
		}

		public static void AddSaveChangesEntry(string id, bool val)
		{
			if (SaveChanges == null)
			{
				return;
			}

			// The first answer for an id wins; later entries for the same id are ignored.
			if (!SaveChanges.ContainsKey(id))
			{
				SaveChanges.Add(id, val);
			}
		}

		/// <summary>
		/// Returns null when no batch close is active or no answer was stored for the id.
		/// </summary>
		public static bool? GetSaveChangesEntry(string id)
		{
			if (SaveChanges == null)
			{
				return null;
			}

			if (!SaveChanges.ContainsKey(id))
			{
				return null;
			}

			return SaveChanges[id];
		}

		public static void FinishingWindowsEnd()
		{
			SaveChanges = null;
		}
		#endregion Workflow

		#region Properties
		public virtual Boolean IsDeleting
        {
            get { return getIsDeleting(); }
        }
        #endregion Properties

        #region Dispatch
        
		[global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public virtual Boolean HandleMessage(WindowMessage message)
        {
            return oHandleMessage(message);
        }

		#endregion Dispatch
    }
}
