/*
 * Binds the C runtime memcpy in msvcrt.dll with cdecl, copying length bytes between unmanaged
 * pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace BelbeDex
{
    internal static class WinAPI
    {
        [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void memcpy(IntPtr destination, IntPtr source, UIntPtr length);
    }
}
