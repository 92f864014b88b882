/*
 * Declares the delegate types for the events of the tree control and of the grid user control, in
 * two groups. Each returns void and takes the sender plus event data. Plain EventArgs is used for
 * notifications, CancelEventArgs or the grid's ColumnActionCancelEventArgs for the context menu
 * and column visibility, Windows Forms MouseEventArgs for mouse events, and the grid's
 * RowEventArgs for a row double click.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.GridEX;

namespace SOLNONEX.Office.JanusView
{
    // Events of JanusTree.
    public delegate void LoadedHandler(object sender, EventArgs e);
    public delegate void LoadingHandler(object sender, EventArgs e);
    public delegate void ApplyFilterStartedHandler(object sender, EventArgs e);
    public delegate void ApplyFilterFinishedHandler(object sender, EventArgs e);
    public delegate void EditMenuStripClickHandler(object sender, EventArgs e);
    public delegate void ChangesMenuStripClickHandler(object sender, EventArgs e);
    public delegate void CreationMenuStripClickHandler(object sender, EventArgs e);
    /// <summary>
    /// This is the only menu-strip delegate of this group that takes CancelEventArgs, so its
    /// handlers get a Cancel flag they can set.
    /// </summary>
    public delegate void ContextMenuStripClickHandler(object sender, CancelEventArgs e);
    public delegate void ColumnVisibilityChangeEventHandler(object sender, ColumnActionCancelEventArgs e);

    // Events of JanusUC.
    public delegate void JanusSelectedItemChangedHandler(object sender, EventArgs e);
    public delegate void JanusMouseUpHandler(object sender, MouseEventArgs e);
    public delegate void JanusMouseDownHandler(object sender, MouseEventArgs e);
    public delegate void JanusMouseMoveHandler(object sender, MouseEventArgs e);
    public delegate void RowDoubleClickedHandler(object sender, RowEventArgs e);
    public delegate void JanusMouseHoverChangedHandler(object sender, EventArgs e);
    /// <summary>
    /// These four have the same signatures as the menu-strip delegates above but are separate
    /// types, so one method can back both, yet an instance of one can't be stored as the other.
    /// </summary>
    public delegate void EditMenuStripClickedHandler(object sender, EventArgs e);
    public delegate void ChangeMenuStripClickedHandler(object sender, EventArgs e);
    public delegate void CreateMenuStripClickedHandler(object sender, EventArgs e);
    public delegate void ContextMenuStripClickedHandler(object sender, CancelEventArgs e);
    public delegate void JanusColumnVisibilityChangeHandler(object sender, ColumnActionCancelEventArgs e);
}
