/*
 * Binds the C runtime memcpy in msvcrt.dll through P/Invoke to copy raw bytes between unmanaged
 * pointers.
 */
using System;
using System.Runtime.InteropServices;


namespace VALDERIX
{
    internal static class WinAPI
    {
        [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void memcpy(IntPtr destination, IntPtr source, UIntPtr length);
    }
}
