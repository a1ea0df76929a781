/*
 * Holds the on-board cold junction compensation settings and sends them to the device together
 * with the debouncing settings. Creating it also creates a CJDataDebouncing, which reads values
 * from the device and may throw.
 */
using System;

namespace SOLLEREL
{
    /// <summary>
    ///  板载参考端相关设置
    /// </summary>
    public sealed class BuildInCJC
    {
        private readonly IntPtr _deviceHandle;

        private CJDataDebouncing _debouncing;

        internal BuildInCJC(IntPtr deviceHandle)
        {
            _deviceHandle = deviceHandle;
            _debouncing = new CJDataDebouncing(_deviceHandle);

            Enabled = true;
            IgnoreTimeoutException = false;
        }

        /// <summary>
        /// 获取和设置是否使用板载参考端补偿。
        /// </summary>
        public Boolean Enabled { get; set; }

        /// <summary>
        /// 获取和设置是否忽略参考端超时异常，默认值为false。
        /// </summary>
        public Boolean IgnoreTimeoutException { get; set; }

        /// <summary>
        /// 设置Debouncing参考端debounce参数&启动参考端debounce
        /// </summary>
        public CJDataDebouncing Debouncing
        {
            get { return _debouncing; }
        }

        /// <summary>
        /// 启用/关闭参考端补偿功能。 
        /// </summary>
        internal void Commit()
        {
            Int32 result = 0;
            // The native call receives the inverse of Enabled, so Enabled true sends false.
            result = JY6302Import.SOLLEREL_AI_EnableCJUserData(_deviceHandle, (Enabled == false));
            // A nonzero result throws with the code in the message, so the debouncing settings
            // below are not sent.
            if (result != 0)
            {
                throw new JYDriverException(JYDriverExceptionPublic.InterError, String.Format("Enable/Disable CJ user data failed. Error code = {0}", result));
            }

            //参考端removeBouncing
            Debouncing.Commit();
        }
    }
}
