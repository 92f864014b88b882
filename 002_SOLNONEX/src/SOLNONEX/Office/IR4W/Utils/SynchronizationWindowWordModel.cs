/*
 * Synchronization window model for Word. It runs the ribbon's synchronize-all over the given root
 * nodes, showing a wait cursor and raising a finished flag when done. It builds Word detail rows
 * whose display name joins the element name and optional id. It selects a synced element in the
 * task pane tree, but only when its UUID is among the cached roots of the logged-in model. The
 * session given to the constructor is used both for the synchronization and for the tree lookup.
 */
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Controls.Synchronization;
using SOLNONEX.Office.Shared.Internationalization;
using System.Windows.Input;
using System.Threading;
using SOLNONEX.Office.Shared.ApplicationLog;
using System;

namespace SOLNONEX.Office.IR4W.Utils
{
    public class SynchronizationWindowWordModel : SynchronizeWindowModel
    {
        
        private readonly PlugInClone _session;

        public SynchronizationWindowWordModel(PlugInClone session, TableElementNodeList roots)
            : base(roots)
        {
            _session = session;
        }

        /// <summary>
        /// Runs on the calling thread. The culture is set first so that messages produced during
        /// synchronization use the add-in's current culture.
        /// </summary>
        protected override void DoWork()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            System.Threading.Thread.CurrentThread.CurrentCulture = Internationalization.CurrentCulture;

            try
            {
                // The flag is cleared before the work starts and set again in the finally block,
                // so it reads true after both success and failure.
                IsSynchronizationProcesssFinished = false;
                Globals.Ribbons.InnoreqRibbon.SynchronizeAll(_session, this, TableNodeList, true);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Synchronization - doWork", ex, false);
                // When the outer exception has an empty message, the inner exception's message is
                // shown instead.
                WindowManager.ShowError(string.IsNullOrEmpty(ex.Message) ? ex.InnerException.Message : ex.Message,
                    Resources.MessageTitleSynchronization, System.Windows.MessageBoxButton.OK);
            }
            finally
            {
                IsSynchronizationProcesssFinished = true;
                Mouse.OverrideCursor = null;
            }
        }


        protected override SynchronizationDetailsClass GetDetailsClass(string name, string id, string syncMessage, string elementMessage, string uuid, string strDisplayImage)
        {
            // For example, name "Req" with id "12" becomes "Req (12)", and an empty or null id
            // leaves just "Req".
            return new SynchronizationDetailsWordClass()
            {
                Name = string.Format("{0}{1}", name, (string.IsNullOrEmpty(id) ? "" : " (" + id + ")")),
                Tooltip = syncMessage,
                Message = elementMessage,
                UUID = uuid,
                ImageName = strDisplayImage
            };
        }

        public override void SelectInTreeElement(string uuid)
        {
            if (string.IsNullOrEmpty(uuid)) return;
            
            // Looks up the cached roots of the model that is logged in at call time, so a UUID
            // from another model is ignored.
            var dicRoots = _session.TaskPane.Settings.CachedModels[_session.TaskPane.Janus.LoggedInModel].Roots;
            if (!dicRoots.ContainsUUID(uuid)) return;

            _session.TaskPane.Janus.SelectInTreeRowWithUUID(_session.TaskPane, uuid);
        }
    }
}
