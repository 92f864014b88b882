using System;

namespace SOLNONEX.Office.IR4W.Utils
{
    /// <summary>
    /// Disposable, so holders must dispose it when finished.
    /// </summary>
    public interface ILockedQueue<T> : IDisposable
    {
        /// <summary>
        /// Gets the actual number of elements in the queue.
        /// </summary>
        int Count { get;  }

        /// <summary>
        /// Check if exists the value in the queue.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        bool Contains(T value);

        /// <summary>
        /// Takes the next element off the queue.
        /// </summary>
        T Dequeue();
    }
}
