using System;
using System.Windows.Forms;

namespace JalvaVio.AO.Config
{
    public partial class SimulationAOAdvancedConfigForm : Form
    {
        public SimulationAOAdvancedConfigForm()
        {
            InitializeComponent();
        }
        private void btn_Check_Click(object sender, EventArgs e)
        {
            Close();
            return;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
            return;
        }
        private void SimulationAOAdvancedConfigForm_Load(object sender, EventArgs e)
        {
            if (frmDeviceList.formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(SimulationAOAdvancedConfigForm));
            }
            else if (frmDeviceList.formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(SimulationAOAdvancedConfigForm));
            }
        }
    }
}
