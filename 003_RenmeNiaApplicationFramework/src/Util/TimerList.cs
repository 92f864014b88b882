/*
 * Finds DispatcherTimers by their Tag; a timer counts as running while it is in the list.
 */
namespace RenmeNia.ApplicationFramework.Util
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Threading;

    internal class TimerList : List<DispatcherTimer>
    {
        private DispatcherTimer GetTimer(object id)
        {
            // Tags are compared by reference, so callers must pass the same object stored in Tag.
            return this.FirstOrDefault(t => t.Tag == id);
        }

        public bool IsTimerRunning(object id)
        {
            return GetTimer(id) != null;
        }

        public void StopTimer(object id)
        {
            var t = GetTimer(id);
            if (t == null)
                return;

            t.Stop();
            Remove(t);
        }
    }
}
