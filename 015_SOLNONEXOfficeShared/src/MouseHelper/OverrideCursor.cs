using System;
using System.Windows.Input;

namespace SOLNONEX.Office.Shared.MouseHelper
{
    /// <summary>
    /// Shows the given cursor over the application's windows until it is disposed; then the cursor
    /// shown before comes back.
    /// </summary>
    public sealed class OverrideCursor : IDisposable
    {
        private readonly Cursor _previous;

        public OverrideCursor(Cursor cursor)
        {
            _previous = Mouse.OverrideCursor;
            Mouse.OverrideCursor = cursor;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = _previous;
        }
    }
}
