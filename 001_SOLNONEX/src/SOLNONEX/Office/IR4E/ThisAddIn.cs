using System;
using System.Windows.Threading;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using SOLNONEX.Office.IR4E.Utils.Data;
using SOLNONEX.Office.IR4E.Utils.Helpers;
using SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers;
using SOLNONEX.Office.IR4E.Utils.Helpers.SheetWatcher;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.IR4E
{
    /// <summary>
    /// The add-in as Excel loads it: joins the application's events to the add-in's handlers.
    /// They act once the user has first connected from the ribbon (InitializeAddIn, then the task
    /// pane, which joins the application controller's handlers).
    /// </summary>
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObject(0)]
    public sealed class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        private bool _initialized;

        /// <summary>
        /// Called by the host when it loads the add-in into the given Excel.
        /// </summary>
        public ThisAddIn(Microsoft.Office.Tools.Excel.ApplicationFactory factory, Application application) : base(factory)
        {
            Globals.Factory = factory;
            Globals.ThisAddIn = this;
            Application = application;
            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
        }

        public Application Application { get; }

        /// <summary>
        /// The dispatcher of the thread Excel started the add-in on.
        /// </summary>
        public Dispatcher Dispatcher { get; private set; }

        /// <summary>
        /// Set while a template is edited or changed; removed cells are then not taken for removed elements.
        /// </summary>
        public bool IsDeleteTemplateInProgress { get; set; }

        /// <summary>
        /// Set while the add-in itself writes element values into the sheet.
        /// </summary>
        public bool IsUpdatingValueInDocument { get; set; }

        /// <summary>
        /// The ribbons the host shows; it raises their Load once they are shown.
        /// </summary>
        public Microsoft.Office.Tools.Ribbon.IRibbonExtension[] CreateRibbonObjects()
        {
            return new Microsoft.Office.Tools.Ribbon.IRibbonExtension[] { new ExcelInnovatorRibbon() };
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            Dispatcher = Dispatcher.CurrentDispatcher;
            Application.SheetActivate += Application_SheetActivate;
            Application.SheetDeactivate += Application_SheetDeactivate;
            Application.SheetChange += Application_SheetChange;
            Application.SheetSelectionChange += Application_SheetSelectionChange;
            Application.WorkbookOpen += Application_WorkbookOpen;
            Application.WorkbookActivate += Application_WorkbookActivate;
            Application.WorkbookBeforeClose += Application_WorkbookBeforeClose;
            Application.WorkbookBeforeSave += Application_WorkbookBeforeSave;
            Application.WorkbookNewSheet += Application_WorkbookNewSheet;
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            Application.SheetActivate -= Application_SheetActivate;
            Application.SheetDeactivate -= Application_SheetDeactivate;
            Application.SheetChange -= Application_SheetChange;
            Application.SheetSelectionChange -= Application_SheetSelectionChange;
            Application.WorkbookOpen -= Application_WorkbookOpen;
            Application.WorkbookActivate -= Application_WorkbookActivate;
            Application.WorkbookBeforeClose -= Application_WorkbookBeforeClose;
            Application.WorkbookBeforeSave -= Application_WorkbookBeforeSave;
            Application.WorkbookNewSheet -= Application_WorkbookNewSheet;
        }

        /// <summary>
        /// Starts watching the sheets of the open workbooks; the task pane, set up next by the ribbon, joins
        /// the application controller's handlers.
        /// </summary>
        public void InitializeAddIn()
        {
            if (_initialized)
            {
                return;
            }

            ExcelSheetNameWatcher.Instance.ExcelApplication = Application;
            foreach (Workbook workbook in Application.Workbooks)
            {
                if (workbook != Application.ActiveWorkbook)
                {
                    ExcelSheetNameWatcher.Instance.SetupWorksheets(workbook);
                }
            }
            _initialized = true;
        }

        /// <summary>
        /// Fills the ribbon's template list with the model's building block templates.
        /// </summary>
        public void UpdateTemplates(IModel model)
        {
            TaskPaneHelper.Instance.TaskPane.CreateBuildingBlock.PopulateBBTsCombo(model);
        }

        private void Application_SheetActivate(object sh)
        {
            if (!_initialized || !(sh is Worksheet sheet)) return;
            try
            {
                ShowTaskPane(sheet, true);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        private void Application_SheetDeactivate(object sh)
        {
            if (!_initialized || !(sh is Worksheet sheet)) return;
            try
            {
                SaveSheetState(sheet);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        private void Application_SheetChange(object sh, Range target)
        {
            if (!_initialized || IsUpdatingValueInDocument || !(sh is Worksheet sheet)) return;
            try
            {
                ExcellCellsRemovedNotifier.Instance.CheckForCellsRemoved(sheet);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        private void Application_SheetSelectionChange(object sh, Range target)
        {
            if (!_initialized) return;
            try
            {
                ExcelSelection.Instance.ChangeSelection(target);
                Globals.Ribbons.ExcelRibbon.PopulateTemplatesForChange();
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        private void Application_WorkbookOpen(Workbook wb)
        {
            if (!_initialized) return;
            ExcelSheetNameWatcher.Instance.SetupWorksheets(wb);
        }

        private void Application_WorkbookActivate(Workbook wb)
        {
            if (!_initialized) return;
            try
            {
                ShowTaskPane(wb.ActiveSheet, true);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        private void Application_WorkbookBeforeClose(Workbook wb, ref bool cancel)
        {
            if (!_initialized) return;
            ExcelSheetNameWatcher.Instance.CloseWorksheet(wb);
        }

        private void Application_WorkbookBeforeSave(Workbook wb, bool saveAsUI, ref bool cancel)
        {
            WorkbookSaveHandler.Enqueue(wb);
        }

        private void Application_WorkbookNewSheet(Workbook wb, object sh)
        {
            if (!_initialized || !(sh is Worksheet sheet)) return;
            try
            {
                ShowTaskPane(sheet, false);
            }
            catch (Exception ex)
            {
                ApplicationLogManager.ProcessError(ex, null, false);
            }
        }

        /// <summary>
        /// Shows the sheet's panel in the task pane and, if asked, the templates of the anchor at the selection.
        /// </summary>
        private static void ShowTaskPane(Worksheet sheet, bool populateTemplates)
        {
            TaskPaneHelper.Instance.ShowTaskPane(sheet);
            if (populateTemplates)
            {
                Globals.Ribbons.ExcelRibbon.PopulateTemplatesForChange();
            }
        }

        /// <summary>
        /// Stores the links of the sheet's elements for the model shown in the task pane.
        /// </summary>
        private static void SaveSheetState(Worksheet sheet)
        {
            if (TaskPaneHelper.Instance.TaskPane != null)
            {
                StateManager.Save(sheet.Parent as Workbook, TaskPaneHelper.Instance.TaskPane.CurrentShownModel, sheet.Name);
            }
        }
    }
}
