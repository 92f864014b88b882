using Microsoft.Office.Interop.Excel;
using System;

namespace SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers
{
    /// <summary>
    /// Disables the events in excel until this object is disposed
    /// </summary>
    public class DisableEvents : IDisposable
    {
        private readonly bool _enabled;

        /// <summary>
        /// Disables the events in excel until this object is disposed
        /// </summary>
        public DisableEvents()
        {
            // Setting EnableEvents to false stops handlers in this add-in from firing while the
            // instance is alive.
            Application appExcel = ExcelCOMMethods.Instance.Application;
            _enabled = appExcel.EnableEvents;
            appExcel.EnableEvents = false;
        }

        /// <summary>
        /// Stops disabling the events
        /// </summary>
        public void Dispose()
        {
            // Restores the value captured on construction so nested instances leave the outer
            // state intact.
            ExcelCOMMethods.Instance.Application.EnableEvents = _enabled;
        }
    }
}
