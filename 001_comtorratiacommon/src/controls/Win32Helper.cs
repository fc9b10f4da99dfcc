/*
 * Static wrappers around native Windows calls. MakeTopMost keeps a form above non-topmost windows,
 * and MakeNormal returns it to the normal z-order. GetShortPathName returns the short form of a
 * path. Both z-order helpers pass form.Handle, which creates the window handle if the form has
 * none yet.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace com.torratia.common.controls
{
    public static class Win32Helper
    { 
        #region Constants and structs
        private const UInt32 SWP_NOSIZE = 0x0001;
        private const UInt32 SWP_NOMOVE = 0x0002;
        private const UInt32 SWP_NOZORDER = 0x0004;
        private const UInt32 SWP_NOREDRAW = 0x0008;
        private const UInt32 SWP_NOACTIVATE = 0x0010;
        private const UInt32 SWP_FRAMECHANGED = 0x0020;
        private const UInt32 SWP_SHOWWINDOW = 0x0040;
        private const UInt32 SWP_HIDEWINDOW = 0x0080;
        private const UInt32 SWP_NOCOPYBITS = 0x0100;
        private const UInt32 SWP_NOOWNERZORDER = 0x0200;
        private const UInt32 SWP_NOSENDCHANGING = 0x0400;
        private const UInt32 TOPMOST_FLAGS = SWP_NOMOVE | SWP_NOSIZE;
        /// <summary>
        /// These are special hWndInsertAfter values for SetWindowPos: -1 places the window in the
        /// topmost band, -2 moves it back among non-topmost windows, and 0 places it at the top of
        /// its current band.
        /// </summary>
        private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        private static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
        private static readonly IntPtr HWND_TOP = new IntPtr(0);
        #endregion

        #region Imports
        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int cx, int cy, UInt32 flags);
        [DllImport("user32.dll")]
        private static extern IntPtr SetFocus(IntPtr hWnd);
        /// <summary>
        /// EntryPoint binds this managed name to the kernel32 export GetShortPathName, leaving that
        /// name free for the public wrapper below.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Auto, EntryPoint="GetShortPathName")]
        private static extern int GetShortPathNameWin32([MarshalAs(UnmanagedType.LPTStr)] string path, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder shortPath,int shortPathLength);
        #endregion

        /// <summary>
        /// The 8.3 short form of a path on Windows; elsewhere (Mono on Linux, no kernel32) paths have
        /// no short form and the path is handed back as it is.
        /// </summary>
        public static int GetShortPathName(string path, StringBuilder shortPath, int shortPathLength)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // Passes kernel32's result through unchanged: the number of characters copied, the
                // buffer size needed if shortPathLength is too small, or 0 on failure.
                return GetShortPathNameWin32(path, shortPath, shortPathLength);
            }
            shortPath.Clear();
            shortPath.Append(path);
            // This branch ignores shortPathLength, so a 40-character path returns 40 even when the
            // caller passed 20.
            return path.Length;
        }

        #region Public Functions
        public static void MakeTopMost(Form form)
        {
            // The zero position and size are ignored because of SWP_NOMOVE and SWP_NOSIZE; only
            // the z-order changes.
            SetWindowPos(form.Handle, HWND_TOPMOST, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE);    
        }

        public static void MakeNormal(Form form)
        {
            SetWindowPos(form.Handle, HWND_NOTOPMOST, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE);
        }
        #endregion 
    }
}
