/*
 * Switches the program-wide form language to Chinese, then builds a Simulation AI config form, a
 * PXIe-5113 AO view and its advanced form, and a DIO view, and checks their captions and one
 * label. The config and advanced forms are created from the types the device table names for each
 * device, so the test follows whichever form type the table holds.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using JalvaVio;
using JalvaVio.Device;
using JalvaVio.AITask;
using JalvaVio.AO;
using JalvaVio.DIO;
using Xunit;

namespace Tests
{
    public class JalvaVioLanguageTests
    {
        /// <summary>
        /// With the language set to Chinese, the Simulation card's AI config form (the shared AIConfigForm),
        /// the AO view and its advanced form of a PXIe-5113, and the DIO view show their Chinese texts.
        /// </summary>
        [Fact]
        public void FormsShowChineseTexts()
        {
            // The language field is static and shared with other tests, so it is saved here and
            // put back in the finally block even when an assertion fails.
            string language = frmDeviceList.formlanguage;
            frmDeviceList.formlanguage = "Chinese";
            try
            {
                AITaskGlobalInfo.GetInstance("Simulation:0").AITask = new SPSimulationAITask(0);
                using (var form = (Form)Activator.CreateInstance(DeviceConfig.Devices[SupportDeviceType.Simulation].AITaskConfigFormType, "Simulation:0"))
                {
                    // Showing the form raises its Load event, so any texts set on Load are in
                    // place before the checks.
                    form.Show();
                    Assert.Equal("采集配置", form.Text);
                    Assert.Equal("通道", form.Controls.Find("label1", true)[0].Text);
                }
                using (var view = new AOView("JYPXIe5113:0"))
                using (var form = (Form)Activator.CreateInstance(DeviceConfig.Devices[SupportDeviceType.JYPXIe5113].AOTaskAdvancedConfigFormType, "JYPXIe5113:0"))
                {
                    Assert.Equal("模拟输出 - JYPXIe5113:0", view.Text);
                    form.Show();
                    Assert.Equal("模拟输出高级设置", form.Text);
                }
                using (var view = new DIOMainView("Simulation:0"))
                {
                    // The view is never shown, so its private load handler is invoked by
                    // reflection, with the view itself as the sender.
                    typeof(DIOMainView).GetMethod("DIView_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { view, EventArgs.Empty });
                    Assert.Equal("数字输入输出", view.Text);
                }
            }
            finally
            {
                frmDeviceList.formlanguage = language;
            }
        }
    }
}
