using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// This interface describes one stop in a gradient fill. Its Color and TintAndShade members use
    /// PreserveSig, so no HRESULT from them is turned into an exception.
    /// </summary>
    [ComImport]
    [Guid("000244AD-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeIdentifier]
    public interface ColorStop
    {
        /// <summary>
        /// Color is a VARIANT holding an RGB value. Callers must cast it after reading.
        /// </summary>
        [DispId(99)]
        object Color { [DispId(99)] [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(99)] [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] [param: MarshalAs(UnmanagedType.Struct)] [param: In] set; }
        /// <summary>
        /// TintAndShade is a VARIANT that Excel limits to the range -1 to 1, where negative values
        /// darken and positive values lighten.
        /// </summary>
        [DispId(2366)]
        object TintAndShade { [DispId(2366)] [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] [return: MarshalAs(UnmanagedType.Struct)] get; [DispId(2366)] [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] [param: MarshalAs(UnmanagedType.Struct)] [param: In] set; }
        /// <summary>
        /// Position is a fraction of the gradient from 0 to 1. For example, 0.5 places the stop at
        /// the midpoint.
        /// </summary>
        [DispId(133)]
        double Position { [DispId(133)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(133)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}
