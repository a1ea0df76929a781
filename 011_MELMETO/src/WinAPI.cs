/*
 * Exposes the C runtime memcpy from msvcrt.dll for raw copies between unmanaged memory pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace MELMETO
{
    internal static class WinAPI
    {
        [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void memcpy(IntPtr destination, IntPtr source, UIntPtr length);
    }
}
