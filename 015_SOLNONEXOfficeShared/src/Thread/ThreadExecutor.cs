/*
 * Runs the action synchronously on the calling thread; a null action throws.
 */
using System;

namespace SOLNONEX.Office.IR4W.Thread
{
    public static class ThreadExecutor
    {
        public static void Execute(Action action)
        {
            action.Invoke();
        }
    }
}
