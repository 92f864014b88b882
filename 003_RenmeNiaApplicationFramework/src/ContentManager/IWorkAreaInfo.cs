/*
 * Describes a work area's ribbon tab name, menu reference element and list of status bar items.
 */
using System.Collections.Generic;
using RenmeNia.API.icw2meta;
using RenmeNia.ApplicationFramework.StatusBar;

namespace RenmeNia.ApplicationFramework.ContentManager
{
    public interface IWorkAreaInfo
    {
        string ActiveRibbonTab { get; }
        MMMenuAble MenuReferenceElement { get; }
        List<StatusBarItemBase> Status { get; }
    }
}
