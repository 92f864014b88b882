/*
 * Shows the WPF wait cursor while any busy object is registered and removes it when none is left.
 * Timed objects drop out on their own when their DispatcherTimer fires; untimed objects stay until
 * they are unregistered, and RunWithWaitCursor wraps an action in such a registration. Both sets
 * live in static collections guarded by _lockObj, and changes end in RefreshWaitCursor, which
 * decides the cursor under the lock and applies it on the application's dispatcher thread together
 * with the main window's taskbar progress. A cursor lock suppresses the wait cursor regardless of
 * registrations, and SetWaitCursorUntilApplIsIdle freezes the untimed set until the dispatcher
 * reports idle.
 */
using RenmeNia.Core.Logging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Shell;
using System.Windows.Threading;

namespace RenmeNia.Util.Windows
{
    public static class MouseCursor
    {
        /// <summary>
        /// While true, untimed registrations and unregistrations are ignored; only the idle
        /// callback resets it.
        /// </summary>
        public static bool IsSetWaitCursorUntilApplIsIdle { get; private set; } = false;
        public static void SetWaitCursorUntilApplIsIdle()
        {
            // Only the dispatcher thread may start the idle wait; calls from other threads, and
            // calls when no Application exists, are logged and ignored.
            if (Thread.CurrentThread != Application.Current?.Dispatcher.Thread)
            {
                Trace($"SetWaitCursorUntilApplIsIdle - WaitUntilApplIsIdle={IsSetWaitCursorUntilApplIsIdle} - wurde von Thread aufgerufen");
                return;
            }
            //
            Trace($"SetWaitCursorUntilApplIsIdle - WaitUntilApplIsIdle={IsSetWaitCursorUntilApplIsIdle}");
            // A repeated call before idle does nothing, so only one idle callback is pending at a
            // time.
            if (IsSetWaitCursorUntilApplIsIdle) return;
            //
            RegisterUntimedBusyObject(Application.Current);
            // The application is registered just above, before this flag is set, because
            // RegisterUntimedBusyObject returns early while the flag is true.
            IsSetWaitCursorUntilApplIsIdle = true;
            // On idle all timed and untimed objects are cleared and the cursor lock is reset to
            // false, since ClearAllBusyObjects defaults lockCursor to false.
            DispatcherHelper.ApplicationIdle(new CallbackAction(() => {
                Trace("SetWaitCursorUntilApplIsIdle - ApplicationIdle");
                ClearAllBusyObjects();
                IsSetWaitCursorUntilApplIsIdle = false;
            }));
        }

        /// <summary>
        /// removeTimeSpan is in seconds: the default 5 gives a 5000 ms interval. A null object
        /// stands for the application, and nothing happens when there is none.
        /// </summary>
        public static void AddBusyObject(object timedObject, int removeTimeSpan = 5)
        {
            if (timedObject == null) timedObject = Application.Current;
            if (timedObject == null) return;
            //
            lock (_lockObj)
            {
                Trace($"AddBusyObject - Add Timed Object {timedObject.GetType()}");
                // Re-adding an object stops its old timer and starts a fresh one, so the countdown
                // restarts from this call.
                if (_timedObjects.TryGetValue(timedObject, out var timer))
                    timer.Stop();
                //
                timer = new DispatcherTimer(DispatcherPriority.Background, Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher)
                {
                    Interval = TimeSpan.FromMilliseconds(removeTimeSpan * 1000),
                    Tag = timedObject
                };
                // The timer's Tag carries the object, so the tick handler knows what to remove.
                timer.Tick += RemoveBusyObjectsTimerCb;
                timer.Start();
                _timedObjects[timedObject] = timer;
            }
            RefreshWaitCursor();
        }

        /// <summary>
        /// An object that isn't registered is ignored, yet the cursor is still refreshed.
        /// </summary>
        public static void RemoveBusyObject(object timedObject)
        {
            if (timedObject == null) timedObject = Application.Current;
            if (timedObject == null) return;
            //
            lock (_lockObj)
            {
                if (_timedObjects.TryGetValue(timedObject, out var timer))
                {
                    timer.Stop();
                    //
                    Trace($"RemoveBusyObject - Remove Timed Object {timedObject.GetType()}");
                    _timedObjects.Remove(timedObject);
                }
            }
            RefreshWaitCursor();
        }

        /// <summary>
        /// Stops the timer first so each timed object is removed by one tick only, then removes the
        /// object stored in its Tag.
        /// </summary>
        private static void RemoveBusyObjectsTimerCb(object sender, EventArgs e)
        {
            if (sender is DispatcherTimer timer)
            {
                timer.Stop();
                RemoveBusyObject(timer.Tag);
            }
        }

        /// <summary>
        /// Returns the object actually registered, which is the application when null is passed, so
        /// the caller can hand the same value to UnregisterUntimedBusyObject.
        /// </summary>
        public static object RegisterUntimedBusyObject(object untimedObject)
        {
            if (untimedObject == null) untimedObject = Application.Current;
            if (untimedObject == null) return untimedObject;
            //
            if (IsSetWaitCursorUntilApplIsIdle)
            {
                Trace("RegisterUntimedBusyObject - WaitUntilApplIsIdle=true");
                return untimedObject;
            }

            var refreshWaitCursor = false;
            //
            lock (_lockObj)
            {
                if (!_untimedObjects.Contains(untimedObject))
                {
                    // The cursor needs refreshing only when the first untimed object arrives;
                    // duplicates are ignored.
                    refreshWaitCursor = _untimedObjects.Count == 0;
                    Trace($"RegisterUntimedBusyObject - Add Untimed Object {untimedObject.GetType()}");
                    _untimedObjects.Add(untimedObject);
                }
            }

            if (refreshWaitCursor)
                RefreshWaitCursor();
            //
            return untimedObject;
        }

        /// <summary>
        /// Null clears all untimed objects and always refreshes; otherwise only the given object is
        /// removed and the cursor is refreshed once none is left. Timed objects are untouched.
        /// </summary>
        public static void UnregisterUntimedBusyObject(object untimedObject = null)
        {
            // Don't clear Mousecursor Untimed Objects
            if (IsSetWaitCursorUntilApplIsIdle)
            {
                Trace("UnregisterUntimedBusyObject - WaitUntilApplIsIdle=true");
                return;
            }
            //
            var refreshWaitCursor = false;
            //
            lock (_lockObj)
            {
                if (untimedObject == null)
                {
                    Trace("UnregisterUntimedBusyObject - Clear Untimed Objects");
                    _untimedObjects.Clear();
                    refreshWaitCursor = true;
                }
                else if (_untimedObjects.Contains(untimedObject))
                {
                    Trace($"UnregisterUntimedBusyObject - Clear Untimed Object {untimedObject.GetType()}");
                    _untimedObjects.Remove(untimedObject);
                    refreshWaitCursor = _untimedObjects.Count == 0;
                }
            }
            //
            if (refreshWaitCursor)
                RefreshWaitCursor();
            else Trace($"UnregisterUntimedBusyObject : WaitUntilApplIsIdle={IsSetWaitCursorUntilApplIsIdle}, RefreshWaitCursor=false");
        }

        /// <summary>
        /// Timers dropped here are not stopped, so a later tick finds no entry in RemoveBusyObject
        /// and only refreshes the cursor. Setting the lock at the end refreshes the cursor as well.
        /// </summary>
        public static void ClearAllBusyObjects(bool lockCursor = false)
        {
            Trace($"ClearAllBusyObjects - LockCursor={lockCursor}");
            lock (_lockObj)
            {
                _timedObjects.Clear();
                _untimedObjects.Clear();
            }
            SetCursorLock(lockCursor);
        }

        /// <summary>
        /// While locked, RefreshWaitCursor sets no wait cursor even with busy objects registered.
        /// </summary>
        public static void SetCursorLock(bool lockCursor)
        {
            _isCursorLocked = lockCursor;
            Trace($"CursorLock = {lockCursor}");
            RefreshWaitCursor();
        }

        public static bool IsCursorLock()
        {
            return _isCursorLocked;
        }

        /// <summary>
        /// The delegate itself is the busy key. The action is queued on the calling thread's
        /// dispatcher at the given priority, so it runs later, not inside this call.
        /// </summary>
        public static void RunWithWaitCursor(Action func, DispatcherPriority priority = DispatcherPriority.Normal, Action afterFunc = null)
        {
            Trace($"RunWithWaitCursor - DispatcherPriority={priority}");
            var res = RegisterUntimedBusyObject(func);
            Dispatcher.CurrentDispatcher.BeginInvoke(priority, (Action)(() => {
                try
                {
                    //
                    func();
                }
                finally
                {
                    // Unregistering in finally clears the busy entry even if the action throws;
                    // afterFunc runs only when the action returned normally.
                    UnregisterUntimedBusyObject(res);
                }

                afterFunc?.Invoke();
            }));
        }

        private static readonly List<object> _untimedObjects = new List<object>();
        private static readonly Dictionary<object, DispatcherTimer> _timedObjects = new Dictionary<object, DispatcherTimer>();
        private static readonly object _lockObj = new object();
        private static bool _isCursorLocked = false;

        /// <summary>
        /// Example: unlocked with one untimed and zero timed objects gives Cursors.Wait; locked, or
        /// with both sets empty, gives null.
        /// </summary>
        private static void RefreshWaitCursor()
        {
            if (Application.Current == null) return;
            //
            Trace($"RefreshWaitCursor");
            Cursor waitCursor;
            lock (_lockObj)
            {
                waitCursor = !_isCursorLocked && _untimedObjects.Count + _timedObjects.Count > 0 ? Cursors.Wait : null;
            }
            // WPF input state is changed on the dispatcher thread, so calls from other threads are
            // passed there through DispatcherHelper.Send.
            if (Thread.CurrentThread == Application.Current.Dispatcher.Thread)
                SetWaitCursor(waitCursor);
            else DispatcherHelper.Send(new CallbackAction(() => { SetWaitCursor(waitCursor); }));
        }

        /// <summary>
        /// A null cursor removes the override and restores the normal cursor; the taskbar shows
        /// indeterminate progress while waiting and none otherwise.
        /// </summary>
        private static void SetWaitCursor(Cursor waitCursor)
        {
            Mouse.OverrideCursor = waitCursor;
            Trace($"SetWaitCursor ({waitCursor})");

            // set or clear wait progress of taskbar item
            var window = Application.Current?.MainWindow;
            if (window?.TaskbarItemInfo != null)
            {
                window.TaskbarItemInfo.ProgressState = waitCursor == null
                    ? TaskbarItemProgressState.None
                    : TaskbarItemProgressState.Indeterminate;
            }
        }

        private static Tracer _tracer;

        private static Tracer Tracer => _tracer ?? (_tracer = Tracer.Get("WaitCursor"));

        /// <summary>
        /// Messages include a stack trace unless withStack is false.
        /// </summary>
        private static void Trace(string msg, bool withStack = true)
        {
            Tracer.Print(msg, withStack);
        }
    }
}
