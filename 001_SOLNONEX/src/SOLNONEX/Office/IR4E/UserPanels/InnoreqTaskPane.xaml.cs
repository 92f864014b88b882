/*
 * Keeps one JanusPanelControl per Excel worksheet, created on first request and registered in a
 * JanusSheetWatcher, and shows one of them at a time in the building-block tab. It also holds
 * drag-and-drop state: the element being moved and whether the drop is valid. Most of this state
 * is guarded by one static lock.
 */
using System.Windows.Controls;
using SOLNONEX.Office.ApplicationController;
using SOLNONEX.Office.JanusView;
using SOLNONEX.Office.Shared;
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.MouseHelper;
using SOLNONEX.Office.IR4E.Utils;
using SOLNONEX.Office.IR4E.Utils.Helpers;

namespace SOLNONEX.Office.IR4E.UserPanels
{
    public partial class InnoreqTaskPane
    {
        /// <summary>
        /// Static, so every pane instance serializes on this same lock.
        /// </summary>
        private static readonly object LOCK_OBJ = new object();

        private readonly JanusSheetWatcher _janusSheetWatcher = new JanusSheetWatcher();

        private ITableElementNode _elementBeingMoved;
        private bool _mIsDropValid;
        private MouseDragAndDropLocation _mouseDragHook;
        private JanusPanelControl _janus;


        public InnoreqTaskPane()
        {
            lock (LOCK_OBJ)
            {
                InitializeComponent();
            }


            // Hands the generated tab control to the application-wide controller once the XAML is
            // loaded.
            ApplicationController.ApplicationController.Instance.SetTabControl(tabControl);
        }

        public ITableElementNode ElementBeingMoved
        {
            get
            {
                lock (LOCK_OBJ)
                {
                    return _elementBeingMoved;
                }
            }
            set
            {
                lock (LOCK_OBJ)
                {
                    _elementBeingMoved = value;
                }
            }
        }

        public bool IsDropValid
        {
            get
            {
                lock (LOCK_OBJ)
                {
                    return _mIsDropValid;
                }
            }
            set
            {
                lock (LOCK_OBJ)
                {
                    // Only a true value with a moved element that has an Element selects its row;
                    // false just clears the flag. The lookup may create a panel for the selected
                    // sheet, and its nested lock is reentrant on this thread.
                    if (value && _elementBeingMoved != null && _elementBeingMoved.Element != null)
                    {
                        TaskPaneHelper.Instance.TaskPane.GetJanusForSheet(ExcelSelection.Instance.SelectedSheet)
                            .SelectInTreeRowWithUUID(_elementBeingMoved.Element.UUID);
                    }

                    _mIsDropValid = value;
                }
            }
        }

        public MouseDragAndDropLocation MouseDragHook
        {
            // Created on first read and then reused; this getter takes no lock.
            get { return _mouseDragHook ?? (_mouseDragHook = new MouseDragAndDropLocation()); }
        }

        public JanusPanelControl GetJanusForSheet(Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            // A missing panel is created and registered here, so the second lookup returns it.
            if (_janusSheetWatcher.GetBySheet(sheet) == null)
            {
                CreateJanusControl(sheet);
            }
            return _janusSheetWatcher.GetBySheet(sheet);
        }

        public void SetShownJanus(JanusPanelControl control)
        {
            lock (LOCK_OBJ)
            {
                _janus = control;
                // Replaces the tab content, so only the last panel passed is shown.
                tabAddBuildingBlock.Content = _janus;
            }
        }

        public IModel CurrentShownModel
        {
            // SetShownJanus must have run first, or _janus is null here.
            get { return _janus.CurrentModel; }
        }

        public JanusPanelControl CreateJanusControl(Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            lock (LOCK_OBJ)
            {
                var janusPanelControl = new JanusPanelControl(sheet)
                {
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                    VerticalAlignment = System.Windows.VerticalAlignment.Stretch
                };
                // Registers the new panel without showing it; SetShownJanus does that.
                _janusSheetWatcher.Add(sheet, janusPanelControl);

                return janusPanelControl;
            }
        }
    }
}
