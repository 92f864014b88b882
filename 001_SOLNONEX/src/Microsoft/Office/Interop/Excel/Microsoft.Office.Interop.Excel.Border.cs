/*
 * Declares a dual COM interface for one border, with read-write Color, ColorIndex, LineStyle and
 * Weight properties. All four are typed object and cross the boundary as VARIANTs. Callers
 * therefore pass numbers or enum values boxed, and must unbox or convert whatever they read back.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport]
    [Guid("00020854-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeIdentifier]
    public interface Border
    {
        [DispId(99)]
        object Color
        {
            // PreserveSig on each accessor turns off the translation of HRESULTs into exceptions,
            // so a rejected get or set does not raise a .NET exception through this interface.
            [DispId(99)]
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(99)]
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            set;
        }
        [DispId(97)]
        object ColorIndex
        {
            [DispId(97)]
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(97)]
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            set;
        }
        /// <summary>
        /// LineStyle and Weight follow the same VARIANT-in, VARIANT-out pattern as the colour
        /// properties. Because the compiler accepts any object, a value of the wrong type is only
        /// caught by the host at run time.
        /// </summary>
        [DispId(119)]
        object LineStyle
        {
            [DispId(119)]
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(119)]
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            set;
        }
        [DispId(120)]
        object Weight
        {
            [DispId(120)]
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(120)]
            [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
            [param: MarshalAs(UnmanagedType.Struct)]
            [param: In]
            set;
        }
    }
}
