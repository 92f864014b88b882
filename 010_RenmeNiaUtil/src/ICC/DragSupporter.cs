/*
 * Turns a left-button press on a control into a drag of elements. On mouse down it records the
 * start point and the elements offered by the clicked item's IDragAbleDataContext. Once the
 * pointer has moved far enough, a mouse move starts DoDragDrop with those elements. Releasing the
 * button, disabling the supporter or starting the drag clears the pending elements. While a drag
 * is pending or running, mouse moves are marked handled so the control itself does not react to
 * them.
 */
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using RenmeNia.Util.FrameworkWrapper;
using RenmeNia.Util.Public;
using RenmeNia.Util.Server;

namespace RenmeNia.Util.ICC {
    public class DragSupporter {
        
        private bool _IsEnabled;
        
        public DragSupporter(FrameworkElement baseControl) {
            this.IsEnabled = true;
            this.BaseControl = baseControl;

            baseControl.PreviewMouseLeftButtonDown += BaseControl_MouseLeftButtonDown;
            baseControl.PreviewMouseLeftButtonUp += BaseControl_MouseLeftButtonUp;
            baseControl.MouseLeave += BaseControl_MouseLeave;
            baseControl.PreviewMouseMove += BaseControl_MouseMove;
        }

        private bool getIsEnabled() { return this._IsEnabled; }
        /// <summary>
        /// Disabling also drops any pending elements, so a press made before disabling cannot turn
        /// into a drag afterwards.
        /// </summary>
        private void setIsEnabled(bool value) { 
            this._IsEnabled = value;
            if (!value) DragElements = null;
        }

        private FrameworkElement BaseControl;
        private Point DragStartPoint;
        private ElementSet DragElements;

        private void BaseControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // The lookup is queued on the dispatcher, so it runs after the current mouse-down
            // handling; only items that offer at least one element arm a drag.
            BaseControl.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (SendOrPostCallback)(a => {
                if (this.IsEnabled) {
                    var src = e.OriginalSource as FrameworkElement;
                    if (src != null) {
                        var dc = src.DataContext as IDragAbleDataContext;
                        if (dc != null) {
                            ElementSet elems = dc.Elements;
                            if (elems != null && elems.Count > 0) {
                                DragStartPoint = e.GetPosition(BaseControl);
                                this.DragElements = elems;
                            }
                        }
                    }
                }
            }), null);
        }
        
        /// <summary>
        /// While a drag is pending, MouseLeave is marked handled.
        /// </summary>
        private void BaseControl_MouseLeave(object sender, MouseEventArgs e) {
            if (DragElements != null) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// DoDragDrop blocks until the drop completes, and this flag makes mouse moves arriving in
        /// that time be swallowed instead of starting a second drag.
        /// </summary>
        bool DragRunning = false;
        private void StartDragDrop() {
            try {
                DragRunning = true;
                var elems = ListUtil.Filter<object>(DragElements);
                var dataObj = DragDropUtils.GetElementDragDataObject(FrameworkAccess.GetWorkArea(BaseControl), elems);
                // Pending elements are cleared before the drag and again in finally, so the state
                // is reset even when building the data or the drag itself throws.
                DragElements = null;
                System.Windows.DragDrop.DoDragDrop(BaseControl, dataObj, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
            } finally {
                DragRunning = false;
                DragElements = null;
            }
        }
        
        public virtual bool IsEnabled {
            get { return getIsEnabled(); }
            set { setIsEnabled(value);  }
        }

        private void BaseControl_MouseMove(object sender, MouseEventArgs e) {
            if (DragRunning) {
                e.Handled = true; return;
            }
            if (this.DragElements != null) {
                var curPos = e.GetPosition(BaseControl);
                var diff = new Vector(curPos.X - DragStartPoint.X, curPos.Y - DragStartPoint.Y);
            	
				// The horizontal system minimum is applied to movement in any direction, and
				// reaching it exactly is enough: a start of (10,10) and a current point of (13,14)
				// give a length of 5.
				if (diff.Length >= SystemParameters.MinimumHorizontalDragDistance) {
                    StartDragDrop();
                }
                e.Handled = true;
            }
        }

        private void BaseControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            this.DragElements = null;
        }
    }
}
