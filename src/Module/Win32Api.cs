/*
 * Declares Windows API functions for platform invoke: the kernel32 private-profile functions
 * through which Common.SystemInfo reads and writes its INI settings, and user32 functions for
 * WinHelp, showing a window and bringing it to the foreground.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
namespace PURP_SupportSoft.Module
{
    /// <summary>
    /// With no CharSet given, the profile declarations marshal strings as ANSI and bind to the A
    /// entry points; the class is internal, so only this assembly can call it.
    /// </summary>
    class Win32Api
    {
        //KERNEL32.DLL
        //GetPrivateProfileString
        [DllImport("KERNEL32.DLL")]
        public static extern int GetPrivateProfileString(
                      string lpAppName,
                      string lpKeyName,
                      string lpDefault,
                      StringBuilder lpReturnedString,
                      UInt32 nSize,
                      string lpFileName
        );

        //GetPrivateProfileInt
        [DllImport("KERNEL32.DLL")]
        public static extern int GetPrivateProfileInt(
                      string lpAppName,
                      string lpKeyName,
                      int    nDefault,
                      string lpFileName
        );

        //WritePrivateProfileString
        [DllImport("KERNEL32.DLL")]
        public static extern int WritePrivateProfileString(
                      string lpAppName,
                      string lpKeyName,
                      string lpString,
                      string lpFileName
        );


        //USER32.DLL
        [DllImport("user32.dll")]
        public static extern bool WinHelp(IntPtr hWndMain, string lpszHelp, int uCommand, IntPtr dwData);

        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        public static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Returns false when Windows declines to move the window to the foreground.
        /// </summary>
        [DllImport("USER32.DLL", CharSet = CharSet.Auto)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
