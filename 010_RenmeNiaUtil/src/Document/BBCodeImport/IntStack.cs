/*
 * A stack of token indexes with its top at list position 0. Pop returns -1 when empty, which no
 * real index equals; Apply visits the newest first.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace RenmeNia.Util.Document.BBCodeImport
{
    class IntStack : List<int>
    {
        internal void Push(int value)
        {
            this.Insert(0, value);
        }

        internal int Pop()
        {
            if (this.Count == 0)
            {
                return -1;
            }
            int val = this[0];
            this.RemoveAt(0);
            return val;
        }

        internal void Apply(IntStackAction a)
        {
            foreach (int v in this)
            {
                a(v);
            }
        }
    }
}
