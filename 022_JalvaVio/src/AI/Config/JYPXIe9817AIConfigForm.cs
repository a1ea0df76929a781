namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form of the PXIe-9817 card: the PCIe-9817 form; both cards run JY9810.JY9810AITask.
    /// </summary>
    public class JYPXIe9817AIConfigForm : JYPCIe9817AIConfigForm
    {
        public JYPXIe9817AIConfigForm(string deviceName) : base(deviceName) { }
    }
}
