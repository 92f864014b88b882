/*
 * Wraps a queue in a private lock object. Enqueue and Clear take the lock only for their own call,
 * while Lock returns a LockedQueue that holds the same lock from its constructor until Dispose, so
 * Count, Contains and Dequeue run as one unit with no writers in between. The holder must dispose
 * it on the thread that called Lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace SOLNONEX.Office.IR4W.Utils
{
    public sealed class ThreadSafeQueue<T>
    {
        #region private fields

        readonly Queue<T> _mQueue = new Queue<T>();
        readonly Object _mLock = new Object();

        #endregion private fields

        #region public methods

        public void Enqueue(T value)
        {
            lock (_mLock)
                _mQueue.Enqueue(value);
        }

        public void Clear()
        {
            lock (_mLock)
                _mQueue.Clear();
        }

        public ILockedQueue<T> Lock()
        {
            return new LockedQueue(this);
        }

        #endregion public methods

        sealed class LockedQueue : ILockedQueue<T>
        {
            readonly ThreadSafeQueue<T> _mOuter;

            internal LockedQueue(ThreadSafeQueue<T> outer)
            {
                _mOuter = outer;
                // Monitor is reentrant, so the holder's own thread may still call Enqueue or
                // Clear.
                global::System.Threading.Monitor.Enter(_mOuter._mLock);
            }

            #region public methods and properties

            public int Count
            {
                get { return _mOuter._mQueue.Count; }
            }

            public bool Contains(T value)
            {
                return _mOuter._mQueue.Contains(value);
            }

            /// <summary>
            /// An empty queue throws InvalidOperationException here; check Count first.
            /// </summary>
            public T Dequeue()
            {
                return _mOuter._mQueue.Dequeue();
            }

            #endregion public methods and properties

            #region IDisposable members

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (disposing)
                {
                    global::System.Threading.Monitor.Exit(_mOuter._mLock);
                }
            }

            /// <summary>
            /// Passes false because the finalizer thread never owns the monitor, so Exit would
            /// throw.
            /// </summary>
            ~LockedQueue()
            {
                Dispose(false);
            }

            #endregion IDisposable members
        }
    }
}
