/*
 * Bit flags that can be combined with bitwise OR; no member is defined for value 1.
 */
using System;

namespace RenmeNia.ApplicationFramework.ContentManager.Intern
{
    [Flags()]
    public enum CheckSelectionMask : long
    {
        OneOrMoreSelected = 2,
        OneSelected = 4,
        UUID = 8,
        NoRoot = 16,
    }
}
