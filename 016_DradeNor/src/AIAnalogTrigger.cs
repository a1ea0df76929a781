/*
 * Holds the analog trigger's source channel, edge condition and level.
 */
namespace DradeNor
{
    public sealed class AIAnalogTrigger
    {
        public AIAnalogTriggerSource Source { get; set; }
        public AIAnalogTriggerCondition Condition { get; set; }
        public double Level { get; set; }

        /// <summary>
        /// Internal, so code outside this assembly can obtain instances but never construct them.
        /// </summary>
        internal AIAnalogTrigger()
        {
            Source = AIAnalogTriggerSource.CH0;
            Condition = AIAnalogTriggerCondition.RisingEdge;
            Level = 0;
        }
    }
}
