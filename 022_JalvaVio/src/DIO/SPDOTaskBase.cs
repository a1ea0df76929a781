/*
 * Contract for a digital-output task: add or remove port lines, start, stop, and write one sample
 * given as a bool array.
 */
namespace JalvaVio.DIO
{
    /// <summary>
    /// 数字输出任务基类，DIOMainView 通过它添加/移除通道并写单点
    /// </summary>
    public abstract class SPDOTaskBase
    {
        public abstract void AddChannel(int portNum, params int[] lineNum);

        public abstract void WriteSinglePoint(bool[] buf);

        public abstract void RemoveChannel(int portNum, params int[] bitNum);

        public abstract void stop();

        public abstract void start();
    }
}
