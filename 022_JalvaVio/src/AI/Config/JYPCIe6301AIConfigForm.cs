namespace JalvaVio.AI.Config
{
    /// <summary>
    /// Config form of the PCIe-6301 card: the PXIe-6301 form; both cards run SOLLAREX.JY6301AITask.
    /// </summary>
    public class JYPCIe6301AIConfigForm : JYPXIe6301AIConfigForm
    {
        public JYPCIe6301AIConfigForm(string deviceName) : base(deviceName) { }
    }
}
