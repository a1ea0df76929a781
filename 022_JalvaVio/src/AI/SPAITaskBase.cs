using JalvaVio.AI.Implement;

namespace JalvaVio.AI
{
    /// <summary>
    /// AI分析Task接口，支持所有AI硬件类型
    /// </summary>
    public abstract class SPAITaskBase
    {
        /// <summary>
        /// 开始运行Task，要采集数据前调用。
        /// </summary>
        public abstract void Start();

        /// <summary>
        /// 停止Task，Task停止运行。
        /// </summary>
        public abstract void Stop();

        /// <summary>
        /// 读取所有可用数据
        /// </summary>
        /// <param name="buf">数据buffer</param>
        /// <param name="timeOut">读写超时</param>
        public abstract void ReadData(ref double[] buf, int timeOut);

        /// <summary>
        /// 读取指定点数数据
        /// </summary>
        /// <param name="buf">数据buffer</param>
        /// <param name="samplesPerChannel">点数</param>
        /// <param name="timeOut">超时时间</param>
        public abstract void ReadData(ref double[] buf, int samplesPerChannel, int timeOut);

        /// <summary>
        /// 读取所有可用数据
        /// </summary>
        /// <param name="buf">数据buffer</param>
        /// <param name="timeOut">读写超时</param>
        public abstract void ReadData(ref double[,] buf, int timeOut);

        /// <summary>
        /// 读取指定点数数据
        /// </summary>
        /// <param name="buf">数据buffer</param>
        /// <param name="samplesPerChannel">点数</param>
        /// <param name="timeOut">超时时间</param>
        public abstract void ReadData(ref double[,] buf, int samplesPerChannel, int timeOut);

        /// <summary>
        /// 读取单点数据，用于SCAN模式。
        /// </summary>
        /// <param name="buffer">用来获取单点数据的buffer</param>
        public abstract void ReadSinglePoint(ref double[] buffer);

        /// <summary>
        /// 等待所有数据采集完成
        /// </summary>
        /// <param name="timeout">等待时间</param>
        /// <returns>采集是否完成</returns>
        public abstract bool WaitUntilDone(int timeout = -1);

        /// <summary>
        /// 获取当前设置的采样率
        /// </summary>
        /// <returns></returns>
        public abstract double GetSampleRate();

        /// <summary>
        /// 获取当前定义的采样点数
        /// </summary>
        /// <returns></returns>
        public abstract int GetSamplesToAcquire();

        /// <summary>
        /// 获取当前兑入通道是否禁用校准参数
        /// </summary>
        /// <returns></returns>
        public abstract bool GetDisableCalibration();

        /// <summary>
        /// 获取当前设置的采样模式。
        /// </summary>
        /// <returns></returns>
        public abstract string GetMode();

        /// <summary>
        /// 获取当前设备可用采样点数
        /// </summary>
        /// <returns></returns>
        public abstract int GetAvailableSamples();
        /// <summary>
        /// 当启用了离散采样模式时，只能创建任意数量的通道，开始采集后将不会再进入该状态。
        /// </summary>
        public abstract void Commit();
    }
}
