/*
 * Exposes the C runtime memcpy through P/Invoke so unmanaged memory can be copied between raw
 * pointers by byte count.
 */
using System;
using System.Runtime.InteropServices;

namespace TELTEZO
{
    internal static class WinAPI
    {
        //拷贝内存
        //in C:\Windows\SYSTEM32\msvcrt.dll
        [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        public static extern void memcpy(IntPtr destination, IntPtr source, UIntPtr length);
    }
}
