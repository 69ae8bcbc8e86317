/*
 * Declares the SHFILEINFO layout and the two native calls used to read a file's icon and display
 * name and then release that icon.
 */
using System;
using System.Runtime.InteropServices;

namespace DormeLia.Utility
{
    /// <summary>
    /// SHGetFileInfo が返すファイル情報
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        /// <summary>
        /// SizeConst fixes the inline character buffers at 260 and 80 so the managed layout matches
        /// the native struct. CharSet.Auto on both the struct and SHGetFileInfo keeps their
        /// character width in agreement.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }

    /// <summary>
    /// shell32・user32 の関数定義
    /// </summary>
    public class Win32
    {
        // ファイル・フォルダのアイコンと表示名の取得
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes,
            ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);

        // SHGetFileInfo が返したアイコンの破棄
        [DllImport("user32.dll")]
        public static extern bool DestroyIcon(IntPtr hIcon);
    }
}
