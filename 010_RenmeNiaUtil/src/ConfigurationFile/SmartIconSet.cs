using System;
using System.Collections.Generic;
using System.Linq;

namespace RenmeNia.Util.ConfigurationFile
{
    /// <summary>
    /// The smart icons (by name) shown on elements; stored as text with the names separated by ','.
    /// </summary>
    public class SmartIconSet : SortedSet<string>
    {
        private const char SEPARATOR = ',';

        public SmartIconSet()
        {
        }

        public SmartIconSet(string names)
            : base((names ?? "").Split(new[] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()))
        {
        }

        public override bool Equals(object obj)
        {
            return obj is SmartIconSet other && SetEquals(other);
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override string ToString()
        {
            return string.Join(SEPARATOR.ToString(), this);
        }
    }
}
