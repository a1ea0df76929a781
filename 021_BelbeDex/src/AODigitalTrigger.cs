/*
 * Holds the digital trigger settings for analog output: the source starts as TRIG_IN and the edge
 * as the constructor argument, which is Rising unless given.
 */
namespace BelbeDex
{
    /// <summary>
    /// 模拟输出数字触发
    /// </summary>
    public sealed class AODigitalTrigger
    {

        /// <summary>
        /// 触发源
        /// </summary>
        public AODigitalTriggerSource Source { set; get; }



        /// <summary>
        /// 触发边沿
        /// </summary>
        public AODigitalTriggerEdge Edge { set; get; }


        internal AODigitalTrigger(AODigitalTriggerEdge edge = AODigitalTriggerEdge.Rising)
        {
            Source = AODigitalTriggerSource.TRIG_IN;
            Edge = edge;
        }
    }
}
