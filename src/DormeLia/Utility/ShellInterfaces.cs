/*
 * Declares managed views of two shell COM interfaces so their methods can be called through
 * interface pointers obtained elsewhere. Each method is marked PreserveSig, so an HRESULT comes
 * back as a plain int, or nothing for Free, and is not turned into an exception. Callers must
 * check those results themselves.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeLia.Utility
{
    /// <summary>
    /// シェルのメモリアロケータ（COM vtable 順、Free まで）
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00000002-0000-0000-C000-000000000046")]
    interface IMalloc
    {
        /// <summary>
        /// Alloc and Realloc return the block pointer directly. The declaration order of these
        /// three methods decides which vtable slot each call uses, so reordering them would call
        /// the wrong native function.
        /// </summary>
        [PreserveSig]
        IntPtr Alloc(UIntPtr cb);

        [PreserveSig]
        IntPtr Realloc(IntPtr pv, UIntPtr cb);

        [PreserveSig]
        void Free(IntPtr pv);
    }

    /// <summary>
    /// シェルフォルダ（COM vtable 順、GetDisplayNameOf まで）
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("000214E6-0000-0000-C000-000000000046")]
    interface IShellFolder
    {
        [PreserveSig]
        int ParseDisplayName(IntPtr hwnd, IntPtr pbc, [MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName,
            ref uint pchEaten, out IntPtr ppidl, ref uint pdwAttributes);

        [PreserveSig]
        int EnumObjects(IntPtr hwnd, int grfFlags, out IntPtr ppenumIDList);

        [PreserveSig]
        int BindToObject(IntPtr pidl, IntPtr pbc, [In] ref Guid riid, out IntPtr ppv);

        [PreserveSig]
        int BindToStorage(IntPtr pidl, IntPtr pbc, [In] ref Guid riid, out IntPtr ppv);

        [PreserveSig]
        int CompareIDs(IntPtr lParam, IntPtr pidl1, IntPtr pidl2);

        [PreserveSig]
        int CreateViewObject(IntPtr hwndOwner, [In] ref Guid riid, out IntPtr ppv);

        /// <summary>
        /// rgfInOut is both input and output: the caller's flag mask goes in, and the call writes
        /// the result back into the same variable.
        /// </summary>
        [PreserveSig]
        int GetAttributesOf(uint cidl, [MarshalAs(UnmanagedType.LPArray)] IntPtr[] apidl, ref uint rgfInOut);

        [PreserveSig]
        int GetUIObjectOf(IntPtr hwndOwner, uint cidl, [MarshalAs(UnmanagedType.LPArray)] IntPtr[] apidl,
            [In] ref Guid riid, IntPtr rgfReserved, out IntPtr ppv);

        /// <summary>
        /// STRRET comes back by value as a struct defined in ShellApi, and the caller still has to
        /// turn its contents into a string.
        /// </summary>
        [PreserveSig]
        int GetDisplayNameOf(IntPtr pidl, ShellApi.SHGNO uFlags, out ShellApi.STRRET pName);
    }
}
