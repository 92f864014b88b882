/*
 * Wraps a string-keyed dictionary and raises CollectionChanged when values are added, removed or
 * replaced, so listeners can follow changes to the stored values. Writes through the indexer go to
 * Replace or Remove, and Replace falls back to Add for an unknown key, so each of these paths
 * reports one event when it changes an entry. Clear empties the store without raising any event.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace SOLNONEX.Office.Shared.Classes
{
    public class ObservableDictionary<T> : INotifyCollectionChanged
    {
        private readonly Dictionary<string, T> _internalDict = new Dictionary<string, T>();

        public Dictionary<string, T>.ValueCollection Values { get { return _internalDict.Values; } }
        public Dictionary<string, T>.KeyCollection Keys { get { return _internalDict.Keys; } }
        public int Count { get { return _internalDict.Count; } }
    

        public void Add(string key, T value)
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, so the event below is
            // not raised in that case.
            _internalDict.Add(key, value);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, value));
        }

        public void Remove(string key)
        {
            T deleted;
            _internalDict.TryGetValue(key, out deleted);
            // A missing key leaves deleted at its default, so nothing is removed or reported; an
            // entry whose stored value is null is also left in place.
            if (deleted != null) 
            {
                _internalDict.Remove(key);
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, deleted));
            }
        }

        public void Replace(string key, T newValue)
        {
            T origValue;

            if (_internalDict.TryGetValue(key, out origValue))
            {
                _internalDict[key] = newValue;
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, newValue, origValue));
            }
            else
                Add(key, newValue);
        }

        public void Clear()
        {
            _internalDict.Clear();
        }

        public bool TryGetValue(string key, out T value)
        {
            return _internalDict.TryGetValue(key, out value);
        }

        public T this[string key]
        {
            get
            {
                T val;
                // A missing key yields default(T) instead of throwing.
                _internalDict.TryGetValue(key, out val);
                return val;
            }
            set
            {
                // Assigning null deletes the key instead of storing null.
                if (value == null)
                    this.Remove(key);
                else
                    this.Replace(key, value);
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
                CollectionChanged(this, e);
        }

    }
}
