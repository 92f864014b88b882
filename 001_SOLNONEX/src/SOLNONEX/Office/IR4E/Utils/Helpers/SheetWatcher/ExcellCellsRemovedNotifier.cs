/*
 * Singleton that hands a worksheet to CellsRemoved subscribers; CheckForCellsRemoved does no
 * detection itself, it raises the event with the static instance as sender whenever a handler is
 * attached.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace SOLNONEX.Office.IR4E.Utils.Helpers.SheetWatcher
{
    public class ExcellCellsRemovedNotifier
    {
        private static ExcellCellsRemovedNotifier instance;

        public static ExcellCellsRemovedNotifier Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ExcellCellsRemovedNotifier();
                }
                return instance;
            }
        }

        /// <summary>
        /// Nothing is raised while this is null.
        /// </summary>
        public EventHandler<CellsRemovedNotifierEventArgs> CellsRemoved;

        private ExcellCellsRemovedNotifier()
        {
        }
        public void CheckForCellsRemoved(Worksheet sheet)
        {
            if ((this.CellsRemoved != null)) this.CellsRemoved(instance, new CellsRemovedNotifierEventArgs(sheet));
        }
    }
}
