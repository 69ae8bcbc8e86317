using System;
using System.Runtime.InteropServices;

namespace DormeLia.Utility
{
    /// <summary>
    /// This class wraps a more or less complete wrapping of the COMCTL32 ImageList
    /// API for Drag and Drop purposes See:
    /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/shellcc/platform/commctls/imglist/imagelistreference.asp
    /// </summary>
    public static class DragHelper
    {
        [DllImport("comctl32.dll")]
        public static extern bool InitCommonControls();

        /// <summary>
        /// The hotspot is the cursor's offset inside the image, and the image keeps that offset
        /// while dragging. The call order is BeginDrag, DragEnter, DragMove repeatedly, DragLeave,
        /// then EndDrag.
        /// </summary>
        [DllImport("comctl32.dll", CharSet = CharSet.Auto)]
        public static extern bool ImageList_BeginDrag(
            IntPtr himlTrack, // image list to drag
            int iTrack, // index of the image within the image list 
            int dxHotspot, // cursor position along the x axis
            int dyHotspot // cursor position along the y axis
            );

        [DllImport("comctl32.dll", CharSet = CharSet.Auto)]
        public static extern bool ImageList_DragMove(
            int x, // horizontal position for dragging image
            int y // vertical position for dragging image
            );

        [DllImport("comctl32.dll", CharSet = CharSet.Auto)]
        public static extern void ImageList_EndDrag();

        /// <summary>
        /// Locks updates to hwndLock while the image is shown. Drawing into that window meanwhile
        /// needs DragShowNolock to hide the image first.
        /// </summary>
        [DllImport("comctl32.dll", CharSet = CharSet.Auto)]
        public static extern bool ImageList_DragEnter(
            IntPtr hwndLock, // Hwnd constrains the drag image to the specified window's client area.
            int x, // horizontal position 
            int y // vertical position
            );

        [DllImport("comctl32.dll", CharSet = CharSet.Auto)]
        public static extern bool ImageList_DragLeave(
            IntPtr hwndLock // see note for hwndLock in ImageList_DragEnter
            );

        [DllImport("comctl32.dll", CharSet = CharSet.Auto)]
        public static extern bool ImageList_Destroy(
            IntPtr imageList
            );
        /// <summary>
        /// Returns a new image list handle, or zero on failure. The caller owns that handle and
        /// must release it with ImageList_Destroy.
        /// </summary>
        [DllImport("comctl32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr ImageList_Merge(
            IntPtr imageList1, // first image list 
            int index1, // first image ndex
            IntPtr imageList2, // second image list
            int index2, // second image index 
            int x, // x offset
            int y // y offset
            );
        [DllImport("comctl32.dll", CharSet = CharSet.Auto)]
        public static extern bool ImageList_DragShowNolock(bool fShow);

        /// <summary>
        /// Passing the desktop window as hwndLock lets the image move over the whole screen.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// Runs before the first call through this class, so common controls are initialised once
        /// before any ImageList call made here.
        /// </summary>
        static DragHelper()
        {
            // in case you haven't already called it.
            InitCommonControls();
        }
    }
}
