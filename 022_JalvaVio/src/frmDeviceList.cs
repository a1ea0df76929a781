/*
 * Shows one shared device-picker dialog. GetInstance builds it on the first call and returns that
 * same form on later calls, and the private constructor leaves no other way to get one. Each load
 * applies the localization chosen by formlanguage and refills the list box from
 * DeviceConfig.Devices. Choosing a device closes the dialog and passes the device name to
 * MainFrameForm's shared instance.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using JalvaVio.Device;

namespace JalvaVio
{
    /// <summary>
    /// 设备列表：列出扫描到的所有设备，选中一个后打开该设备的工作区
    /// </summary>
    public partial class frmDeviceList : Form
    {
        /// <summary>
        /// 界面语言，"Chinese"或"English"，按系统的界面语言选择；各窗体加载时据此切换资源
        /// </summary>
        public static string formlanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? "Chinese" : "English";

        private static frmDeviceList _uniqueInstance; // 窗体唯一实例

        internal static frmDeviceList GetInstance()
        {
            if (_uniqueInstance == null)
            {
                _uniqueInstance = new frmDeviceList();
            }
            return _uniqueInstance;
        }

        private frmDeviceList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// If formlanguage holds any other value, SetLang is skipped and the designer's texts stay
        /// as they are.
        /// </summary>
        private void frmDeviceList_Load(object sender, EventArgs e)
        {
            if (formlanguage == "Chinese")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("zh-Hans", this, typeof(frmDeviceList));
            }
            else if (formlanguage == "English")
            {
                SeeSharpTools.JY.Localization.Localization.SetLang("en", this, typeof(frmDeviceList));
            }
            // The table scanned every card type once at start; each entry is "<SupportDeviceType>:<board>".
            listBoxDevices.Items.Clear();
            // The list is cleared first so a second load does not list names twice; names from
            // every device type are merged in dictionary order.
            foreach (var item in DeviceConfig.Devices)
            {
                foreach (var deviceName in item.Value.DeviceList)
                {
                    listBoxDevices.Items.Add(deviceName);
                }
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            string deviceName = listBoxDevices.SelectedItem as string;
            // btnOpen is the AcceptButton and also handles list double-clicks, so Enter with
            // nothing selected lands here and leaves the dialog open.
            if (deviceName == null)
                return;
            // The picker closes before the main frame is shown, so it is gone by the time the
            // device workspace opens.
            this.Close();
            MainFrameForm.GetInstance().ShowMainFrameForm(deviceName);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
