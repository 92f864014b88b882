namespace SOLNONEX.Office.IR4E.Utils.ComHelper
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Office.Interop.Excel;
    using Range = Microsoft.Office.Interop.Excel.Range;

    /// <summary>
    /// Class handles releasing of a large number of objects in a single instruction.
    /// </summary>
    public class COMObjectReleaser
    {
        #region Data Members
        /// <summary>
        /// Guards both the lazy creation of the single instance and the shared add counter, so
        /// instance creation and counter updates never run at the same time on two threads.
        /// </summary>
        private static readonly object LOCK_OBJECT = new object();

        /// <summary>
        /// List of objects kept for release.
        /// </summary>
        private readonly BigList _objToReleaseRange = new BigList();

        /// <summary>
        /// List of objects kept for release.
        /// </summary>
        private readonly BigList _objToReleaseWorkbook = new BigList();

        /// <summary>
        /// List of objects kept for release.
        /// </summary>
        private readonly BigList _objToReleaseWorkbooks = new BigList();

        /// <summary>
        /// List of objects kept for release.
        /// </summary>
        private readonly BigList _objToReleaseWorksheet = new BigList();

        /// <summary>
        /// List of objects kept for release.
        /// </summary>
        private readonly BigList _objToReleaseNames = new BigList();

        /// <summary>
        /// List of objects kept for release.
        /// </summary>
        private readonly BigList _objToReleaseApplication = new BigList();

        /// <summary>
        /// List of objects kept for release.
        /// </summary>
        private readonly BigList _objToReleaseSheets = new BigList();

        /// <summary>
        /// List of objects kept for release.
        /// </summary>
        private readonly BigList _objToReleaseOutline = new BigList();

        /// <summary>
        /// Counts registrations since the last pruning pass; compared against 10000 in
        /// AddingNewItem.
        /// </summary>
        private int _itemsAddedCount;

        private static COMObjectReleaser _instance;
        #endregion


        /// <summary>
        /// Created on first access under the lock, so every caller shares one set of lists for the
        /// life of the process.
        /// </summary>
        public static COMObjectReleaser Instance
        {
            get
            {
                lock (LOCK_OBJECT)
                {
                    if (null == _instance)
                    {
                        _instance = new COMObjectReleaser();
                    }

                    return _instance;
                }
            }
        }

        /// <summary>
        /// Prunes null entries from every list, which keeps the lists from growing without bound
        /// when many spreadsheet objects are registered and later collected.
        /// </summary>
        private void ClearDeleted()
        {
            _objToReleaseRange.ClearNullValues();
            _objToReleaseWorkbook.ClearNullValues();
            _objToReleaseWorkbooks.ClearNullValues();
            _objToReleaseWorksheet.ClearNullValues();
            _objToReleaseNames.ClearNullValues();
            _objToReleaseApplication.ClearNullValues();
            _objToReleaseSheets.ClearNullValues();
            _objToReleaseOutline.ClearNullValues();
        }

        private void AddingNewItem()
        {
            lock (LOCK_OBJECT)
            {
                // Pruning runs only once the counter passes 10000, so the cost of walking all
                // eight lists is paid rarely rather than on each add.
                if (_itemsAddedCount > 10000)
                {
                    ClearDeleted();
                    _itemsAddedCount = 0;
                    // The add that triggers pruning resets the counter to zero without counting
                    // itself, so the next pass starts after roughly another 10001 adds.
                    return;
                }

                _itemsAddedCount++;
            }
        }

        /// <summary>
        /// Add an object into the list of object to delete.
        /// </summary>
        /// <param name="o"></param>
        public void KeepForRelease(Worksheet o)
        {
            if (o != null)
            {
                // Only a weak reference is stored, so registering an object never keeps it alive;
                // entries whose target has been collected are what the pruning pass removes.
                var w = new WeakReference(o);
                // Counting and possible pruning happen before the add, so a pruning pass never
                // sees the entry being added by this call.
                AddingNewItem();
                _objToReleaseWorksheet.Add(w);
            }
        }

        /// <summary>
        /// Add an object into the list of object to delete.
        /// </summary>
        /// <param name="o"></param>
        public void KeepForRelease(Names o)
        {
            if (o != null)
            {
                var w = new WeakReference(o);
                AddingNewItem();
                _objToReleaseNames.Add(w);
            }
        }

        /// <summary>
        /// Add an object into the list of object to delete.
        /// </summary>
        /// <param name="o"></param>
        public void KeepForRelease(Range o)
        {
            if (o != null)
            {
                var w = new WeakReference(o);
                AddingNewItem();
                _objToReleaseRange.Add(w);
            }
        }

        /// <summary>
        /// Add an object into the list of object to delete.
        /// </summary>
        /// <param name="o"></param>
        public void KeepForRelease(Workbook o)
        {
            if (o != null)
            {
                var w = new WeakReference(o);
                AddingNewItem();
                _objToReleaseWorkbook.Add(w);
            }
        }

        /// <summary>
        /// Add an object into the list of object to delete.
        /// </summary>
        /// <param name="o"></param>
        public void KeepForRelease(Sheets o)
        {
            if (o != null)
            {
                var w = new WeakReference(o);
                AddingNewItem();
                _objToReleaseSheets.Add(w);
            }
        }

        /// <summary>
        /// Add an object into the list of object to delete.
        /// </summary>
        /// <param name="o"></param>
        public void KeepForRelease(Application o)
        {
            if (o != null)
            {
                var w = new WeakReference(o);
                AddingNewItem();
                _objToReleaseApplication.Add(w);
            }
        }

        /// <summary>
        /// Add an object into the list of object to delete.
        /// </summary>
        /// <param name="o"></param>
        public void KeepForRelease(Workbooks o)
        {
            if (o != null)
            {
                var w = new WeakReference(o);
                AddingNewItem();
                _objToReleaseWorkbooks.Add(w);
            }
        }

        /// <summary>
        /// Add an object into the list of object to delete.
        /// </summary>
        /// <param name="o"></param>
        public void KeepForRelease(Outline o)
        {
            if (o != null)
            {
                var w = new WeakReference(o);
                AddingNewItem();
                _objToReleaseOutline.Add(w);
            }
        }

        /// <summary>
        /// The order runs from the most dependent objects to the application, so a caller releasing
        /// in list order releases names, outlines and ranges before their worksheets, workbooks and
        /// the application.
        /// </summary>
        public List<System.Collections.IEnumerable> GetEnumerables()
        {
            return new List<System.Collections.IEnumerable>
            {
                _objToReleaseNames,
                _objToReleaseOutline,
                _objToReleaseRange,
                _objToReleaseWorksheet,
                _objToReleaseSheets,
                _objToReleaseWorkbook,
                _objToReleaseWorkbooks,
                _objToReleaseApplication
            };
        }
    }
}
