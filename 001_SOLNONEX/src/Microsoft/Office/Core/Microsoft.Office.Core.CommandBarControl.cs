/*
 * Declares the COM interface for an Office command bar control. Apart from what it inherits, it
 * adds one read-write Enabled flag, which callers get or set through COM.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [ComImport]
    [TypeIdentifier]
    [Guid("000C0308-0000-0000-C000-000000000046")]
    public interface CommandBarControl : _IMsoOleAccDispObj
    {
        [DispId(1610874890)]
        bool Enabled { [DispId(1610874890)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1610874890)] [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
    }
}
