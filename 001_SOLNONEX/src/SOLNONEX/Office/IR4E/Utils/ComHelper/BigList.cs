using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SOLNONEX.Office.IR4E.Utils.ComHelper
{
    /// <summary>
    /// Handles lists with many values and makes sure that it won't outcross the boundaries for the indexes.
    /// Also handles Weak references, which allows the Garbage Collector to clear the object behind the weak reference later on.
    /// </summary>
    public class BigList : IEnumerable
    {
        /// <summary>
        /// Container for every list
        /// </summary>
        private readonly List<List<WeakReference>> _allLists = new List<List<WeakReference>>();

        /// <summary>
        /// Because it is much harder for the garbagecollector to clear the references, we check if any (external) outstanding references exist
        /// </summary>
        private List<BigClassEnumerator> _existingEnumerators = new List<BigClassEnumerator>();
        /// <summary>
        /// Is used to make sure, no item can be Changed by another thread.
        /// </summary>
        private readonly object _lockObject;

        /// <summary>
        /// Initialisirung
        /// </summary>
        public BigList()
        {
            _allLists.Add(new List<WeakReference>());
            _lockObject = new object();
        }

        /// <summary>
        /// Adds a weak reference to the BigList
        /// </summary>
        /// <param name="item"></param>
        public void Add(WeakReference item)
        {
            lock (_lockObject)
            {
                List<WeakReference> openList = _allLists.FirstOrDefault(p => p.Count < int.MaxValue);
                if (openList != null)
                {
                    openList.Add(item);
                    return;
                }

                List<WeakReference> newList = new List<WeakReference>()
                {
                    item
                };

                _allLists.Add(newList);
            }
        }

        /// <summary>
        /// Deletes every WeakReference which target is null.
        /// </summary>
        public void ClearNullValues()
        {
            lock (_lockObject)
            {
                // Check if any enumerator still exists
                _existingEnumerators = _existingEnumerators.Where(p => !p.IsDisposed).ToList();
                if(_existingEnumerators.Count == 0)
                {
                    foreach (List<WeakReference> list in _allLists)
                    {
                        list.RemoveAll(p => !p.IsAlive);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the enumerator for this BigList
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            lock (_lockObject)
            {
                BigClassEnumerator classEnumerator = new BigClassEnumerator(this);
                _existingEnumerators.Add(classEnumerator);

                return classEnumerator;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            lock (_lockObject)
            {
                BigClassEnumerator classEnumerator = new BigClassEnumerator(this);
                _existingEnumerators.Add(classEnumerator);

                return classEnumerator;
            }
        }

        /// <summary>
        /// Class containing the enumerator for the parent BigList.
        /// </summary>
        private class BigClassEnumerator : IEnumerator, IDisposable
        {
            /// <summary>
            /// Index of the sub list
            /// </summary>
            private int _listIndex;

            /// <summary>
            /// The parent BigList
            /// </summary>
            private BigList _parentList;

            /// <summary>
            /// For IEnumerable
            /// </summary>
            private object _current;

            /// <summary>
            /// Index within a sub list
            /// </summary>
            private int _currentIndex = -1;

            public bool IsDisposed;

            /// <summary>
            /// Initialisierung
            /// </summary>
            public BigClassEnumerator(BigList list)
            {
                _parentList = list;
            }

            /// <summary>
            /// Disposes a BigEnumerator
            /// </summary>
            public void Dispose()
            {
                _current = null;
                _currentIndex = 0;
                _listIndex = 0;
                _parentList = null;
                IsDisposed = true;
            }

            /// <summary>
            /// Current item
            /// </summary>
            object IEnumerator.Current => _current;

            /// <summary>
            /// Moves to the next item
            /// </summary>
            /// <returns>true if Current is set</returns>
            public bool MoveNext()
            {
                if (_currentIndex == int.MaxValue)
                {
                    _currentIndex = 0;
                    _listIndex++;
                }
                else
                {
                    _currentIndex++;
                }

                bool result = _parentList._allLists.Count > _listIndex && _parentList._allLists[_listIndex].Count > _currentIndex;

                if (result)
                {
                    WeakReference weakReference = _parentList._allLists[_listIndex][_currentIndex];
                    if (weakReference != null && weakReference.IsAlive)
                    {
                        _current = _parentList._allLists[_listIndex][_currentIndex].Target;
                        return result;
                    }

                    _current = null;

                }

                return result;
            }

            /// <summary>
            /// Resets the index
            /// </summary>
            public void Reset()
            {
                _currentIndex = -1;
                _listIndex = 0;
                _current = null;
            }
        }
    }
}
