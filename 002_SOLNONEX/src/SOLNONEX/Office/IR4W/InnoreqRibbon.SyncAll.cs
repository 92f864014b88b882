/*
 * Handles the ribbon's sync-all button by installing a conflict handler on the logged-in cached
 * model and then asking the add-in controller to synchronize that model. When called for a
 * requirement, the handler copies its incoming property values onto the original local version,
 * finds the matching root node, marks it for update, validates and synchronizes it, and marks it
 * in sync. Failures inside the handler are kept in captured locals and reported in a single
 * message box once synchronization returns.
 */
namespace SOLNONEX.Office.IR4W
{
    using System;
    using System.Windows;
    using System.Linq;
    using System.Resources;
    using System.Windows.Input;
    using RenmeNia.Util;
    using SOLNONEX.Office.ApplicationController.AFItems;
    using SOLNONEX.Office.Shared.ApplicationLog;
    using SOLNONEX.Office.Shared.Editor;
    using SOLNONEX.Office.Shared.Forms;
    using SOLNONEX.Office.Shared.Properties;
    using SOLNONEX.Office.Shared.UserControls;
    using System.Windows.Forms;
    using System.Xaml;
    using RenmeNia.IconLibrary;
    using SOLNONEX.Office.Shared.Enums;
    using SOLNONEX.Office.Shared.Utils;
    using SOLNONEX.Office.Shared;
    using SOLNONEX.Office.Shared.Interfaces;
    using SOLNONEX.Office.Shared.Controls.Synchronization;
    using SOLNONEX.Office.Editor;
    using SOLNONEX.Office.Shared.Ribbon;
    using RenmeNia.Windows;
    using SOLNONEX.Office.IR4W.Utils;
    using SOLNONEX.Office.IR4W.UserControls.Settings;
    using Microsoft.Office.Tools.Ribbon;

    public partial class InnoreqRibbon : RibbonBase
    {
        private void syncAllRequirements_Click(object sender, RibbonControlEventArgs e)
        {
            var localModel = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel];
            // Emptied before syncing so the list holds nothing from an earlier run.
            localModel.OutOfDateRequirements.Clear();
            var dialogResult = MessageBoxResult.None;
            var outMessage = string.Empty;
            var errorWhileSync = false;
            // The handler writes to outMessage, dialogResult and errorWhileSync, which the code
            // after SynchronizeModel reads; errors raised after that check are not shown.
            ConflictEventHandler newMessageWindow = (conflictSender, reqElement) =>
            {
                try
                {
                    // The flag stays true while the handler runs, and the finally block resets it
                    // whether or not synchronization throws.
                    session.TaskPane.IsInsertingRequirement = true;
                    if (reqElement.Properties != null)
                        foreach (var property in reqElement.Properties)
                            reqElement.originalLocalVersion[property.Key].Value = property.Value;
                    ITableElementNode localNode = session.TaskPane.Settings.CachedModels[session.TaskPane.Janus.LoggedInModel].Roots
                        .FirstOrDefault(p => p.Element.Equals(reqElement.originalLocalVersion));
                    localNode.SyncrAction = SyncronizationAction.Update;
                    SynchronizationManager.ValidateTableElementNodeAndSynchronize(session.ApplicationController, localNode);
                    // Reached only when validation and synchronization finish without throwing.
                    localNode.LastRepositoryStatus = SyncronizationStatus.InSync;
                }
                catch (Exception ex)
                {
                    // With several failing requirements, only the last message is kept.
                    outMessage = ex.Message;
                    dialogResult = MessageBoxResult.None;
                    errorWhileSync = true;
                    ApplicationLogManager.AddInError_TaskPane("Edit conflict", ex, false);
                }
                finally
                {
                    if (session != null && session.TaskPane != null)
                    {
                        session.TaskPane.IsInsertingRequirement = false;
                    }
                }
            };

            outOfDateGroup.Items.Clear();
            outOfDateGroup.Visible = false;
            // Assigned before SynchronizeModel so every conflict raised during it reaches this
            // handler.
            localModel.ReferencedRequirementHandler = newMessageWindow;
            Globals.ThisAddIn.Controller.SynchronizeModel(localModel);

            if (errorWhileSync)
            {
                _ = System.Windows.MessageBox.Show(session.TaskPane, outMessage, Resources.str_ItemSyncError, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
    }
}
