/*
 * Exposes the C runtime memcpy from msvcrt.dll, copying length bytes from source to destination.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLLAREX
{
    internal static class WinAPI
    {
        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void memcpy(IntPtr destination, IntPtr source, UIntPtr length);
    }
}
