/*
 * Records which rows of a Janus GridEX are expanded and selected, keyed by the UUID of each row's
 * table element, so that the layout can be put back after the grid's rows are rebuilt. The
 * snapshot is taken once, in the constructor, into two UUID lists that are never cleared.
 * RestoreState later walks the current rows, expands the recorded ones, collapses all others and
 * reselects the recorded ones. Both steps run on the control's thread via Invoke when needed, and
 * exceptions are logged rather than thrown.
 */
using SOLNONEX.Office.Shared;
using SOLNONEX.Office.Shared.ApplicationLog;
using SOLNONEX.Office.Shared.Interfaces;
using System;
using System.Collections.Generic;

namespace SOLNONEX.Office.JanusView.Controls
{
    /// <summary>
    /// StateRecorder for the expanded and selected rows of the Janus grid
    /// </summary>
    public class StateRecorder
    {
        //für expanded nodes
        private readonly List<string> _expandedNodes;
        //für selected nodes
        private readonly List<string> _selectedNodes;
        //Referenz auf das GridUserControl
        private readonly JanusTree _janusUc = null;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public StateRecorder(JanusUC janus)
        {
            _selectedNodes = new List<string>();
            _expandedNodes = new List<string>();
            _janusUc = janus.janusUC;

            // The snapshot is taken here, so an instance must be created before the grid is
            // reloaded; the bool result is discarded, and if recording fails the lists stay empty
            // or partial.
            RecordState();
        }

        //merkt sich welche Nodes expanded oder selected sind
        /// <summary>
        /// Record State
        /// </summary>
        /// <returns></returns>
        private bool RecordState()
        {
            try
            {
                if (_janusUc == null)
                    return false;

                // GridEX must be read on its owning thread; Invoke runs the same loop there
                // synchronously, so the lists are filled before RecordState returns.
                if (_janusUc.GridEX.InvokeRequired)
                {
                    _janusUc.GridEX.Invoke(new Action(() =>
                    {
                        foreach (var row in _janusUc.GridEX.GetDataRows())
                        {
                            if (row == null)
                                continue;

                            // Rows whose data is not an ITableElementNode with an Element have no
                            // UUID, so they are neither recorded nor restorable.
                            var node = row.DataRow as ITableElementNode;
                            if (node == null || node.Element == null)
                                continue;

                            // The Contains check keeps each UUID once, even if several rows share
                            // one element.
                            if (row.Expanded && !_expandedNodes.Contains(node.Element.UUID))
                                _expandedNodes.Add(node.Element.UUID);

                            if (row.Selected && !_selectedNodes.Contains(node.Element.UUID))
                                _selectedNodes.Add(node.Element.UUID);
                        }
                    }));
                }
                else
                {
                    foreach (var row in _janusUc.GridEX.GetDataRows())
                    {
                        if (row == null)
                            continue;

                        var node = row.DataRow as ITableElementNode;
                        if (node == null || node.Element == null)
                            continue;

                        if (row.Expanded && !_expandedNodes.Contains(node.Element.UUID))
                            _expandedNodes.Add(node.Element.UUID);

                        if (row.Selected && !_selectedNodes.Contains(node.Element.UUID))
                            _selectedNodes.Add(node.Element.UUID);
                    }
                }

                return true;
            }
            catch(Exception excp)
            {
                ApplicationLogManager.AddInError_TaskPane("Janus - Record state", excp, false);
            }

            return false;
        }

        //des recordte schreibt wieder
        private bool RedoState()
        {
            // Expansion is applied to every row first: a row is collapsed unless its UUID was
            // recorded, including rows without an element.
            foreach (var row in _janusUc.GridEX.GetDataRows())
            {
                var node = row.DataRow as ITableElementNode;
                if (node != null && node.Element != null && _expandedNodes.Contains(node.Element.UUID))
                {
                    row.Expanded = true;
                }
                else
                {
                    row.Expanded = false;
                }
            }

            // Selection is rebuilt after expansion so that row positions match the expanded
            // layout; rows with Position -1 cannot be selected by index and are skipped.
            _janusUc.GridEX.SelectedItems.Clear();
            foreach (var row in _janusUc.GridEX.GetDataRows())
            {
                var node = row.DataRow as ITableElementNode;
                if (node != null && node.Element != null && _selectedNodes.Contains(node.Element.UUID) && row.Position > -1)
                {
                    _janusUc.GridEX.SelectedItems.Add(row.Position);
                }
            }

            return true;
        }

        /// <summary>
        /// Restore State
        /// </summary>
        /// <returns></returns>
        public bool RestoreState()
        {
            try
            {
                var returnValue = false;
                // With nothing recorded, the grid is left untouched instead of having every row
                // collapsed.
                if (_janusUc == null || (_expandedNodes.Count == 0 && _selectedNodes.Count == 0))
                    return false;

                if (_janusUc.InvokeRequired)
                {
                    // Invoke is synchronous, so returnValue is set before it is returned;
                    // exceptions thrown by RedoState surface here and are logged.
                    _janusUc.Invoke(new Action(() =>
                    {
                        returnValue = RedoState();
                    }));
                }
                else
                {
                    returnValue =RedoState();
                }

                return returnValue;
            }
            catch(Exception excp)
            {
                ApplicationLogManager.AddInError_TaskPane("Janus - RestoreState", excp, false);
            }

            return false;
        }
    }
}
