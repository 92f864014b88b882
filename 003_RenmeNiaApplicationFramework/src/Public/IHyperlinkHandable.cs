/*
 * Handles a link given its type, an InnoUrl and an isCmdLinePar flag, and exposes a list of copy
 * commands.
 */
using System.Collections.Generic;
using RenmeNia.Util.Public;
using RenmeNia.Util.Url;

namespace RenmeNia.ApplicationFramework.Public
{
    public interface IHyperlinkHandable
    {
        List<ExtCommand> CopyCommands { get; }
        bool LinkHandler(string linkType, InnoUrl url, bool isCmdLinePar);
    }
}
