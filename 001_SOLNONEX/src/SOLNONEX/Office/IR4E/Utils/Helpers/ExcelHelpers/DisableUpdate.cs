using Microsoft.Office.Interop.Excel;
using System;

namespace SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers
{
    /// <summary>
    /// Disables screen updating until this object is disposed.
    /// </summary>
    public class DisableUpdate : IDisposable
    {
        private readonly bool _enabled;
        private readonly Application _app;

        ///<summary>
        /// Disables screen updating until this object is disposed.
        ///</summary>
        public DisableUpdate()
        {
            // Remembers the previous state so nested uses restore correctly: an inner instance
            // disposes back to false, the outer one back to true.
            _app = ExcelCOMMethods.Instance.Application;
            _enabled = _app.ScreenUpdating;
            _app.ScreenUpdating = false;
        }

        /// <summary>
        /// Stops disabling the screen updating.
        /// </summary>
        public void Dispose()
        {
            // Restores the captured value rather than forcing true.
            _app.ScreenUpdating = _enabled;
        }
    }
}
