using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace SOLNONEX.Office.IR4E.Utils.Helpers.SheetWatcher
{
    /// <summary>
    /// Keeps one T per sheet, keyed "workbookFullName?sheetName", and re-keys the entry when a
    /// watched sheet is renamed so callers can still find it under the new name.
    /// </summary>
    public abstract class SheetWatcherBase<T> where T : class
    {
        /// <summary>
        /// Static in a generic class, so each closed T has its own lock and dictionary, shared by
        /// every instance of that T.
        /// </summary>
        protected static object LockObject = new object();
        protected static Dictionary<string, T> Instances = new Dictionary<string, T>();

        /// <summary>
        /// Initializes a new instance of <see cref="SheetWatcherBase{T}"/>
        /// </summary>
        public SheetWatcherBase()
        {
            // Each constructed instance adds another handler; the ContainsKey check on the old
            // name makes repeated handlers harmless, since only the first one still finds the old
            // key.
            ExcelSheetNameWatcher.Instance.WatchedSheetChanged += (s, e) =>
            {
                lock (LockObject)
                {
                    // Only renames are handled here; added or removed sheets leave the dictionary
                    // unchanged.
                    if (e.RenamedSheet != null && Instances.ContainsKey(e.RenamedSheetOldName))
                    {
                        // The entry is stored under the new name before the old key is removed; an
                        // entry already under the new name is replaced.
                        Instances[e.RenamedSheetNewName] = Instances[e.RenamedSheetOldName];
                        Instances.Remove(e.RenamedSheetOldName);
                    }
                }
            };
        }

        /// <summary>
        /// Gets the <see cref="T"/> object corresponding the given sheet.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="workbookName"></param>
        /// <returns></returns>
        public static T GetTBySheetName(string name, string workbookName)
        {
            lock (LockObject)
            {
                // Name changes are applied first, so the lookup below uses current sheet names.
                ExcelSheetNameWatcher.Instance.CheckForNameChanges();

                T sheetExcelObject;
                // Returns null when no object is registered for this sheet.
                Instances.TryGetValue($@"{workbookName}?{name}", out sheetExcelObject);

                return sheetExcelObject;
            }
        }

        /// <summary>
        /// Adds the <see cref="T"/> object to the instances.
        /// </summary>
        /// <param name="sheetName">
        /// The sheet name to watch.
        /// </param>
        /// <param name="workbookName">
        /// The file name for this workbook.
        /// </param>
        /// <param name="item">
        /// The object to add.
        /// </param>
        public static void Add(string sheetName, string workbookName, T item)
        {
            lock (LockObject)
            {
                ExcelSheetNameWatcher.Instance.CheckForNameChanges();

                // An existing entry is kept; a second Add for the same sheet is ignored rather
                // than replacing it.
                if (!Instances.ContainsKey($@"{workbookName}?{sheetName}"))
                {
                    Instances.Add($@"{workbookName}?{sheetName}", item);
                }
            }
        }
    }

    public class SheetWatcherEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the added sheet.
        /// </summary>
        public Worksheet AddedSheet { get; private set; }

        /// <summary>
        /// Gets the removed sheet name.
        /// </summary>
        public string RemovedSheet { get; private set; }

        /// <summary>
        /// Gets the renamed sheet.
        /// </summary>
        public Worksheet RenamedSheet { get; private set; }

        /// <summary>
        /// Gets the Renamed sheet old name.
        /// </summary>
        public string RenamedSheetOldName { get; private set; }

        /// <summary>
        /// Gets the Renamed sheet new name.
        /// </summary>
        public string RenamedSheetNewName { get; private set; }


        /// <summary>
        /// Initializes a new instance of <see cref="SheetWatcherEventArgs"/>
        /// </summary>
        /// <param name="addedSheet"></param>
        /// <param name="removedSheet"></param>
        /// <param name="renamedSheet"></param>
        /// <param name="renamedSheetOldName"></param>
        public SheetWatcherEventArgs(Worksheet addedSheet, string removedSheet, Worksheet renamedSheet, string renamedSheetOldName)
        {
            this.AddedSheet = addedSheet;
            this.RemovedSheet = removedSheet;
            this.RenamedSheet = renamedSheet;
            if (renamedSheet != null)
            {
                var workbook = renamedSheet.Parent as Workbook;
                if (workbook != null)
                {
                    // Built in the same "FullName?Name" form as the dictionary keys; stays null
                    // when the sheet's parent is not a Workbook, and then no re-keying happens.
                    this.RenamedSheetNewName = $@"{workbook.FullName}?{renamedSheet.Name}";
                }
            }

            this.RenamedSheetOldName = renamedSheetOldName;
        }
    }
}
