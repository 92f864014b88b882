namespace SOLNONEX.Office.IR4E.Utils.Data.Models
{
    using System;
    using System.Windows;
    using System.Windows.Input;

    using Microsoft.Office.Interop.Excel;

    using SOLNONEX.Office.ApplicationController.Classes;
    using SOLNONEX.Office.IR4E.Utils.Helpers;
    using SOLNONEX.Office.IR4E.Windows;
    using SOLNONEX.Office.Shared.ApplicationLog;
    using SOLNONEX.Office.Shared.Classes;
    using SOLNONEX.Office.Shared.Controls.Synchronization;
    using SOLNONEX.Office.Shared.Interfaces;
    using SOLNONEX.Office.Shared.Interfaces.BaseInterfaces;
    using SOLNONEX.Office.Shared.Internationalization;


    /// <summary>
    /// Represents the synchronizing within excel
    /// </summary>
    public class ExcelSynchronizationWindowModel : SynchronizeWindowModel
    {
        private readonly Worksheet _sheet;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelSynchronizationWindowModel"/> class.
        /// </summary>
        /// <param name="roots">The roots which should be displayed in the sync window.</param>
        /// <param name="sheet">The sheet for synching</param>
        public ExcelSynchronizationWindowModel(TableElementNodeList roots, Worksheet sheet) : base(roots)
        {
            this._sheet = sheet;
            // Sync runs on a single thread, since it drives Excel through COM and sets the WPF
            // cursor.
            this.UseMultithreadedSync = false;
        }


        /// <summary>
        /// Processes the synchronization.
        /// </summary>
        protected override void DoWork()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                this.IsSynchronizationProcesssFinished = false;
                // The final true and the sheet restrict synchronization to this window's sheet,
                // using the current cache's model.
                Globals.Ribbons.ExcelRibbon.SynchronizeAll(TaskPaneHelper.Instance.GetCurrentCache.Model, this, this.TableNodeList, true, this._sheet);                
            }
            catch (Exception ex)
            {
                ApplicationLogManager.AddInError_TaskPane("Synchronization - DoWork", ex, false);
                // Falls back to the inner exception's message when the outer message is empty. It
                // assumes an inner exception exists in that case.
                WindowManager.ShowError(string.IsNullOrEmpty(ex.Message) ? ex.InnerException.Message : ex.Message, MessageBoxButton.OK, Resources.MessageTitleSynchronization);
            }
            finally
            {
                // Always reset so the window sees completion even after a failure.
                this.IsSynchronizationProcesssFinished = true;
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Gets a fitting details class.
        /// </summary>
        /// <param name="name">The name to render.</param>
        /// <param name="id">The ID which might be displayed.</param>
        /// <param name="syncMessage">The sync message</param>
        /// <param name="elementMessage">The element message</param>
        /// <param name="uuid">The id</param>
        /// <param name="strDisplayImage">The name of the image to load.</param>
        /// <returns>The synchronization window details class</returns>
        protected override SynchronizationDetailsClass GetDetailsClass(string name, string id, string syncMessage, string elementMessage, string uuid, string strDisplayImage)
        {
            return new ExcelSynchronizationDetailsClass
                       {
                           Name = string.Format("{0}{1}", name, string.IsNullOrEmpty(id) ? string.Empty : " (" + id + ")"),
                           Tooltip = syncMessage,
                           Message = elementMessage,
                           UUID = uuid,
                           ImageName = strDisplayImage
                       };
        }

        public override void SelectInTreeElement(string uuid)
        {
            if (!string.IsNullOrEmpty(uuid))
            {
                // Only UUIDs present in the current cache's roots are selected, which avoids
                // asking the tree for an item it does not hold.
                if (TaskPaneHelper.Instance.GetCurrentCache.Roots.ContainsUUID(uuid))
                {
                   TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(_sheet).SelectInTreeRowWithUUID(uuid);
                }
            }
        }

    }
}
