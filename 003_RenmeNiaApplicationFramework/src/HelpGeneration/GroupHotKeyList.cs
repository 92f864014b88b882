/*
 * Collects distinct single-character hot keys: AddValid ignores null, longer and duplicate
 * strings, and GetNew returns the first character of chars that is not yet taken, without adding
 * it.
 */
using System;
using System.Collections.Generic;

namespace RenmeNia.ApplicationFramework.HelpGeneration
{
    internal class GroupHotKeyList : List<string>
    {
        internal void AddValid(string hotKey)
        {
            if (hotKey != null && hotKey.Length == 1 && !this.Contains(hotKey))
            {
                this.Add(hotKey);
            }
        }

        internal string GetNew(string chars)
        {
            if (chars == null)
            {
                return null;
            }

            foreach (char c in chars)
            {
                string s = c.ToString();
                if (!this.Contains(s))
                {
                    return s;
                }
            }

            // Null when chars is empty or all of its characters are already taken.
            return null;
        }
    }
}
