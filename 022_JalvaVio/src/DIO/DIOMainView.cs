/*
 * Shows one device's digital lines in two grids that share row order and column names. The upper
 * grid, dgvDIO_Config, sets each line's direction and whether its port takes part. The lower grid,
 * dgvDIO_IO, shows and sets output levels and displays input readings. The constructor creates DI
 * and DO task objects from the device configuration, and Load builds the L0–L7 image columns,
 * fills the rows and sets initial directions by simulating clicks. State lives in cell Tag values:
 * a direction on the config grid, and a level or NullCellTag on the IO grid. Start turns enabled
 * rows into task channels and writes the initial levels; a timer then polls inputs, each level
 * click rewrites all outputs while running, and Stop releases the channels and unlocks the config
 * grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SeeSharpTools.JY.GUI;
using WeifenLuo.WinFormsUI.Docking;
using System.Drawing;
using SeeSharpTools.JY.Localization;
using JalvaVio.Device;
using JalvaVio.CustomControl;
using JalvaVio.Properties;


namespace JalvaVio.DIO
{
    public partial class DIOMainView : DockContent
    {
        /// <summary>
        /// Fill_dgvDIO_Config writes these two texts into the last two cells of each dgvDIO_IO row,
        /// as the All1/All0 button captions.
        /// </summary>
        public static string All1_Text = "SetAllHigh";      // “将所有置为高”的按钮文本
        public static string All0_Text = "SetAllLow";       // “将所有置为低”的按钮文本
        /// <summary>
        /// Also used as a marker: a port name that contains "L" is a segmented row such as
        /// "Port0/L8:L15", so the click handlers act on every row of that port together. The L
        /// columns are named "L0" to "L7".
        /// </summary>
        private const string LHeaderText = "L";             // DataGridViewImageColumn列名头部的文本字符串
        private const string IN_PORT_NAME_PREFIX = "InputPort";    // 输入端口的列名前缀
        private const string OUT_PORT_NAME_PREFIX = "OutputPort";    // 输出端口的列名前缀
        /// <summary>
        /// GetPortLine and GetStartLine parse names by this prefix. "InputPort" and "OutputPort"
        /// both end in "Port", so names built with any of the three prefixes parse the same way.
        /// </summary>
        private const string PORT_NAME_PREFIX = "Port";             // 端口的列名前缀
        // 表格的每行设置一个AllI/AllO按钮，以下两个常量为按钮的显示文本
        private const string AllIn_Text = "SetAllInput";   // 每行里面AllI按钮显示的内容
        private const string AllOut_Text = "SetAllOutput"; // 每行里面AllO按钮显示的内容

        /// <summary>
        /// True when the device's DIOConfigType is CannotConfig. In that case Fill adds separate
        /// input and output rows, and user clicks on the config grid change nothing.
        /// </summary>
        private bool IsDIDOIndependent;      // 设备配置的DI口和DO口是否独立  
        /// <summary>
        /// Gates the writes in the output click handler and the reads on each timer tick. Only the
        /// last steps of Start set it to true.
        /// </summary>
        private bool _isRunning;    // 程序运行时为true，否则为false
        /// <summary>
        /// Also the number of lines per grid row: a port with 12 lines takes 12/8 rounded up, which
        /// is 2 rows.
        /// </summary>
        private int LineCount = 8; // LineCount = 8，dgvDIO_Config和dgvDIO_IO中的“L“的列数为8, 置为其他数会出现列的重叠
        /// <summary>
        /// Stored in the Tag of config cells for lines beyond a port's count, and of IO cells that
        /// may not be written. Start also passes it to RemoveChannel before it adds lines.
        /// </summary>
        private const int NullCellTag = -1;  // 若某个Line是可编程的，但是不想使其可编程，将其Tag设置为-1

        private string _deviceName = string.Empty;  // 从构造函数中传入的设备名称
        /// <summary>
        /// Key into DeviceConfig.Devices, parsed from the part of the device name before the first
        /// ':'.
        /// </summary>
        private JalvaVio.Device.SupportDeviceType _deviceType;
        /// <summary>
        /// Stays null when the device type has no DITaskType; every use checks for null first.
        /// </summary>
        private SPDITaskBase diTask;// 数字输入任务类
        /// <summary>
        /// Sized at Start to one bool per DI line, in diLineList order, and set to null when there
        /// are no input lines.
        /// </summary>
        private bool[] _diReadBuffer; // 数字输入读取数据的缓存
        /// <summary>
        /// Stays null when the device type has no DOTaskType.
        /// </summary>
        private SPDOTaskBase doTask; // 数字输出任务类类型

        bool distartflag = false;
        private const int DIOName = 0;          // 表格的第0列：DIO的名称（Port和Line）
        private const int DIOEnabled = 1;       // 表格的第1列：DIO配置是否可编程各个Line
        /// <summary>
        /// Both arrays start empty, so the first Init pass removes nothing; afterwards both hold
        /// "L0".."L7". Because the names are equal, the code can index a dgvDIO_IO cell with a
        /// dgvcDIO_Config_L name and the reverse.
        /// </summary>
        string[] dgvcDIO_Config_L = new string[] { };   // DataGridView的列名数组
        string[] dgvcDIO_IO_L = new string[] { };   // DataGridView的列名数组

        /// <summary>
        /// Signatures used with Control.Invoke, so a method can call itself again on the UI thread.
        /// </summary>
        private delegate void InvokeBoolCallback(bool[] bufferData);
        private delegate void InvokeControlEnabledCallback(Control objectControl, bool bEnabled);

        /// <summary>
        /// Expects a name whose part before the first ':' is a SupportDeviceType member; Enum.Parse
        /// throws otherwise. The same deviceID is passed to both task constructors.
        /// </summary>
        public DIOMainView(string deviceName)
        {
            InitializeComponent();

            _deviceName = deviceName;
            object deviceID;

            string[] devicestr = _deviceName.Split(':');
            _deviceType = (SupportDeviceType)Enum.Parse(typeof(SupportDeviceType), devicestr[0]);
            DeviceUltility.GetDeviceIDFromName(deviceName, out deviceID);
            // Either task may be left null here, depending on the configured types.
            if (DeviceConfig.Devices[_deviceType].DITaskType != null)
            {
                diTask = Activator.CreateInstance(DeviceConfig.Devices[_deviceType].DITaskType, deviceID) as SPDITaskBase;
            }
            if (DeviceConfig.Devices[_deviceType].DOTaskType != null)
            {
                doTask = Activator.CreateInstance(DeviceConfig.Devices[_deviceType].DOTaskType, deviceID) as SPDOTaskBase;
            }
            IsDIDOIndependent = (DeviceConfig.Devices[_deviceType].DIOConfigType == DIOConfigType.CannotConfig);
        }

        /// <summary>
        /// The order matters. The L columns must exist before Fill, which sets Tags by column name.
        /// The Tags must exist before the simulated clicks and the All1/All0 enabling read them.
        /// </summary>
        private void DIView_Load(object sender, EventArgs e)
        {
            Init_dgv_DIO_Config();
            Init_dgv_DIO_IO();

            // dgvDIO_IO中不应该显示ReadIn列（该列仅用于设备接口窗口dgvDIO_Config中）
            dgvDIO_IO.Columns.Remove(dgvcDIO_IO_ReadIn.Name);

            // 禁止显示的表格通过表头排序
            for (int i = 0; i < dgvDIO_Config.Columns.Count; i++)
            {
                // Sorting is blocked because the handlers pair the two grids' rows by index;
                // sorting one grid would break that pairing.
                dgvDIO_Config.Columns[i].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            }
            // 禁止显示的表格通过表头排序
            for (int i = 0; i < dgvDIO_IO.Columns.Count; i++)
            {
                dgvDIO_IO.Columns[i].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            }

            Fill_dgvDIO_Config();

            // 初始化dgvDIO_Config的Line按钮状态，模拟点击将相应的Line设置为“输出”状态
            if (!IsDIDOIndependent)
            {
                // A null sender gets past the CannotConfig guard in the click handler. With one DO
                // port configured by line, the first half of its lines are clicked one by one. For
                // DOLines[0]=32, i runs 0..15, which hits columns 2..9 of rows 0 and 1, and each
                // click toggles Input to Output.
                if ((DeviceConfig.Devices[_deviceType].DOLines.Length == 1) &&
                (DeviceConfig.Devices[_deviceType].DIOConfigType == DIOConfigType.ConfigByLine))
                {
                    //每个子设备只有一个DO口时，将前一半的Line切换为Output状态
                    for (int i = 0; i < DeviceConfig.Devices[_deviceType].DOLines[0] / 2; i++)
                    {
                        dgvDIO_Config_CellContentClick(null, new DataGridViewCellEventArgs(2 + i % LineCount, i / LineCount));
                    }
                }
                else
                {
                    // Column 2+8+1=11 is AllO (Port, Enabled, L0..L7, AllI, AllO), so this acts
                    // like pressing AllO on row 0. If row 0 is segmented, all rows of port 0
                    // change.
                    dgvDIO_Config_CellContentClick(null, new DataGridViewCellEventArgs(2 + LineCount + 1, 0));//模拟单击合一端口来确定初始选中的L口状态。
                }
            }

            // 根据当前窗体的尺寸调整表格中的列宽
            dgvDIO_Config_SizeChanged(dgvDIO_Config, null);
            // Both sizing handlers use only sender, so null event args are enough.
            dgvDIO_IO_SizeChanged(dgvDIO_IO, null);

            // A row's All1 and All0 buttons are enabled only when at least one of its config lines
            // is Output. The same scan runs again after each config click.
            for (int i = 0; i < dgvDIO_IO.RowCount; i++)
            {
                bool isOut = false;
                for (int j = 0; j < LineCount; j++)
                {
                    if (Convert.ToInt32(dgvDIO_Config.Rows[i].Cells[dgvcDIO_IO_L[j]].Tag) == (int)DIODirection.Output)
                    {
                        isOut = true;
                        break;
                    }
                }
                (dgvDIO_IO.Rows[i].Cells[dgvcDIO_IO_All0.Name] as DataGridViewDisableButtonCell).Enabled = isOut;
                (dgvDIO_IO.Rows[i].Cells[dgvcDIO_IO_All1.Name] as DataGridViewDisableButtonCell).Enabled = isOut;

            }
            // Any value other than "Chinese" or "English" leaves the texts that
            // InitializeComponent applied from resources.
            if (frmDeviceList.formlanguage == "Chinese")
            {
                Localization.SetLang("zh-Hans", this, typeof(DIOMainView));    // 设置指定语言
            }
            if (frmDeviceList.formlanguage == "English")
            {
                Localization.SetLang("en", this, typeof(DIOMainView));    // 设置指定语言
            }
        }

        /// <summary>
        /// 调整DataGridView中的列宽
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvDIO_Config_SizeChanged(object sender, EventArgs e)
        {
            // Width shares: 0.2 for the name, 0.1 for Enabled, 0.05 for each L column, and 0.13
            // each for AllI and AllO. Index 11 exists only after Init_dgv_DIO_Config has inserted
            // the L columns; if the event fires earlier, the indexing throws and the empty catch
            // ignores it.
            try
            {
                DataGridView dataGridView = (DataGridView)sender;
                // 根据控件的宽度调整列的宽度
                dataGridView.Columns[0].Width = HelperUtils.Factor(dataGridView.Width, 0.2);//DIO名称
                dataGridView.Columns[1].Width = HelperUtils.Factor(dataGridView.Width, 0.1);//是否可编程
                dataGridView.Columns[2].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L1
                dataGridView.Columns[3].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L2
                dataGridView.Columns[4].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L3
                dataGridView.Columns[5].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L4
                dataGridView.Columns[6].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L5
                dataGridView.Columns[7].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L6
                dataGridView.Columns[8].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L7
                dataGridView.Columns[9].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L8
                dataGridView.Columns[10].Width = HelperUtils.Factor(dataGridView.Width, 0.13);//AllIn
                dataGridView.Columns[11].Width = HelperUtils.Factor(dataGridView.Width, 0.13);//AllOut
            }
            catch
            { } // keep silent
        }
        private void dgvDIO_IO_SizeChanged(object sender, EventArgs e)
        {
            // Layout after Load: 0 is the name, 1..8 are L0..L7, 9 is All1 and 10 is All0, since
            // ReadIn has been removed. Errors are handled the same way as in the config handler.
            try
            {
                DataGridView dataGridView = (DataGridView)sender;
                // 根据控件的宽度调整列的宽度
                dataGridView.Columns[0].Width = HelperUtils.Factor(dataGridView.Width, 0.3);//DIO名称
                dataGridView.Columns[1].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L1
                dataGridView.Columns[2].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L2
                dataGridView.Columns[3].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L3
                dataGridView.Columns[4].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L4
                dataGridView.Columns[5].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L5
                dataGridView.Columns[6].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L6
                dataGridView.Columns[7].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L7
                dataGridView.Columns[8].Width = HelperUtils.Factor(dataGridView.Width, 0.05);//L8
                dataGridView.Columns[9].Width = HelperUtils.Factor(dataGridView.Width, 0.17);//AllIn
                dataGridView.Columns[10].Width = HelperUtils.Factor(dataGridView.Width, 0.17);//AllOut
            }
            catch
            { } // keep silent
        }
        /// <summary>
        /// dgvDIO_Config单元格的值改变后，立刻触发CellValueChanged事件响应：在dgvDIO_Config点击单元格时
        /// 如果是DataGridViewButtonColumn，直接得到触发CellValueChanged的结果
        /// 如果不是DataGridViewButtonColumn，需要再点击dgvDIO_Config的单个表格外区域，才触发事件
        /// 用dgvDIO_Config_CellContentClick事件进行按钮状态的切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvDIO_Config_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks carry RowIndex -1 and change nothing.
            if (e.RowIndex == -1) return;
            // User clicks on a CannotConfig device are ignored, while the simulated clicks from
            // Load (sender null) still apply.
            if (sender != null && DeviceConfig.Devices[_deviceType].DIOConfigType == DIOConfigType.CannotConfig)
            {
                return;
            }
            if (dgvDIO_Config.Columns[e.ColumnIndex] == dgvcDIO_Config_Enabled)
            {
                //如果点击了CheckBox，手动提交结果
                DataGridViewCell cell = dgvDIO_Config.Rows[e.RowIndex].Cells[dgvcDIO_Config_Enabled.Name];
                // Committing at once makes Value hold the new check state, which
                // GetDIOLinesAndValue reads when Start collects enabled rows.
                if (cell.FormattedValue != cell.EditedFormattedValue)  //如果点击单元格的初始值和点击后的结果不同
                    dgvDIO_Config.CommitEdit(DataGridViewDataErrorContexts.Commit);//提交
            }

            // AllI sets every existing line of the chosen rows to Input and AllO sets them to
            // Output. Lines tagged NullCellTag keep their tag and image.
            if (dgvDIO_Config.Columns[e.ColumnIndex].Name == dgvcDIO_Config_AllI.Name ||
                dgvDIO_Config.Columns[e.ColumnIndex].Name == dgvcDIO_Config_AllO.Name)
            {
                //dgvDIO_Config的每行AllI或者AllO按钮按下
                int dioConfig = dgvDIO_Config.Columns[e.ColumnIndex].Name == dgvcDIO_Config_AllO.Name ?
                                    (int)DIODirection.Output : (int)DIODirection.Input;
                // After AllI the IO cells of those lines are tagged NullCellTag, so they cannot be
                // switched or written.
                int dioStatus = dgvDIO_Config.Columns[e.ColumnIndex].Name == dgvcDIO_Config_AllO.Name ?
                    (int)DIODStatus.LowLevel : NullCellTag;
                Bitmap dioStatusBitmapConfig = dgvDIO_Config.Columns[e.ColumnIndex].Name == dgvcDIO_Config_AllO.Name ?
                    Resources.DIOStatus1_2 : Resources.DIOStatus1_1;
                Bitmap dioStatusBitmapData = dgvDIO_Config.Columns[e.ColumnIndex].Name == dgvcDIO_Config_AllO.Name ?
                                Resources.DIOStatus1_6 : Resources._null;

                // Segmented rows contain "L", so every row whose parsed port number matches the
                // clicked one is collected. A plain "Port1" row changes alone. Example: a 12-line
                // port gives rows "Port0/L0:L7" and "Port0/L8:L15", and AllO on either row sets
                // both.
                string portName = (string)dgvDIO_Config.Rows[e.RowIndex].Cells[DIOName].Value;
                int clickedPort, portOrder, lineCnt;
                List<int> lineSelectedIndex = new List<int>();
                if (portName.Contains(LHeaderText))
                {
                    GetPortLine(portName, out clickedPort, out lineCnt);
                    for (int i = 0; i < dgvDIO_Config.Rows.Count; i++)
                    {
                        portName = (string)dgvDIO_Config.Rows[i].Cells[DIOName].Value;
                        GetPortLine(portName, out portOrder, out lineCnt);
                        if (portOrder == clickedPort)
                        {
                            lineSelectedIndex.Add(i);
                        }
                    }
                }
                else
                {
                    lineSelectedIndex.Add(e.RowIndex);
                }

                foreach (int i in lineSelectedIndex)
                {
                    for (int j = 0; j < dgvcDIO_Config_L.Length; j++)
                    {
                        // Comparing as text works whether Tag holds an int or a string.
                        if (dgvDIO_Config.Rows[i].Cells[dgvcDIO_Config_L[j]].Tag.ToString() != NullCellTag.ToString())
                        {
                            dgvDIO_Config.Rows[i].Cells[dgvcDIO_Config_L[j]].Tag = dioConfig;   // 设置Tag
                            dgvDIO_Config.Rows[i].Cells[dgvcDIO_Config_L[j]].Value = dioStatusBitmapConfig;
                            // A config column name indexes the IO grid here; this works because
                            // both arrays hold the same names.
                            dgvDIO_IO.Rows[i].Cells[dgvcDIO_Config_L[j]].Tag = dioStatus;   // 设置Tag
                            dgvDIO_IO.Rows[i].Cells[dgvcDIO_Config_L[j]].Value = dioStatusBitmapData;
                        }
                    }
                }
            }

            else if (Array.LastIndexOf(dgvcDIO_Config_L, dgvDIO_Config.Columns[e.ColumnIndex].Name) >= 0)
            {
                //dgvDIO_Config的每行L1-L8按钮按下
                if (DeviceConfig.Devices[_deviceType].DIOConfigType == DIOConfigType.ConfigByLine)
                {
                    // Per-line toggle: Output becomes Input and any other tag becomes Output.
                    // Config column c maps to IO column c-1, because the config grid has the extra
                    // Enabled column before L0.
                    if (Convert.ToInt32(dgvDIO_Config.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag) == (int)DIODirection.Output)
                    {
                        //由“输出”切换为“输入”状态
                        dgvDIO_Config.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag = (int)DIODirection.Input;
                        dgvDIO_Config.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.DIOStatus1_1;
                        // 关闭相应的dgvDIO_IO行列，禁止可能自动触发的数字输出
                        dgvDIO_IO.Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Tag = NullCellTag;
                        dgvDIO_IO.Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Value = Resources._null;
                    }
                    else
                    {
                        //由“输入”切换为“输出”状态
                        dgvDIO_Config.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag = (int)DIODirection.Output;
                        dgvDIO_Config.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = Resources.DIOStatus1_2;
                        // 相应的dgvDIO_IO行列置为输出低电平
                        dgvDIO_IO.Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Tag = (int)DIODStatus.LowLevel;
                        dgvDIO_IO.Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Value = Resources.DIOStatus1_6;
                    }

                }
                else
                {
                    // Port-wide toggle: the clicked cell decides the direction for the whole port,
                    // with Input becoming Output and anything else becoming Input. Every changed
                    // IO cell gets LowLevel either way, with image DIOStatus1_6 for Output and
                    // _null for Input.
                    int dioConfig = Convert.ToInt32(dgvDIO_Config.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag) == (int)DIODirection.Input ? (int)DIODirection.Output : (int)DIODirection.Input;
                    int dioStatus = (int)DIODStatus.LowLevel;
                    Bitmap dioStatusBitmapConfig = Convert.ToInt32(dgvDIO_Config.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag) == (int)DIODirection.Input ? Resources.DIOStatus1_2 : Resources.DIOStatus1_1;
                    Bitmap dioStatusBitmapData = Convert.ToInt32(dgvDIO_Config.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag) == (int)DIODirection.Input ? Resources.DIOStatus1_6 : Resources._null;

                    string portName = (string)dgvDIO_Config.Rows[e.RowIndex].Cells[DIOName].Value;
                    int clickedPort, portOrder, lineCnt;
                    List<int> lineSelectedIndex = new List<int>();
                    if (portName.Contains(LHeaderText))
                    {
                        GetPortLine(portName, out clickedPort, out lineCnt);
                        for (int i = 0; i < dgvDIO_Config.Rows.Count; i++)
                        {
                            portName = (string)dgvDIO_Config.Rows[i].Cells[DIOName].Value;
                            GetPortLine(portName, out portOrder, out lineCnt);
                            if (portOrder == clickedPort)
                            {
                                lineSelectedIndex.Add(i);
                            }
                        }
                    }
                    else
                    {
                        lineSelectedIndex.Add(e.RowIndex);
                    }

                    foreach (int i in lineSelectedIndex)
                    {
                        for (int j = 0; j < dgvcDIO_Config_L.Length; j++)
                        {
                            if (dgvDIO_Config.Rows[i].Cells[dgvcDIO_Config_L[j]].Tag.ToString() != NullCellTag.ToString())
                            {
                                dgvDIO_Config.Rows[i].Cells[dgvcDIO_Config_L[j]].Tag = dioConfig;   // 设置Tag
                                dgvDIO_Config.Rows[i].Cells[dgvcDIO_Config_L[j]].Value = dioStatusBitmapConfig;
                                dgvDIO_IO.Rows[i].Cells[dgvcDIO_Config_L[j]].Tag = dioStatus;   // 设置Tag
                                dgvDIO_IO.Rows[i].Cells[dgvcDIO_Config_L[j]].Value = dioStatusBitmapData;
                            }
                        }
                    }
                }
            }

            // Recomputed after every change so the All1/All0 buttons follow the current
            // directions.
            for (int i = 0; i < dgvDIO_IO.RowCount; i++)
            {
                bool isOut = false;
                for (int j = 0; j < LineCount; j++)
                {
                    if (Convert.ToInt32(dgvDIO_Config.Rows[i].Cells[dgvcDIO_IO_L[j]].Tag) == (int)DIODirection.Output)
                    {
                        isOut = true;
                        break;
                    }
                }
                (dgvDIO_IO.Rows[i].Cells[dgvcDIO_IO_All0.Name] as DataGridViewDisableButtonCell).Enabled = isOut;
                (dgvDIO_IO.Rows[i].Cells[dgvcDIO_IO_All1.Name] as DataGridViewDisableButtonCell).Enabled = isOut;

            }
        }

        /// <summary>
        /// dgvDIO_IO的“All_1”和”All_0“全部设置为高低按钮点击，更新表格显示，并执行相应的输出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvDIO_Output_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // If the current cell is a disabled custom button, the click ends here; header clicks
            // end just after.
            try
            {
                DataGridViewDisableButtonCell cell = dgvDIO_IO.CurrentCell as DataGridViewDisableButtonCell;
                if (cell != null)
                {
                    //单元格为自定义按钮
                    if (!cell.Enabled) return;//当前行全为输入，禁用行
                }

                if (e.RowIndex == -1) return;
                int tag;
                bool isDigitalWritten = false;
                // All1 and All0 touch only IO cells tagged HighLevel or LowLevel, so cells tagged
                // NullCellTag are left alone.
                if (dgvDIO_IO.Columns[e.ColumnIndex].Name == dgvcDIO_IO_All1.Name)
                {
                    //按下”全部为高“按钮时执行
                    for (int j = 0; j < dgvcDIO_IO_L.Length; j++)
                    {
                        tag = Convert.ToInt32(dgvDIO_IO.Rows[e.RowIndex].Cells[dgvcDIO_IO_L[j]].Tag);
                        if (tag == (int)DIODStatus.HighLevel || tag == (int)DIODStatus.LowLevel)
                        {
                            dgvDIO_IO.Rows[e.RowIndex].Cells[dgvcDIO_IO_L[j]].Tag = (int)DIODStatus.HighLevel;
                            dgvDIO_IO.Rows[e.RowIndex].Cells[dgvcDIO_IO_L[j]].Value = Resources.DIOStatus1_5;//像素亮
                        }
                    }
                    isDigitalWritten = true;
                }
                else if (dgvDIO_IO.Columns[e.ColumnIndex].Name == dgvcDIO_IO_All0.Name)
                {
                    //按下”全部为低“按钮时执行
                    for (int j = 0; j < dgvcDIO_IO_L.Length; j++)
                    {
                        tag = Convert.ToInt32(dgvDIO_IO.Rows[e.RowIndex].Cells[dgvcDIO_IO_L[j]].Tag);
                        if (tag == (int)DIODStatus.HighLevel || tag == (int)DIODStatus.LowLevel)
                        {
                            dgvDIO_IO.Rows[e.RowIndex].Cells[dgvcDIO_IO_L[j]].Tag = (int)DIODStatus.LowLevel;
                            dgvDIO_IO.Rows[e.RowIndex].Cells[dgvcDIO_IO_L[j]].Value = Resources.DIOStatus1_6;
                        }
                    }
                    isDigitalWritten = true;
                }
                else if (Array.LastIndexOf(dgvcDIO_IO_L, dgvDIO_IO.Columns[e.ColumnIndex].Name) >= 0)
                {
                    //按下L1-L8按钮时执行
                    //只有 Config 为 Output 的 L 窗口才能变化
                    if (Convert.ToInt32(dgvDIO_Config.Rows[e.RowIndex].Cells[dgvcDIO_Config_L[Array.LastIndexOf(dgvcDIO_IO_L, dgvDIO_IO.Columns[e.ColumnIndex].Name)]].Tag) ==
                            (int)DIODirection.Output)
                    {
                        tag = Convert.ToInt32(dgvDIO_IO.Rows[e.RowIndex].Cells[dgvDIO_IO.Columns[e.ColumnIndex].Name].Tag);
                        if (tag == (int)DIODStatus.LowLevel)
                        {
                            //每点击一次tag数值异或1（3->2  2->3）
                            dgvDIO_IO.Rows[e.RowIndex].Cells[dgvDIO_IO.Columns[e.ColumnIndex].Name].Tag = (int)DIODStatus.HighLevel;
                            dgvDIO_IO.Rows[e.RowIndex].Cells[dgvDIO_IO.Columns[e.ColumnIndex].Name].Value = Resources.DIOStatus1_5;
                        }
                        else
                        {
                            dgvDIO_IO.Rows[e.RowIndex].Cells[dgvDIO_IO.Columns[e.ColumnIndex].Name].Tag = (int)DIODStatus.LowLevel;
                            dgvDIO_IO.Rows[e.RowIndex].Cells[dgvDIO_IO.Columns[e.ColumnIndex].Name].Value = Resources.DIOStatus1_6;
                        }

                        isDigitalWritten = true;
                    }

                }
                else if (dgvDIO_IO.Columns[e.ColumnIndex].Name == dgvcDIO_IO_ReadIn.Name)
                {
                    // 执行读数字输入的操作，点击ReadIn按钮读取数据
                    if (diTask != null && _isRunning && _diReadBuffer != null)
                    {
                        diTask.ReadSinglePoint(ref _diReadBuffer);
                        ShowDIReadDataByPoint(_diReadBuffer);
                    }
                }
                /// 给采集卡写数据
                if (isDigitalWritten && doTask != null && _isRunning)
                {
                    bool[] writeBuffer = null;
                    List<DIOPortLine> diLineList;
                    List<DIOPortLine> doLineList;
                    GetDIOLinesAndValue(out writeBuffer, out diLineList, out doLineList);
                    if (doLineList.Count > 0)
                    {
                        doTask.WriteSinglePoint(writeBuffer);
                    }
                }
            }
            catch (Exception)
            { } // keep silent
        }

        #region Buttons Event

        private void btnDigitalIOStop_Click(object sender, EventArgs e)
        {
            try
            {
                // Each task's stop releases what it holds, so the next Start can add the lines
                // again. With _isRunning false, clicks and timer ticks no longer read or write.
                tmrDigitalIn.Enabled = false;
                diTask?.stop();
                doTask?.stop();
                _isRunning = false;
                // Re-enables the config grid and the Start button so directions can be edited
                // before the next Start.
                SetViewEnabled(enumOPType.Stop);
            }
            catch (Exception)
            { } // keep silent
        }

        private void btnDigitalIOStart_Click(object sender, EventArgs e)
        {
            //先把所有的选中状态清除
            dgvDIO_IO.ClearSelection();
            List<DIOPortLine> diLineList;
            List<DIOPortLine> doLineList;
            bool[] writeBuffer = null;
            // Only enabled rows count: their Input lines go to the DI list, their Output lines to
            // the DO list, and the High/Low levels of those output lines to writeBuffer.
            GetDIOLinesAndValue(out writeBuffer, out diLineList, out doLineList);

            // 先判断是否正确配置了，如果没有DI/DO端口，禁止启动后续线程
            if ((diLineList.Count == 0) && (doLineList.Count == 0))
            {
                // Returns before any task is touched, so _isRunning stays false.
                MessageBox.Show("Please select DIO port or line before starting.");
                return;
            }

            // 点击开始按钮后，表格添加设置的通道
            if ((diTask != null) && diLineList.Count > 0)
            {
                diTask.RemoveChannel(NullCellTag);
                for (int i = 0; i < diLineList.Count; i++)
                {
                    if (DeviceConfig.Devices[_deviceType].DIOConfigType == DIOConfigType.ConfigByLine)
                    {
                        //NI的DIO配置为单行输出模式
                        if (diLineList[i].RowIndex == 0)
                        {
                            diTask.AddChannel(diLineList[i].PortNum, diLineList[i].LineNum);
                        }
                        else if (diLineList[i].RowIndex == 1)
                        {
                            diTask.AddChannel(diLineList[i].PortNum, diLineList[i].LineNum + 8);
                        }
                        else if (diLineList[i].RowIndex == 2)
                        {
                            diTask.AddChannel(diLineList[i].PortNum, diLineList[i].LineNum + 16);
                        }
                        else
                        {
                            diTask.AddChannel(diLineList[i].PortNum, diLineList[i].LineNum + 24);
                        }
                    }
                    else
                    {
                        diTask.AddChannel(diLineList[i].PortNum, diLineList[i].LineNum + GetStartLine(diLineList[i].RowIndex));
                    }
                }
                // ReadSinglePoint fills this buffer, and ShowDIReadDataByPoint pairs entry k with
                // diLineList[k].
                _diReadBuffer = new bool[diLineList.Count];// 设置数据读取的存储区
            }
            else
            {
                // Null makes the timer skip reading when no input lines are configured.
                _diReadBuffer = null;
            }
            if (doTask != null && doLineList.Count > 0)
            {
                doTask.RemoveChannel(NullCellTag);
                for (int i = 0; i < doLineList.Count; i++)
                {
                    if (DeviceConfig.Devices[_deviceType].DIOConfigType == DIOConfigType.ConfigByLine)
                    {
                        //NI的DIO配置为单行输出模式
                        if (doLineList[i].RowIndex == 0)
                        {
                            doTask.AddChannel(doLineList[i].PortNum, doLineList[i].LineNum);
                        }
                        else if (doLineList[i].RowIndex == 1)
                        {
                            doTask.AddChannel(doLineList[i].PortNum, doLineList[i].LineNum + 8);
                        }
                        else if (doLineList[i].RowIndex == 2)
                        {
                            doTask.AddChannel(doLineList[i].PortNum, doLineList[i].LineNum + 16);
                        }
                        else
                        {
                            doTask.AddChannel(doLineList[i].PortNum, doLineList[i].LineNum + 24);
                        }
                    }
                    else
                    {
                        doTask.AddChannel(doLineList[i].PortNum, doLineList[i].LineNum + GetStartLine(doLineList[i].RowIndex));
                    }
                }
                // The initial levels are written as soon as the channels are added; buffer entries
                // follow doLineList order.
                doTask.WriteSinglePoint(writeBuffer);
            }

            // 更新表格显示
            dgvDIO_IO.Refresh();
            _isRunning = true;
            // The timer runs only when a DI task exists. The designer sets no Interval, so the
            // Timer's default applies.
            tmrDigitalIn.Enabled = diTask != null;
            SetViewEnabled(enumOPType.Start);
        }

        /// <summary>
        /// 显示数字输入读取的点数据
        /// </summary>
        /// <param name="readData"></param>
        private void ShowDIReadDataByPoint(bool[] readData)
        {
            // When called off the UI thread, the method runs itself again through Invoke.
            try
            {
                if (dgvDIO_IO.InvokeRequired)
                {
                    dgvDIO_IO.Invoke(new InvokeBoolCallback(ShowDIReadDataByPoint), readData);
                }
                else
                {
                    //获取列表，刷新相应的Line状态
                    List<DIOPortLine> diLineList;
                    List<DIOPortLine> doLineList;
                    bool[] writeBuffer;
                    // diLineList is rebuilt from the grids, which yields the same order Start
                    // used. The config grid stays disabled while running, so directions cannot
                    // change in between.
                    GetDIOLinesAndValue(out writeBuffer, out diLineList, out doLineList);

                    int index;
                    // The shorter of the two lengths bounds the loop, so neither array is overrun.
                    int readLength = Math.Min(readData.Length, diLineList.Count); // 有些数据未被选中不会被读取出来，值为0
                    for (index = 0; index < readLength; index++)
                    {
                        if (!readData[index])
                        {
                            // These Tags are the strings "0" and "1", not DIODStatus values. A
                            // false reading gets image DIOStatus1_4 and a true reading gets
                            // DIOStatus1_3.
                            dgvDIO_IO.Rows[diLineList[index].RowIndex].Cells[dgvcDIO_IO_L[diLineList[index].LineNum]].Tag = "0";
                            dgvDIO_IO.Rows[diLineList[index].RowIndex].Cells[dgvcDIO_IO_L[diLineList[index].LineNum]].Value = Resources.DIOStatus1_4;
                        }
                        else
                        {
                            dgvDIO_IO.Rows[diLineList[index].RowIndex].Cells[dgvcDIO_IO_L[diLineList[index].LineNum]].Tag = "1";
                            dgvDIO_IO.Rows[diLineList[index].RowIndex].Cells[dgvcDIO_IO_L[diLineList[index].LineNum]].Value = Resources.DIOStatus1_3;
                        }
                    }
                }
            }
            catch (Exception)
            { } // keep silent
        }

        #endregion

        /// <summary>
        ///获取需要输入和输出的DIO列表
        /// </summary>
        /// <param name="writeBuffer">需要输出的数据</param>
        /// <param name="diLineList">需要输入的列表</param>
        /// <param name="doLineList">需要输出的列表</param>
        private void GetDIOLinesAndValue(out bool[] writeBuffer, out List<DIOPortLine> diLineList, out List<DIOPortLine> doLineList)
        {
            // rowIndex counts every config row, enabled or not, so it is also the dgvDIO_IO row
            // index. Lines are visited row by row from L0 to L7, which fixes the order of both
            // lists and of writeBuffer.
            int rowIndex = 0;
            int writeBufferIndex = 0;
            diLineList = new List<DIOPortLine>();
            doLineList = new List<DIOPortLine>();
            List<bool> data = new List<bool>();
            foreach (DataGridViewRow row in dgvDIO_Config.Rows)
            {
                // Enabled holds a bool, whose ToString gives "True" or "False", hence the
                // lowercase compare.
                if (row.Cells[DIOEnabled].Value.ToString().ToLower().Equals("true"))
                {
                    int portOrder = -1;
                    int lineCnt;
                    GetPortLine((string)row.Cells[DIOName].Value, out portOrder, out lineCnt);

                    for (int lineNum = 0; lineNum < LineCount; lineNum++)
                    {
                        // Each Output line is added to doLineList, but a value goes into data only
                        // when its IO tag is HighLevel or LowLevel. The IO cell is read by
                        // position 1+lineNum, because the IO grid's L columns occupy positions
                        // 1..8.
                        if (Convert.ToInt32(row.Cells[dgvcDIO_Config_L[lineNum]].Tag) == (int)DIODirection.Output)
                        {
                            if (Convert.ToInt32(dgvDIO_IO.Rows[rowIndex].Cells[1 + lineNum].Tag) == (int)DIODStatus.HighLevel)
                            {
                                data.Add(true);
                                writeBufferIndex++;
                            }
                            else if (Convert.ToInt32(dgvDIO_IO.Rows[rowIndex].Cells[1 + lineNum].Tag) == (int)DIODStatus.LowLevel)
                            {
                                data.Add(false);
                                writeBufferIndex++;
                            }
                            doLineList.Add(new DIOPortLine() { PortNum = portOrder, LineNum = lineNum, RowIndex = rowIndex });
                        }
                        else if (Convert.ToInt32(row.Cells[dgvcDIO_Config_L[lineNum]].Tag) == (int)DIODirection.Input)
                        {
                            diLineList.Add(new DIOPortLine() { PortNum = portOrder, LineNum = lineNum, RowIndex = rowIndex });
                        }
                    }
                }
                rowIndex++;
            }
            writeBuffer = data.ToArray();
        }

        /// <summary>
        /// Each tick reads one sample from all DI channels and repaints them. The checks let
        /// nothing be read after Stop or before Start has set up the buffer.
        /// </summary>
        private void tmrDigitalIn_Tick(object sender, EventArgs e)
        {
            if ((diTask != null) && _isRunning && _diReadBuffer != null)
            {
                diTask.ReadSinglePoint(ref _diReadBuffer);
                ShowDIReadDataByPoint(_diReadBuffer);
            }
        }

        #region 初始化DataGridView

        // 初始化移除未指定类型的列
        /// <summary>
        /// dgvDIO_Config初始化（LineCount个Line列）
        /// </summary>
        private void Init_dgv_DIO_Config()
        {
            // Removes columns left by an earlier call, then inserts L0..L7 at positions 2..9,
            // between Enabled and AllI. Fill relies on this layout when it builds objsConfig[2+k].
            for (int i = 0; i < dgvcDIO_Config_L.Length; i++)
            {
                dgvDIO_Config.Columns.Remove(dgvcDIO_Config_L[i]);
            }
            dgvcDIO_Config_L = null;
            dgvcDIO_Config_L = new string[LineCount];
            for (int c = 0; c < LineCount; c++)
            {
                DataGridViewImageColumn icn = new DataGridViewImageColumn()
                {
                    Name = LHeaderText + c.ToString(),
                    HeaderText = LHeaderText + c.ToString(),
                    DataPropertyName = LHeaderText + c.ToString(),
                    Width = 23,
                    Resizable = DataGridViewTriState.False
                };
                dgvDIO_Config.Columns.Insert(c + 2, icn);
                dgvcDIO_Config_L[c] = icn.Name;
            }
        }

        /// <summary>
        /// dgvDIO_IO初始化（LineCount个Line列）
        /// </summary>
        private void Init_dgv_DIO_IO()
        {
            // The IO grid's L columns go to positions 1..8, right after the name column. Fill
            // writes objsDIOData[1+k] and GetDIOLinesAndValue reads Cells[1+lineNum] against this
            // layout.
            for (int i = 0; i < dgvcDIO_IO_L.Length; i++)
            {
                dgvDIO_IO.Columns.Remove(dgvcDIO_IO_L[i]);
            }
            dgvcDIO_IO_L = null;
            dgvcDIO_IO_L = new string[LineCount];
            for (int c = 0; c < LineCount; c++)
            {
                DataGridViewImageColumn icn = new DataGridViewImageColumn()
                {
                    Name = LHeaderText + c.ToString(),
                    HeaderText = LHeaderText + c.ToString(),
                    DataPropertyName = LHeaderText + c.ToString(),
                    Width = 23,
                    Resizable = DataGridViewTriState.False
                };
                dgvDIO_IO.Columns.Insert(c + 1, icn);
                dgvcDIO_IO_L[c] = icn.Name;
            }
        }

        /// <summary>
        /// 初始化DataGridView
        /// </summary>
        private void Init_dgv()
        {
            // Runs the same column setup as the first steps of DIView_Load.
            Init_dgv_DIO_Config();
            Init_dgv_DIO_IO();
            // dgvDIO_IO中不应该显示ReadIn列（该列仅用于设备接口窗口dgvDIO_Config中）
            dgvDIO_IO.Columns.Remove(dgvcDIO_IO_ReadIn.Name);

            // 禁止显示的表格通过表头排序
            for (int i = 0; i < dgvDIO_Config.Columns.Count; i++)
            {
                dgvDIO_Config.Columns[i].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            }
            // 禁止显示的表格通过表头排序
            for (int i = 0; i < dgvDIO_IO.Columns.Count; i++)
            {
                dgvDIO_IO.Columns[i].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            }
        }

        #endregion



        #region 界面交互逻辑

        /// <summary>
        /// 运行过程中，DI设置界面不可操作；设置界面可用时，DI界面不可操作
        /// </summary>
        /// <param name="opType"></param>
        private void SetViewEnabled(enumOPType opType)
        {
            // Start locks the config grid so directions cannot change under running tasks; the IO
            // grid stays usable for writing levels. Stop reverses all three settings.
            switch (opType)
            {
                case enumOPType.Start:
                    InvokeControlEnabled(this.btnDigitalIOStart, false);
                    InvokeControlEnabled(this.btnDigitalIOStop, true);
                    InvokeControlEnabled(this.dgvDIO_Config, false);
                    break;
                case enumOPType.Stop:
                    InvokeControlEnabled(this.btnDigitalIOStart, true);
                    InvokeControlEnabled(this.btnDigitalIOStop, false);
                    InvokeControlEnabled(this.dgvDIO_Config, true);
                    break;
            }
        }

        /// <summary>
        /// 控件跨线程操作安全修改控件状态
        /// </summary>
        /// <param name="objectControl">界面控件</param>
        /// <param name="bEnabled">要设置的功能状态?</param>
        private void InvokeControlEnabled(Control objectControl, bool bEnabled)
        {
            // Marshals to the control's thread when needed, then sets Enabled there.
            if (objectControl.InvokeRequired)
            {
                objectControl.Invoke(new InvokeControlEnabledCallback(InvokeControlEnabled), objectControl, bEnabled);
            }
            else
            {
                objectControl.Enabled = bEnabled;
            }
        }

        /// <summary>
        /// 设置数据表单
        /// </summary>
        private void Fill_dgvDIO_Config()
        {
            // rowIndex starts at -1 and is increased after each Add, so it always points at the
            // row just added to both grids.
            int rowIndex = -1;
            for (int i = 0; i < DeviceConfig.Devices[_deviceType].DILines.Length; i++)
            {
                // Rows per port are the line count divided by LineCount, rounded up: 12 lines give
                // 1 + 1 = 2 rows.
                int lineRow = DeviceConfig.Devices[_deviceType].DILines[i] / LineCount;
                lineRow += (DeviceConfig.Devices[_deviceType].DILines[i] % LineCount) > 0 ? 1 : 0;
                for (int j = 0; j < lineRow; j++)
                {
                    object[] objsConfig = null;
                    objsConfig = new object[4 + LineCount]; // dgvDIO_Config 2+LineCount+2列组成Cells
                    // dgvDIO_IO 1+LineCount+2扩展列组成Cells，其中1为名称列，2为All1/
                    object[] objsDIOData = new object[3 + LineCount];    // All0按钮，
                    // Each IO row has a name cell, LineCount line cells and then the All1/All0
                    // captions.
                    objsDIOData[1 + LineCount] = All1_Text;
                    objsDIOData[1 + LineCount + 1] = All0_Text;
                    if (lineRow > 1)
                    {
                        // With i=0 and j=1 the name is "Port0/L8:L15". Every segment's name spans
                        // eight lines, even when the port has fewer.
                        objsConfig[0] = string.Format("{0}{1}/L{2}:L{3}", IsDIDOIndependent ? IN_PORT_NAME_PREFIX : PORT_NAME_PREFIX, i, j * LineCount, (j * LineCount) + LineCount - 1); //名称列
                    }
                    else
                    {
                        objsConfig[0] = (IsDIDOIndependent ? IN_PORT_NAME_PREFIX : PORT_NAME_PREFIX) + i; //名称列
                    }
                    objsDIOData[0] = objsConfig[0];

                    // Input-port rows start unchecked, so Start ignores them until the user ticks
                    // Enabled.
                    objsConfig[1] = false; // Enabled列
                    for (int k = 0; k < LineCount; k++)
                    {
                        // Line positions at or beyond the port's count show _null and are tagged
                        // NullCellTag below.
                        if ((k + j * LineCount) < DeviceConfig.Devices[_deviceType].DILines[i])
                        {
                            objsConfig[2 + k] = Resources.DIOStatus1_1; // L1开始的各个列
                        }
                        else
                        {
                            objsConfig[2 + k] = Resources._null;
                        }


                        objsDIOData[1 + k] = Resources._null;
                    }

                    objsConfig[2 + LineCount] = AllIn_Text; // AllI列           
                    objsConfig[2 + LineCount + 1] = AllOut_Text;// AllO列

                    dgvDIO_Config.Rows.Add(objsConfig);
                    dgvDIO_IO.Rows.Add(objsDIOData);
                    rowIndex += 1;
                    for (int k = 0; k < LineCount; k++)
                    {
                        //将窗体线赋值，Input代表数字输入，NullCellTag为不可编程
                        if ((k + j * LineCount) < DeviceConfig.Devices[_deviceType].DILines[i])
                        {
                            // The IO cells are all NullCellTag at first, so no level can be
                            // written on these rows until a line is switched to Output.
                            dgvDIO_Config.Rows[rowIndex].Cells[dgvcDIO_Config_L[k]].Tag = (int)DIODirection.Input;
                        }
                        else
                        {
                            dgvDIO_Config.Rows[rowIndex].Cells[dgvcDIO_Config_L[k]].Tag = NullCellTag;
                        }
                        // dgvDIO_IO中初始的Line状态均禁止输出
                        dgvDIO_IO.Rows[rowIndex].Cells[dgvcDIO_IO_L[k]].Tag = NullCellTag;
                    }
                }
            }

            // Separate output rows are added only when DI and DO are independent and DO lines
            // are listed.
            if (IsDIDOIndependent && DeviceConfig.Devices[_deviceType].DOLines != null &&
                DeviceConfig.Devices[_deviceType].DOLines.Length > 0)
            {
                //配置为DI/DO统一时，DO的写入窗体不显示，仅在输入时手动将配置窗体的颜色显示为输出
                for (int i = 0; i < DeviceConfig.Devices[_deviceType].DOLines.Length; i++)
                {
                    // Output ports are split into rows of LineCount lines the same way as input
                    // ports.
                    int lineRow = DeviceConfig.Devices[_deviceType].DOLines[i] / LineCount;
                    lineRow += (DeviceConfig.Devices[_deviceType].DOLines[i] % LineCount) > 0 ? 1 : 0;
                    for (int j = 0; j < lineRow; j++)
                    {
                        object[] objsConfig = null;
                        objsConfig = new object[4 + LineCount]; // dgvDIO_Config 2+LineCount+2列组成Cells
                        // dgvDIO_IO 1+LineCount+2扩展列组成Cells，其中1为名称列，2为All1/
                        object[] objsDIOData = new object[3 + LineCount];    // All0按钮，
                        objsDIOData[1 + LineCount] = All1_Text;
                        objsDIOData[1 + LineCount + 1] = All0_Text;
                        if (lineRow > 1)
                        {
                            objsConfig[0] = string.Format("{0}{1}/L{2}:L{3}", OUT_PORT_NAME_PREFIX, i, j * LineCount, (j * LineCount) + LineCount - 1); //名称列
                        }
                        else
                        {
                            objsConfig[0] = OUT_PORT_NAME_PREFIX + i; //名称列
                        }
                        objsDIOData[0] = objsConfig[0];

                        // Output rows start checked, so Start includes them without user action.
                        objsConfig[1] = true; // Enabled列
                        for (int k = 0; k < LineCount; k++)
                        {
                            if ((k + j * LineCount) < DeviceConfig.Devices[_deviceType].DOLines[i])
                            {
                                objsConfig[2 + k] = Resources.DIOStatus1_2; // L1开始的各个列
                                objsDIOData[1 + k] = Resources.DIOStatus1_6;
                            }
                            else
                            {
                                objsConfig[2 + k] = Resources._null;
                                objsDIOData[1 + k] = Resources._null;
                            }

                        }

                        objsConfig[2 + LineCount] = AllIn_Text; // AllI列    
                        objsConfig[2 + LineCount + 1] = AllOut_Text; // AllO列

                        dgvDIO_Config.Rows.Add(objsConfig);
                        dgvDIO_IO.Rows.Add(objsDIOData);
                        rowIndex += 1;
                        for (int k = 0; k < LineCount; k++)
                        {
                            //将窗体线赋值，Output代表数字输出，NullCellTag为不可编程
                            if ((k + j * LineCount) < DeviceConfig.Devices[_deviceType].DOLines[i])
                            {
                                // Existing output lines start as Output with a LowLevel IO tag,
                                // matching the DIOStatus1_2 and DIOStatus1_6 images set above.
                                dgvDIO_Config.Rows[rowIndex].Cells[dgvcDIO_Config_L[k]].Tag = (int)DIODirection.Output;
                                dgvDIO_IO.Rows[rowIndex].Cells[dgvcDIO_IO_L[k]].Tag = (int)DIODStatus.LowLevel;  //输出低
                            }
                            else
                            {
                                dgvDIO_Config.Rows[rowIndex].Cells[dgvcDIO_Config_L[k]].Tag = NullCellTag;
                                dgvDIO_IO.Rows[rowIndex].Cells[dgvcDIO_IO_L[k]].Tag = NullCellTag;
                            }
                        }
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// For "InputPort1/L8:L15", splitting on "Port" and "/" gives "Input", "1" and "L8:L15", so
        /// port is 1. Splitting on '/' and ':' gives "L8" and "L15", so lineCnt is 15-8+1=8. For
        /// "Port3" the digits after "Port" give 3, and lineCnt is fixed at 8. Text that is not
        /// numeric makes Convert throw.
        /// </summary>
        private void GetPortLine(string lineInfo, out int port, out int lineCnt)
        {
            if (lineInfo.Contains('/'))
            {
                //串行的DIO口信息“Port0/L0:L9”
                string[] strBuf = lineInfo.Split(new string[] { PORT_NAME_PREFIX, "/" }, StringSplitOptions.None);
                port = Convert.ToInt32(strBuf[1]);
                string[] strBuf1 = lineInfo.Split(new char[] { '/', ':' });
                lineCnt = Convert.ToInt32(strBuf1[2].Substring(1, strBuf1[2].Length - 1)) -
                    Convert.ToInt32(strBuf1[1].Substring(1, strBuf1[1].Length - 1)) + 1;
            }
            else
            {
                //并行的DIO口信息“Port0”
                port = Convert.ToInt32(lineInfo.Substring(lineInfo.IndexOf(PORT_NAME_PREFIX) + PORT_NAME_PREFIX.Length));
                lineCnt = 8;
            }

        }

        /// <summary>
        /// 分段端口的行（如"Port0/L8:L15"）从其起始线号开始，其余行从0开始
        /// </summary>
        private int GetStartLine(int rowIndex)
        {
            // For "Port0/L8:L15" the part between '/' and ':' is "L8", giving 8. A name without
            // '/' returns 0.
            string lineInfo = (string)dgvDIO_Config.Rows[rowIndex].Cells[DIOName].Value;
            return lineInfo.Contains('/') ? Convert.ToInt32(lineInfo.Split('/', ':')[1].Substring(1)) : 0;
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Closing only hides the dock content, so the view, its grids and any running tasks and
        /// timer stay as they are; this handler stops neither.
        /// </summary>
        private void DIOMainView_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.DockState = DockState.Hidden;
        }
    }
}
