using System;
using System.Runtime.InteropServices;

namespace MELDALIA
{
    /// <summary>
    /// Declarations for the C runtime through Platform Invoke; memcpy uses Cdecl, the calling
    /// convention of msvcrt exports.
    /// </summary>
    internal static class WinAPI
    {
        #region memcpy
        /// <summary>
        /// Copies a block of memory
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="source"></param>
        /// <param name="length"></param>
        [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        public extern static void memcpy(IntPtr destination, IntPtr source, UIntPtr length);
        #endregion
    }
}
