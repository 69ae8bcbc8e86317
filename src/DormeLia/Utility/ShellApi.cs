/*
 * Wraps the shell32 and shlwapi calls that turn a special-folder ID into its localized display
 * name. ShellFolderUtility.GetDisplayNameOfSpecialFolder gets the shell allocator and asks for the
 * folder's absolute item ID list. It then binds to the parent IShellFolder to get the last item
 * ID, reads that item's name as a STRRET and converts it to text with StrRetToBuf. The folder
 * interface, the ID list and the allocator are released in a finally block, and any exception
 * leaves an empty name.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DormeLia.Utility
{
    class ShellApi
    {
        public const int MAX_PATH = 260;

        // 特殊なフォルダ IDL
        public enum CSIDL
        {
            CSIDL_PERSONAL = 5,         // My Documents
            CSIDL_MYMUSIC = 13,         // My Music folder
            CSIDL_MYPICTURES = 39,      // My Pictures folder 
            CSIDL_MYVIDEO = 14,         // My Videos folder 
        }

        // フォルダ名の取得
        [Flags]
        public enum SHGNO : int
        {
            SHGDN_NORMAL = 0x00000000,
            SHGDN_INFOLDER = 0x00000001,
            SHGDN_FOREDITING = 0x00001000,
            SHGDN_FORADDRESSBAR = 0x00004000,
            SHGDN_FORPARSING = 0x00008000
        }

        public class ShellGuid
        {
            // IMalloc
            public static Guid IID_IMalloc = new Guid("{00000002-0000-0000-C000-000000000046}");
            // IShellFolder
            public static Guid IID_IShellFolder = new Guid("{000214E6-0000-0000-C000-000000000046}");
        }

        [DllImport("shell32.dll")]
        public static extern int SHGetMalloc(out IntPtr hObject);

        /// <summary>
        /// Returns an absolute item ID list for a CSIDL value in ppidl; the shell allocates the
        /// list, so it has to be freed through the shell IMalloc.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern int SHGetFolderLocation(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwReserved, out IntPtr ppidl);

        /// <summary>
        /// ppv receives the parent folder's interface for riid, and the caller owns one reference
        /// on it.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern int SHBindToParent(IntPtr pidl,
            [MarshalAs(UnmanagedType.LPStruct)] Guid riid,
            out IntPtr ppv, ref IntPtr ppidlLast);

        /// <summary>
        /// Mirrors the shell STRRET: uType at offset 0 says which of the overlapping members at
        /// offset 4 holds the name, so only one of them is meaningful for a given result.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct STRRET
        {
            [FieldOffset(0)]
            public uint uType;
            [FieldOffset(4)]
            public IntPtr pOleStr;
            [FieldOffset(4)]
            public IntPtr pStr;
            [FieldOffset(4)]
            public uint uOffset;
            [FieldOffset(4)]
            public IntPtr cStr;
        };

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern bool SHGetSpecialFolderPath(
          IntPtr hWndOwner,
          StringBuilder lpszPath,
          CSIDL nFolder,
          bool fCreate);

        [DllImport("shlwapi.dll")]
        public static extern int StrRetToBuf(ref STRRET pstr, IntPtr pidl,
          System.Text.StringBuilder pszBuf, uint cchBuf);
    }

    public class ShellFolderUtility
    {
        public enum SpecialFolderType
        {
            /// <summary>
            /// Each value equals its CSIDL number, so casting the enum to int gives the nFolder
            /// argument for SHGetFolderLocation.
            /// </summary>
            MyDocument = (int)ShellApi.CSIDL.CSIDL_PERSONAL,
            MyMusic = (int)ShellApi.CSIDL.CSIDL_MYMUSIC,
            MyPictures = (int)ShellApi.CSIDL.CSIDL_MYPICTURES,
            MyVideo = (int)ShellApi.CSIDL.CSIDL_MYVIDEO,
        }

        /// <summary>
        /// Returns the special folder's display name; if any step throws, strBuild is never written
        /// and the result is an empty string.
        /// </summary>
        public static string GetDisplayNameOfSpecialFolder(SpecialFolderType folderType)
        {
            string areaPath = string.Empty;
            IMalloc malloc = null;
            IntPtr pidlLast = IntPtr.Zero;
            IntPtr hShellFolder = IntPtr.Zero;
            IntPtr pidl = IntPtr.Zero;
            IShellFolder shellFolder = null;
            StringBuilder strBuild = new StringBuilder(ShellApi.MAX_PATH);
            try
            {
                malloc = GetMalloc();
                ShellApi.SHGetFolderLocation(IntPtr.Zero, (int)folderType, IntPtr.Zero, 0, out pidl);
                // pidlLast receives the last ID inside pidl, not a separate allocation, so it is
                // never freed on its own.
                ShellApi.SHBindToParent(pidl, ShellApi.ShellGuid.IID_IShellFolder, out hShellFolder, ref pidlLast);

                Type shellFolderType = GetShellFolderType();
                // Wraps the raw parent-folder pointer in a runtime callable wrapper of the
                // IShellFolder type; the wrapper takes its own reference, which is why
                // hShellFolder is released separately in the finally block.
                object shellFolderObj = Marshal.GetTypedObjectForIUnknown(hShellFolder, shellFolderType);
                shellFolder = (IShellFolder)shellFolderObj;

                ShellApi.STRRET ret;
                shellFolder.GetDisplayNameOf(pidlLast, 0, out ret);
                ShellApi.StrRetToBuf(ref ret, pidlLast, strBuild, (uint)strBuild.Capacity);
            }
            catch (System.Exception)
            {
                areaPath = string.Empty;
            }
            finally
            {
                if (shellFolder != null)
                {
                    Marshal.ReleaseComObject(shellFolder);
                    shellFolder = null;
                }
                if (hShellFolder != IntPtr.Zero)
                {
                    // SHBindToParent が返した参照も解放する
                    Marshal.Release(hShellFolder);
                    hShellFolder = IntPtr.Zero;
                }
                // pidl is freed through malloc, so this has to run before malloc is released just
                // below.
                if (pidl != System.IntPtr.Zero)
                {
                    malloc.Free(pidl);
                    pidl = System.IntPtr.Zero;
                }
                if (malloc != null)
                {
                    Marshal.ReleaseComObject(malloc);
                    malloc = null;
                }
            }
            areaPath = strBuild.ToString();

            strBuild = null;
            return areaPath;
        }

        static private IMalloc GetMalloc()
        {
            IntPtr hObject;
            ShellApi.SHGetMalloc(out hObject);
            IMalloc malloc = (IMalloc)Marshal.GetTypedObjectForIUnknown(hObject, GetMallocType());
            // ラッパーが参照を持つので、SHGetMalloc が返した参照は解放する
            Marshal.Release(hObject);
            return malloc;
        }

        static private Type GetMallocType()
        {
            // Type.GetType with a name and no assembly searches the calling assembly and the core
            // library, and returns null when nothing matches.
            Type mallocType = Type.GetType("DormeLia.Utility.IMalloc");
            return mallocType;
        }

        static private Type GetShellFolderType()
        {
            Type shellFolderType = Type.GetType("DormeLia.Utility.IShellFolder");
            return shellFolderType;
        }
    }
}
