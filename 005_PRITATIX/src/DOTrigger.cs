/*
 * Digital output trigger settings. A new trigger is Immediate unless a type is given. It always
 * gets a digital sub-object preset to rising edge on PFI0, so Digital starts non-null even when
 * the type is not Digital.
 */
namespace PRITATIX
{
    public sealed class DOTrigger
    {

        public DOTriggerType Type { set; get; }
       
        public DODigitalTrigger Digital { set; get; }
     
        internal DOTrigger(DOTriggerType type = DOTriggerType.Immediate,int reTriggerCount=0)
        {
            this.Digital = new DODigitalTrigger(DODigitalTriggerEdge.Rising);
            this.Type = type;
        }
    }

    public sealed class DODigitalTrigger
    {
        public DODigitalTriggerSource Source { set; get; }

        public DODigitalTriggerEdge Edge { set; get; } 

        internal DODigitalTrigger(DODigitalTriggerEdge edge = DODigitalTriggerEdge.Rising)
        {
            this.Source = DODigitalTriggerSource.PFI0;
            this.Edge = edge;
        }
    } 
}
