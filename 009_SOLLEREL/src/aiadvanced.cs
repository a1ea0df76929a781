/*
 * Wraps a device handle that internal code passes in; the class has no public members of its own.
 */
using System;

namespace SOLLEREL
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
