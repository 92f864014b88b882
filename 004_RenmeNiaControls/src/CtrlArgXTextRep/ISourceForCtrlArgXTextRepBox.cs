using System.Collections.Generic;
using RenmeNia.API.icw2meta;

namespace RenmeNia.Controls.CtrlArgXTextRep
{
    /// <summary>
    /// A row whose texts a CtrlArgXTextRep box shows.
    /// </summary>
    public interface ISourceForCtrlArgXTextRepBox
    {
        List<ARG_XTextRep> SeqText { get; }
    }
}
