/*
 * Keeps one process-wide, thread-safe first-in, first-out queue of workbooks, each stored with the
 * full name it had when queued.
 */
using System.Collections.Concurrent;
using Microsoft.Office.Interop.Excel;

namespace SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers
{
    public class WorkbookSave
    {
        public string BeforeFullName { get; set; }

        public Workbook Workbook { get; set; }
    }

    public static class WorkbookSaveHandler
    {
        private static readonly ConcurrentQueue<WorkbookSave> LIST_OF_SAVES = new ConcurrentQueue<WorkbookSave>();

        public static ConcurrentQueue<WorkbookSave> ListOfSaves
        {
            get { return LIST_OF_SAVES; }
        }

        public static void Enqueue(Workbook workbook)
        {
            // FullName is read at enqueue time, so BeforeFullName keeps that name even if the
            // workbook's name later changes.
            LIST_OF_SAVES.Enqueue(new WorkbookSave() {Workbook = workbook, BeforeFullName = workbook.FullName});
        }

        public static WorkbookSave Dequeue()
        {
            WorkbookSave ret;
            // Returns null when the queue is empty, because TryDequeue leaves its out value at
            // default.
            LIST_OF_SAVES.TryDequeue(out ret);
            return ret;
        }
    }
}
