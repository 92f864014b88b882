using System;

namespace RenmeNia.Util.UndoRedo.RakHistory
{
    /// <summary>
    /// A flag that is set while an action runs (nested runs allowed), e.g. to ignore the changes the action causes.
    /// </summary>
    public class Flag
    {
        private int _count;

        public bool IsTrue => _count > 0;

        public bool IsFalse => _count == 0;

        public void Run(Action action)
        {
            _count++;
            try
            {
                action();
            }
            finally
            {
                _count--;
            }
        }
    }
}
