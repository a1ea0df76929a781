/*
 * Keeps the device handle it is created with and declares no public members.
 */
using System;

namespace SOLLAREX
{
    /// <summary>
    /// 表示使用模块的高级属性
    /// </summary>
    public sealed class AIAdvanced
    {
        private IntPtr _deviceHandle;

        internal AIAdvanced(IntPtr deviceHandle)
        {
            _deviceHandle = deviceHandle;
        }
    }
}
