/*
 * Exposes the C runtime memcpy from msvcrt.dll through P/Invoke for raw copies between unmanaged
 * pointers.
 */
using System;
using System.Runtime.InteropServices;


namespace SOLLEREL
{
    static class WinAPI
    {
        [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void memcpy(IntPtr destination, IntPtr source, UIntPtr length);
    }
}
