/*
 * Command message kinds as bit flags; each member is a distinct power of two, so several can be
 * combined.
 */
using System;

namespace RenmeNia.ApplicationFramework.ContentManager.Messages
{
    [Flags()]
    public enum CommandMessageType : long
    {
        Add = 1,
        SetFind = 2,
        Select = 4,
        Verify = 8,
        Set = 16,
        Display = 32,
        RequestElements = 64,
    }
}
