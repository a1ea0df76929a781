/*
 * Native memcpy: copies length bytes; both buffers must span length bytes and must not overlap.
 */
using System;
using System.Runtime.InteropServices;
namespace PRITATIX
{
    internal static class WinAPI
    {
        [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void memcpy(IntPtr destination, IntPtr source, UIntPtr length);


    }
}
