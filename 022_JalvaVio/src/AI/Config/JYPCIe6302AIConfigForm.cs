namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form of the PCIe-6302 card: the PXIe-6302 form; both cards run SOLLEREL.JY6302AITask.
    /// </summary>
    public class JYPCIe6302AIConfigForm : JYPXIe6302AIConfigForm
    {
        public JYPCIe6302AIConfigForm(string deviceName) : base(deviceName) { }
    }
}
