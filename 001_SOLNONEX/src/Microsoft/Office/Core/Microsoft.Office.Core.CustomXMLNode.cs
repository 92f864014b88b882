/*
 * Describes a node of a custom XML part as seen through COM. Callers read its name, move down
 * through FirstChild or the ChildNodes collection, read or replace its text, or read its full XML.
 * Strings cross the boundary as BSTRs and nodes as COM interfaces, so each property access is a
 * call into the host.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    [ComImport]
    [TypeIdentifier]
    [Guid("000CDB04-0000-0000-C000-000000000046")]
    public interface CustomXMLNode : _IMsoDispObj
    {
        [DispId(1610809346)]
        string BaseName
        {
            [DispId(1610809346)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(1610809347)]
        CustomXMLNodes ChildNodes { [DispId(1610809347)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1610809348)]
        CustomXMLNode FirstChild { [DispId(1610809348)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1610809359)]
        string Text
        {
            [DispId(1610809359)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // Text is the only property here with a setter; BaseName, ChildNodes, FirstChild and
            // XML can only be read.
            [DispId(1610809359)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(1610809362)]
        string XML
        {
            [DispId(1610809362)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
