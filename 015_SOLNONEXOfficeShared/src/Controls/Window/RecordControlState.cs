/*
 * Disables controls and remembers, by control name, whether each one was enabled, so that state
 * can be restored later. RecordState and SetRecordedState run directly when called on the UI
 * thread and otherwise marshal through the control's Dispatcher, so worker threads can call them.
 * A control has to be recorded before it can be restored, and ClearRecorder forgets all entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace SOLNONEX.Office.Shared.Controls.Window {
    public class RecordControlState {
        /// <summary>
        /// Keyed by Control.Name, so two controls with the same name, including two unnamed ones,
        /// share a single entry.
        /// </summary>
        Dictionary<String, Boolean> _stateRecorder;
        public RecordControlState(){
            _stateRecorder = new Dictionary<string, bool>();
        }

        /// <summary>
        /// A repeated call for the same name is ignored, so the first recorded state survives and
        /// is not overwritten by the already disabled false.
        /// </summary>
        public void RecordState(Control control){
            if (control.CheckAccess()){
                if (_stateRecorder.ContainsKey(control.Name)){
                    return;
                }
                _stateRecorder.Add(control.Name, control.IsEnabled);
                control.IsEnabled = false;
            } else{
                control.Dispatcher.Invoke(new Action(() => {
                    if (_stateRecorder.ContainsKey(control.Name)) {
                        return;
                    }
                    _stateRecorder.Add(control.Name, control.IsEnabled);
                    control.IsEnabled = false;
                }));
            }
        }

        /// <summary>
        /// Controls that were never recorded are left untouched. The entry is kept after use, so a
        /// second call restores the same value again.
        /// </summary>
        public void SetRecordedState(Control control) {
            if (control.CheckAccess()){
                if (_stateRecorder.ContainsKey(control.Name)) {
                    control.IsEnabled = _stateRecorder[control.Name];
                }
            }
            else {
                control.Dispatcher.Invoke(new Action(() => {
                    if (_stateRecorder.ContainsKey(control.Name)){
                        control.IsEnabled = _stateRecorder[control.Name];
                    }
                }));
            }
        }

        public void ClearRecorder(){
            _stateRecorder = new Dictionary<string, bool>();
        }
    }
}
