/*
 * Builds a fixed table that tells the rest of the program what each supported acquisition device
 * can do. Each table entry records which AI, AO, DI and DO task types and configuration form types
 * to create by reflection, along with AO limits, digital port layout and counter application
 * forms. A static constructor fills the table once, the first time the class is touched. Each
 * entry's constructor calls its own device-list delegate straight away, so every registered device
 * type is scanned during that first access. Later calls to ScanDevice refresh the list for one
 * entry only. An entry that leaves a property unset has no such capability: it keeps null, zero or
 * the enum default.
 */
using System;
using System.Collections.Generic;
using SeeSharpTools.JY.DSP.Utility;
using SeeSharpTools.JY.DSP.Measurements;
using SeeSharpTools.JY.DSP.Fundamental;
using SeeSharpTools.JY.DSP.SoundVibration;
using SeeSharpTools.JY.Localization;
using JalvaVio.CIO;
using JalvaVio.AO;
using SeldaTec.JY.DataLogger;
using JalvaVio.Interface;

namespace JalvaVio.Device
{
    /// <summary>
    /// 设备配置类
    /// </summary>
    internal class DeviceConfig
    {

        #region 静态成员变量
        /// <summary>
        /// 支持的设备
        /// </summary>
        public static Dictionary<SupportDeviceType, DeviceConfig> Devices;
        #endregion

        #region 私有成员变量
        /// <summary>
        /// 生成设备列表的静态方法
        /// </summary>
        private GetDeviceList GetDeviceListFunc { get; set; }

        #endregion

        #region 公共成员变量
        /// <summary>
        /// 硬件平台类型，支持PCIe,USB,PXIe
        /// </summary>
        public string PlatformType { get; private set; }

        /// <summary>
        /// 设备类型，目前支持设备类型JYPCIe5510,JYPXIe5510,TELTEZO,JYPXIe6301,JYPCIe6301,JYPXIe6302,JYPCIe6302,MELDALIA,JY5315,IxviTra,JYUSB61210,JYUSB61902,ELDETO
        /// </summary>
        public SupportDeviceType DeviceType { get; private set; }

        /// <summary>
        /// 当前识别到的设备列表
        /// </summary>
        public List<string> DeviceList { get; private set; }

        /// <summary>
        /// AI界面类型
        /// </summary>
        public Type AITaskConfigFormType { get; private set; }

        /// <summary>
        /// AI任务类型
        /// </summary>
        public Type AITaskType { get; private set; }

        /// <summary>
        /// AO界面类型
        /// </summary>
        public Type AOTaskAdvancedConfigFormType { get; private set; }

        /// <summary>
        /// AO任务类型
        /// </summary>
        public Type AOTaskType { get; private set; }

        /// <summary>
        /// 最大通道数量
        /// </summary>
        public int AOMaxChannelCount { get; private set; }

        /// <summary>
        /// 支持连续输出
        /// </summary>
        public bool AOSupportContinuous { get; private set; }

        /// <summary>
        /// 输出最小电压
        /// </summary>
        public double AOMaxRangeLow { get; private set; }

        /// <summary>
        /// 输出最大电压
        /// </summary>
        public double AOMaxRangeHigh { get; private set; }

        /// <summary>
        /// DI任务类型
        /// </summary>
        public Type DITaskType { get; set; }

        /// <summary>
        /// DO任务类型
        /// </summary>
        public Type DOTaskType { get; set; }

        /// <summary>
        /// DIO配置方式
        /// </summary>
        public DIOConfigType DIOConfigType { get; private set; }

        /// <summary>
        /// DI各端口线数
        /// </summary>
        public int[] DILines;

        /// <summary>
        /// DO各端口线数
        /// </summary>
        public int[] DOLines;

        /// <summary>
        /// 更新率
        /// </summary>
        public double AOMaxUpdateRate { get; private set; }

        /// <summary>
        /// 计数器数量
        /// </summary>
        public int NumberOfCounter { get; private set; }

        /// <summary>
        /// 计数器测量应用
        /// </summary>
        public Dictionary<string,CIOApplicationForm> CIOAppForms{ get; private set; }

        #endregion

        #region 私有成员方法
        /// <summary>
        /// 私有构造函数
        /// </summary>
        private DeviceConfig(GetDeviceList getdevlstFunc)
        {
            // The delegate must be stored before the next line, because ScanDevice invokes it
            // through this property. With the two lines swapped, the first scan would dereference
            // a null delegate and throw. A null argument fails the same way, one line later.
            this.GetDeviceListFunc = getdevlstFunc;
            // This scan runs inside the constructor. C# runs an object initializer only after the
            // constructor returns, so when this runs from the static table, PlatformType,
            // DeviceType and every capability property are still null or zero. A device-list
            // delegate therefore cannot take anything from the entry it is filling. If the
            // delegate throws here, construction of the entry fails.
            this.ScanDevice();
        }

        #endregion


        #region 公共成员函数
        /// <summary>
        /// 扫描可用设备
        /// </summary>
        public void ScanDevice()
        {
            // The new list replaces the old one outright; nothing is merged with the earlier scan.
            // If the delegate returns null, DeviceList becomes null, and readers that enumerate it
            // must allow for that. The entries are shared static instances, so a rescan by one
            // caller changes what every other reader of this entry sees. Entries for other device
            // types are left as they were.
            this.DeviceList = this.GetDeviceListFunc.Invoke();
        }

        #endregion

        /// <summary>
        /// The constructor is private, so this static constructor is the only place instances are
        /// created, which fixes the set of device types at the keys listed below. The runtime runs
        /// it once, before the first use of Devices. If it throws, for example from a failing
        /// device-list delegate or a repeated key, the runtime raises a
        /// TypeInitializationException. Every later use of the class then fails for the life of the
        /// process.
        /// </summary>
        static DeviceConfig()
        {
            // The collection initializer calls Add for each entry, so a key that appears twice
            // throws instead of overwriting. Each key should match the DeviceType set inside its
            // entry, since callers can read either one. In DILines and DOLines, the array length
            // is the port count and each element is that port's line count. For example,
            // {8,8,8,8,8,8} means six ports of eight lines, 48 lines in all, and {1,...} with
            // sixteen ones means sixteen single-line ports. AO entries give ±10 V limits, except
            // one entry that gives ±5 V at an update rate of 250000000. CIOAppForms maps
            // "Counting", "Measure" and "CO" to form types, and SupportCounter lists the counter
            // indices each form may use. For example, with NumberOfCounter 4, only indices 0 and 2
            // are listed.
            Devices = new Dictionary<SupportDeviceType, DeviceConfig>
            {
                //USB-61902
                {
                    SupportDeviceType.JYUSB61902,
                    new DeviceConfig(Device.JYUSB61902GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYUSB61902AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYUSB61902AITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYUSB61902AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYUSB61902AOTask),
                        AOMaxChannelCount = 2,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 1000000,
                        DITaskType = typeof(DIO.Implement.SPJYUSB61902DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYUSB61902DOTask),
                        DIOConfigType = DIOConfigType.CannotConfig,
                        DILines = new int[] { 8 },
                        DOLines = new int[] { 4 },
                        NumberOfCounter = 4,
                        CIOAppForms = new Dictionary<string, CIOApplicationForm>
                        {
                            {"Counting", new CIOApplicationForm()
                            {   FormType =typeof(CIO.JYUSB61902.JYUSB61902CICounting),
                                IsCI = true,
                                SupportCounter = new int[]{0,2}
                            } },
                            { "Measure", new CIOApplicationForm()
                            { FormType = typeof(CIO.JYUSB61902.JYUSB61902CIMeasure),
                                IsCI = true,
                                SupportCounter = new int[]{0,2}
                            } },
                            { "CO", new CIOApplicationForm(){
                                FormType = typeof(CIO.JYUSB61902.JYUSB61902CO),
                                IsCI = true,
                                SupportCounter = new int[]{0,2}
                            }},
                        },
                        PlatformType = "USB",
                        DeviceType = SupportDeviceType.JYUSB61902,
                    }
                },
                //USB-67230
                {
                    SupportDeviceType.JYUSB67230,
                    new DeviceConfig(Device.JYUSB67230GetDeviceList)
                    {
                        DITaskType = typeof(DIO.Implement.SPJYUSB67230DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYUSB67230DOTask),
                        DIOConfigType = DIOConfigType.CannotConfig,
                        DILines = new int[] { 16 },
                        DOLines = new int[] { 16 },
                        PlatformType = "USB",
                        DeviceType = SupportDeviceType.JYUSB67230
                    }
                },
                //USB-61903
                {
                    SupportDeviceType.JYUSB61903,
                    new DeviceConfig(Device.JYUSB61903GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYUSB61903AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYUSB61903AITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYUSB61903AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYUSB61903AOTask),
                        AOMaxChannelCount = 2,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 1000000,
                        DITaskType = typeof(DIO.Implement.SPJYUSB61903DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYUSB61903DOTask),
                        DIOConfigType = DIOConfigType.CannotConfig,
                        DILines = new int[] { 8 },
                        DOLines = new int[] { 4 },
                        NumberOfCounter = 4,
                        CIOAppForms = new Dictionary<string, CIOApplicationForm>
                        {
                            {"Counting", new CIOApplicationForm()
                            {   FormType =typeof(CIO.JYUSB61903.JYUSB61903CICounting),
                                IsCI = true,
                                SupportCounter = new int[]{0,2}
                            } },
                            { "Measure", new CIOApplicationForm()
                            { FormType = typeof(CIO.JYUSB61903.JYUSB61903CIMeasure),
                                IsCI = true,
                                SupportCounter = new int[]{0,2}
                            } },
                            { "CO", new CIOApplicationForm(){
                                FormType = typeof(CIO.JYUSB61903.JYUSB61903CO),
                                IsCI = true,
                                SupportCounter = new int[]{0,2}
                            }},
                        },
                        PlatformType = "USB",
                        DeviceType = SupportDeviceType.JYUSB61903,
                    }
                },
                //PXIe-5510
                {
                    SupportDeviceType.JYPXIe5510,
                    new DeviceConfig(Device.JYPXIe5510GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXIe5510AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXIe5510AITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYPXIe5510AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYPXIe5510AOTask),
                        AOMaxChannelCount = 4,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 2860000,
                        DITaskType = typeof(DIO.Implement.SPJYPXIe5510DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPXIe5510DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines = new int[] { 8, 8, 8, 8, 8, 8 },
                        DOLines = new int[] { 8, 8, 8, 8, 8, 8 },
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.JYPXIe5510
                    }
                },
                //USB-5510
                {
                    SupportDeviceType.JYUSB5510,
                    new DeviceConfig(Device.JYUSB5510GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYUSB5510AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYUSB5510AITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYUSB5510AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYUSB5510AOTask),
                        AOMaxChannelCount = 4,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 2860000,
                        DITaskType = typeof(DIO.Implement.SPJYUSB5510DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYUSB5510DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines = new int[] { 8, 8, 8, 8, 8, 8 },
                        DOLines = new int[] { 8, 8, 8, 8, 8, 8 },
                        PlatformType="USB",
                        DeviceType = SupportDeviceType.JYUSB5510
                    }
                },
                //PCIe-5510
                {
                    SupportDeviceType.JYPCIe5510,
                    new DeviceConfig(Device.JYPCIe5510GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPCIe5510AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPCIe5510AITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYPCIe5510AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYPCIe5510AOTask),
                        AOMaxChannelCount = 4,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 1000000,
                        DITaskType = typeof(DIO.Implement.SPJYPCIe5510DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPCIe5510DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{8,8,8,8,8},
                        DOLines = new int[]{8,8,8,8,8},
                        PlatformType="PCIe",
                        DeviceType = SupportDeviceType.JYPCIe5510
                    }
                },
                //PXIe-5511
                {SupportDeviceType.JYPXIe5511,
                    new DeviceConfig(Device.JYPXIe5511GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXIe5511AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXIe5511AITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYPXIe5511AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYPXIe5511AOTask),
                        AOMaxChannelCount = 4,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 2860000,
                        DITaskType = typeof(DIO.Implement.SPJYPXIe5511DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPXIe5511DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines = new int[] { 8, 8, 8, 8, 8, 8 },
                        DOLines = new int[] { 8, 8, 8, 8, 8, 8 },
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.JYPXIe5511
                    }

                },
                //PCIe-5511
                {SupportDeviceType.JYPCIe5511,
                    new DeviceConfig(Device.JYPCIe5511GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPCIe5511AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPCIe5511AITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYPCIe5511AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYPCIe5511AOTask),
                        AOMaxChannelCount = 4,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 2860000,
                        DITaskType = typeof(DIO.Implement.SPJYPCIe5511DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPCIe5511DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{8,8,8,8,8},
                        DOLines = new int[]{8,8,8,8,8},
                        PlatformType="PCIe",
                        DeviceType = SupportDeviceType.JYPCIe5511
                    }

                },
                //PXIe-5516
                {SupportDeviceType.JYPXIe5516,
                    new DeviceConfig(Device.JYPXIe5516GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXIe5516AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXIe5516AITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYPXIe5516AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYPXIe5516AOTask),
                        AOMaxChannelCount = 2,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 2860000,
                        DITaskType = typeof(DIO.Implement.SPJYPXIe5516DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPXIe5516DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{8,8,8},
                        DOLines = new int[]{8,8,8},
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.JYPXIe5516
                    }
                },
                //PCIe-5516
                 {SupportDeviceType.JYPCIe5516,
                    new DeviceConfig(Device.JYPCIe5516GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPCIe5516AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPCIe5516AITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYPCIe5516AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYPCIe5516AOTask),
                        AOMaxChannelCount = 2,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 2860000,
                        DITaskType = typeof(DIO.Implement.SPJYPCIe5516DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPCIe5516DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{8,8,8},
                        DOLines = new int[]{8,8,8},
                        PlatformType="PCIe",
                        DeviceType = SupportDeviceType.JYPCIe5516
                    }
                },
                //PXIe-69834
                {
                    SupportDeviceType.IxviTra,
                    new DeviceConfig(Device.IxviTraGetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.IxviTraAIConfigForm),
                        AITaskType = typeof(AI.Implement.SPIxviTraAITask),
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.IxviTra
                    }
                },
                //PCIe-69834
                {
                    SupportDeviceType.JalnoTia,
                    new DeviceConfig(Device.JalnoTiaGetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JalnoTiaAIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJalnoTiaAITask),
                        PlatformType="PCIe",
                        DeviceType = SupportDeviceType.JalnoTia
                    }
                },
                //PCIe-69852
                {
                    SupportDeviceType.DradeNor,
                    new DeviceConfig(Device.DradeNorGetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.DradeNorAIConfigForm),
                        AITaskType = typeof(AI.Implement.SPDradeNorAITask),
                        PlatformType="PCIe",
                        DeviceType = SupportDeviceType.DradeNor
                    }
                },
                //PXIe-69852
                {
                    SupportDeviceType.JYPXIe69852,
                    new DeviceConfig(Device.JYPXIe69852GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXIe69852AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXIe69852AITask),
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.JYPXIe69852
                    }
                },
                //PXI-62206
                {
                    SupportDeviceType.JYPXI62206,
                    new DeviceConfig(Device.JYPXI62206GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXI62206AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXI62206AITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYPXI62206AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYPXI62206AOTask),
                        AOMaxChannelCount = 2,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 1000000,
                        DITaskType = typeof(DIO.Implement.SPJYPXI62206DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPXI62206DOTask),
                        DIOConfigType = DIOConfigType.CannotConfig,
                        DILines=new int[]{8,8,8},
                        DOLines=new int[]{8,8,8},
                        PlatformType="PXI",
                        DeviceType = SupportDeviceType.JYPXI62206
                    }
                },
                //USB-61210
                {
                    SupportDeviceType.JYUSB61210,
                    new DeviceConfig(Device.JYUSB61210GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYUSB61210AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYUSB61210AITask),
                        DITaskType = typeof(DIO.Implement.SPJYUSB61210DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYUSB61210DOTask),
                        DIOConfigType = DIOConfigType.CannotConfig,
                        DILines = new int[]{8},
                        DOLines = new int[]{4},
                        PlatformType="USB",
                        DeviceType = SupportDeviceType.JYUSB61210
                    }
                },
                //USB-62401
                {
                    SupportDeviceType.ELDETO,
                    new DeviceConfig(Device.ELDETOGetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.ELDETOAIConfigForm),
                        AITaskType = typeof(AI.Implement.SPELDETOAITask),
                        DITaskType = typeof(DIO.Implement.SPELDETODITask),
                        DOTaskType = typeof(DIO.Implement.SPELDETODOTask),
                        DIOConfigType = DIOConfigType.CannotConfig,
                        DILines = new int[]{4},
                        DOLines = new int[]{2},
                        PlatformType="USB",
                        DeviceType = SupportDeviceType.ELDETO
                    }
                },
                //PCIe-69529
                {
                    SupportDeviceType.BrareRel,
                    new DeviceConfig(Device.BrareRelGetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.BrareRelAIConfigForm),
                        AITaskType = typeof(AI.Implement.SPBrareRelAITask),
                        PlatformType="PCIe",
                        DeviceType = SupportDeviceType.BrareRel
                    }
                },
                //PXI-62022
                {
                    SupportDeviceType.JYPXI62022,
                    new DeviceConfig(Device.JYPXI62022GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXI62022AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXI62022AITask),
                        DITaskType = typeof(DIO.Implement.SPJYPXI62022DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPXI62022DOTask),
                        DIOConfigType = DIOConfigType.ConfigByLine,
                        DILines = new int[]{4},
                        DOLines = new int[]{4},
                        PlatformType="PXI"
                        ,DeviceType = SupportDeviceType.JYPXI62022
                    }
                },
                //仿真
                {
                    SupportDeviceType.Simulation,
                    new DeviceConfig(Device.SimulationDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.SimulationAIConfigForm),
                        AITaskType = typeof(AITask.SPSimulationAITask),
                        DITaskType = typeof(DIO.Implement.SPSimulationDITask),
                        DOTaskType = typeof(DIO.Implement.SPSimulationDOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines = new int[] { 8, 8, 8,8 },
                        DOLines = new int[] { 8, 8, 8, 8 },
                        PlatformType="Simulation"
                        ,DeviceType = SupportDeviceType.Simulation
                    }
                },
                //PXIe-5515
                {
                    SupportDeviceType.JYPXIe5515,
                    new DeviceConfig(Device.JYPXIe5515GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXIe5515AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXIe5515AITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYPXIe5515AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYPXIe5515AOTask),
                        AOMaxChannelCount = 2,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 2860000,
                        DITaskType = typeof(DIO.Implement.SPJYPXIe5515DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPXIe5515DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines = new int[]{8,8,8},
                        DOLines = new int[]{8,8,8},
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.JYPXIe5515
                    }
                },
                //PCIe-5515
                {
                    SupportDeviceType.JYPCIe5515,
                    new DeviceConfig(Device.JYPCIe5515GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPCIe5515AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPCIe5515AITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYPCIe5515AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYPCIe5515AOTask),
                        AOMaxChannelCount = 2,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 2860000,
                        DITaskType = typeof(DIO.Implement.SPJYPCIe5515DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPCIe5515DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{8,8,8},
                        DOLines = new int[]{8,8,8},
                        PlatformType="PCIe",
                        DeviceType = SupportDeviceType.JYPCIe5515
                    }
                },
                //USB-62405
                {
                    SupportDeviceType.OBNORIA,
                    new DeviceConfig(Device.OBNORIAGetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.OBNORIAAIConfigForm),
                        AITaskType = typeof(AI.Implement.SPOBNORIAAITask),
                        DITaskType = typeof(DIO.Implement.SPOBNORIADITask),
                        DOTaskType = typeof(DIO.Implement.SPOBNORIADOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{2},
                        DOLines=new int[]{2},
                        PlatformType="USB",
                        DeviceType = SupportDeviceType.OBNORIA
                    }

                },
                //PXIe-5315
                {
                    SupportDeviceType.JYPXIe5315,
                    new DeviceConfig(Device.JYPXIe5315GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXIe5315AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXIe5315AITask),
                        DITaskType = typeof(DIO.Implement.SPJYPXIe5315DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPXIe5315DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{2,2,2,2,2,2,2,2},
                        DOLines=new int[]{2,2,2,2,2,2,2,2},
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.JYPXIe5315
                    }

                },
                //PCIe-5315
                {
                    SupportDeviceType.JYPCIe5315,
                    new DeviceConfig(Device.JYPCIe5315GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPCIe5315AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPCIe5315AITask),
                        DITaskType = typeof(DIO.Implement.SPJYPCIe5315DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPCIe5315DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort ,
                        DILines=new int[]{2,2,2,2,2,2,2,2},
                        DOLines=new int[]{2,2,2,2,2,2,2,2},
                        PlatformType="PCIe",
                        DeviceType = SupportDeviceType.JYPCIe5315
                    }

                },
                //USB-5315
                {SupportDeviceType.JYUSB5315,
                    new DeviceConfig(Device.JYUSB5315GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYUSB5315AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYUSB5315AITask),
                        DITaskType = typeof(DIO.Implement.SPJYUSB5315DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYUSB5315DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort ,
                        DILines=new int[]{2,2,2,2,2,2,2,2},
                        DOLines=new int[]{2,2,2,2,2,2,2,2},
                        PlatformType="USB",
                        DeviceType = SupportDeviceType.JYUSB5315
                    }
                },
                //PXIe-5312
                {
                    SupportDeviceType.JYPXIe5312,
                    new DeviceConfig(Device.JYPXIe5312GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXIe5312AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXIe5312AITask),
                        DITaskType = typeof(DIO.Implement.SPJYPXIe5312DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPXIe5312DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{2,2,2,2,2,2,2,2},
                        DOLines=new int[]{2,2,2,2,2,2,2,2},
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.JYPXIe5312
                    }

                },
                //PCIe-5312
                {
                    SupportDeviceType.JYPCIe5312,
                    new DeviceConfig(Device.JYPCIe5312GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPCIe5312AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPCIe5312AITask),
                        DITaskType = typeof(DIO.Implement.SPJYPCIe5312DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPCIe5312DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort ,
                        DILines=new int[]{2,2,2,2,2,2,2,2},
                        DOLines=new int[]{2,2,2,2,2,2,2,2},
                        PlatformType="PCIe",
                        DeviceType = SupportDeviceType.JYPCIe5312
                    }

                },
                //PXIe-6301
                {SupportDeviceType.JYPXIe6301,
                    new DeviceConfig(Device.JYPXIe6301GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXIe6301AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXIe6301AITask),
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.JYPXIe6301
                    }

                },
                //PXIe-6302
                {SupportDeviceType.JYPXIe6302,
                    new DeviceConfig(Device.JYPXIe6302GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXIe6302AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXIe6302AITask),
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.JYPXIe6302
                    }
                },
                //PCIe-6301
                {SupportDeviceType.JYPCIe6301,
                    new DeviceConfig(Device.JYPCIe6301GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPCIe6301AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPCIe6301AITask),
                        PlatformType="PCIe",
                        DeviceType = SupportDeviceType.JYPCIe6301
                    }
                },
                //PCIe-6302
                {SupportDeviceType.JYPCIe6302,
                    new DeviceConfig(Device.JYPCIe6302GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPCIe6302AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPCIe6302AITask),
                        PlatformType="PCIe",
                        DeviceType = SupportDeviceType.JYPCIe6302
                    }
                },
                //PXIe-5321
                {
                    SupportDeviceType.JYPXIe5321,
                    new DeviceConfig(Device.JYPXIe5321GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXIe5321AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXIe5321AITask),
                        DITaskType = typeof(DIO.Implement.SPJYPXIe5321DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPXIe5321DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{2,2,2,2,2,2,2,2},
                        DOLines=new int[]{2,2,2,2,2,2,2,2},
                        PlatformType="PXIe"
                        ,DeviceType = SupportDeviceType.JYPXIe5321
                    }

                },
                //PXIe-5322
                {
                    SupportDeviceType.JYPXIe5322,
                    new DeviceConfig(Device.JYPXIe5322GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXIe5322AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXIe5322AITask),
                        DITaskType = typeof(DIO.Implement.SPJYPXIe5322DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPXIe5322DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{2,2,2,2},
                        DOLines=new int[]{2,2,2,2},
                        PlatformType="PXIe"
                        ,DeviceType = SupportDeviceType.JYPXIe5322
                    }

                },
                //PXIe-5323
                {
                    SupportDeviceType.JYPXIe5323,
                    new DeviceConfig(Device.JYPXIe5323GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXIe5323AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXIe5323AITask),
                        DITaskType = typeof(DIO.Implement.SPJYPXIe5323DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPXIe5323DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{2,2,2,2,2,2,2,2},
                        DOLines=new int[]{2,2,2,2,2,2,2,2},
                        PlatformType="PXIe"
                        ,DeviceType = SupportDeviceType.JYPXIe5323
                    }
                },
                //PXIe-5324
                {
                    SupportDeviceType.JYPXIe5324,
                    new DeviceConfig(Device.JYPXIe5324GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXIe5324AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXIe5324AITask),
                        DITaskType = typeof(DIO.Implement.SPJYPXIe5324DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPXIe5324DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{2,2,2,2},
                        DOLines=new int[]{2,2,2,2},
                        PlatformType="PXIe"
                        ,DeviceType = SupportDeviceType.JYPXIe5324
                    }
                },
                //PCIe-5321
                {
                    SupportDeviceType.JYPCIe5321,
                    new DeviceConfig(Device.JYPCIe5321GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPCIe5321AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPCIe5321AITask),
                        DITaskType = typeof(DIO.Implement.SPJYPCIe5321DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPCIe5321DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{2,2,2,2,2 ,2,2,2},
                        DOLines=new int[]{2,2,2,2,2,2,2,2},
                        PlatformType="PCIe"
                        ,DeviceType = SupportDeviceType.JYPCIe5321
                    }
                },
                //PCIe-5322
                {
                    SupportDeviceType.JYPCIe5322,
                    new DeviceConfig(Device.JYPCIe5322GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPCIe5322AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPCIe5322AITask),
                        DITaskType = typeof(DIO.Implement.SPJYPCIe5322DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPCIe5322DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{2,2,2,2},
                        DOLines=new int[]{2,2,2,2},
                        PlatformType="PCIe"
                        ,DeviceType = SupportDeviceType.JYPCIe5322
                    }
                },
                //PCIe-5323
                {
                    SupportDeviceType.JYPCIe5323,
                    new DeviceConfig(Device.JYPCIe5323GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPCIe5323AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPCIe5323AITask),
                        DITaskType = typeof(DIO.Implement.SPJYPCIe5323DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPCIe5323DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{2,2,2,2,2,2,2,2},
                        DOLines=new int[]{2,2,2,2,2,2,2,2},
                        PlatformType="PCIe"
                        ,DeviceType = SupportDeviceType.JYPCIe5323

                    }

                },
                //PCIe-5324
                {
                    SupportDeviceType.JYPCIe5324,
                    new DeviceConfig(Device.JYPCIe5324GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPCIe5324AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPCIe5324AITask),
                        DITaskType = typeof(DIO.Implement.SPJYPCIe5324DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPCIe5324DOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{2,2,2,2},
                        DOLines=new int[]{2,2,2,2},
                        PlatformType="PCIe"
                        ,DeviceType = SupportDeviceType.JYPCIe5324

                    }
                },
                //PCIe-5211
                {
                    SupportDeviceType.JYPCIe5211,
                    new DeviceConfig(Device.JYPCIe5211GetDeviceList)
                    {NumberOfCounter = 8,
                    CIOAppForms = new Dictionary<string, CIOApplicationForm>
                        {  {"Counting", new CIOApplicationForm()
                            { FormType = typeof(CIO.JYPCIe5211.JYPCIe5211CICounting),
                            SupportCounter = new int[]{0,1,2,3,4,5,6,7},
                            IsCI = true
                            } },
                            {"Measure", new CIOApplicationForm()
                            {FormType =typeof(CIO.JYPCIe5211.JYPCIe5211CIMeasure),
                            IsCI = true,
                            SupportCounter = new int[]{0,1,2,3,4,5,6,7},
                            }  },
                            { "CO", new CIOApplicationForm()
                            { FormType = typeof(CIO.JYPCIe5211.JYPCIe5211CO),
                            SupportCounter = new int[]{0,1,2,3,4,5,6,7},
                            IsCI=true
                            } }                           
                        },
                        PlatformType="PCIe",
                        DeviceType = SupportDeviceType.JYPCIe5211
                    }
                },
                //PXIe-5211
                {
                    SupportDeviceType.JYPXIe5211,
                    new DeviceConfig(Device.JYPXIe5211GetDeviceList)
                    {NumberOfCounter = 8,
                    CIOAppForms = new Dictionary<string, CIOApplicationForm>
                        {  
                            {"Counting", new CIOApplicationForm()
                            { FormType = typeof(CIO.JYPXIe5211.JYPXIe5211CICounting),
                            SupportCounter = new int[]{0,1,2,3,4,5,6,7},
                            IsCI = true
                            } },
                            {"Measure", new CIOApplicationForm()
                            {FormType =typeof(CIO.JYPXIe5211.JYPXIe5211CIMeasure),
                            IsCI = true,
                            SupportCounter = new int[]{0,1,2,3,4,5,6,7},
                            }  },
                            { "CO", new CIOApplicationForm()
                            { FormType = typeof(CIO.JYPXIe5211.JYPXIe5211CO),
                            SupportCounter = new int[]{0,1,2,3,4,5,6,7},
                            IsCI=true
                            } }                        
                        },
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.JYPXIe5211
                    }
                },
                //PXIe-5711
                {
                    SupportDeviceType.JYPXIe5711,
                    new DeviceConfig(Device.JYPXIe5711GetDeviceList)
                    {
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYPXIe5711AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYPXIe5711AOTask),
                        AOMaxChannelCount = 32,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 2000000,
                        DITaskType = typeof(DIO.Implement.SPJYPXIe5711DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPXIe5711DOTask),
                        DIOConfigType = DIOConfigType.ConfigByLine,
                        DILines= new int[1]{3},
                        DOLines=new int[1]{3},
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.JYPXIe5711
                    }
                },
                //PCIe-5711
                {
                    SupportDeviceType.JYPCIe5711,
                    new DeviceConfig(Device.JYPCIe5711GetDeviceList)
                    {
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYPCIe5711AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYPCIe5711AOTask),
                        AOMaxChannelCount = 32,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 2000000,
                        DITaskType = typeof(DIO.Implement.SPJYPCIe5711DITask),
                        DOTaskType = typeof(DIO.Implement.SPJYPCIe5711DOTask),
                        DIOConfigType = DIOConfigType.ConfigByLine,
                        DILines=new int[1]{3},
                        DOLines=new int[1]{3},
                        PlatformType="PCIe",
                        DeviceType = SupportDeviceType.JYPCIe5711
                    }   
                },
                //PCIe-5111
                {
                    SupportDeviceType.AlsaDex,
                    new DeviceConfig(Device.AlsaDexGetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.AlsaDexAIConfigForm),
                        AITaskType = typeof(AI.Implement.SPAlsaDexAITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.AlsaDexAOAdvancedConfigForm),
                        AOTaskType = typeof(SPAlsaDexAOTask),
                        AOMaxChannelCount = 4,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 1000000,
                        DITaskType = typeof(DIO.Implement.SPAlsaDexDITask),
                        DOTaskType = typeof(DIO.Implement.SPAlsaDexDOTask),
                        DIOConfigType = DIOConfigType.ConfigByPort,
                        DILines=new int[]{8,8,8,8,8,8},
                        DOLines=new int[]{8,8,8,8,8,8},
                        PlatformType="PCIe",
                        DeviceType = SupportDeviceType.AlsaDex
                    }
                },
                // PXIe-9702
                 {
                    SupportDeviceType.BelbeDex,
                    new DeviceConfig(Device.BelbeDexGetDeviceList)
                    {
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.BelbeDexAOAdvancedConfigForm),
                        AOTaskType = typeof(SPBelbeDexAOTask),
                        AOMaxChannelCount = 2,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -5,
                        AOMaxRangeHigh = 5,
                        AOMaxUpdateRate = 250000000,
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.BelbeDex
                    }
                },
                // PCIe-69814
                 {
                    SupportDeviceType.JYPCIe69814,
                    new DeviceConfig(Device.JYPCIe69814GetDeviceList)
                    {
                       AITaskConfigFormType=typeof(AI.Config.JYPCIe9814AIConfigForm),
                       AITaskType =typeof(JalvaVio.AI.Implement.SPJYPCIe9814AITask),
                       PlatformType="PCIe",
                       DeviceType = SupportDeviceType.JYPCIe69814
                    }
                 },
                { SupportDeviceType.ObroTix,
                    new DeviceConfig(Device.ObroTixGetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.ObroTixAIConfigForm),
                        AITaskType = typeof(AI.Implement.SPObroTixAITask),
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.ObroTix
                    }
                },
                //PXIe-6109H
                {SupportDeviceType.JYPXIe9817,
                    new DeviceConfig(Device.JYPXIe9817GetDeviceList)
                    {
                       AITaskConfigFormType=typeof(JalvaVio.AI.Config.JYPXIe9817AIConfigForm),
                       AITaskType = typeof(AI.Implement.SPJYPXIe9817AITask),
                       PlatformType="PXIe"
                       ,DeviceType = SupportDeviceType.JYPXIe9817
                    }
                },
                //PXIe-6109H High Speed
                {SupportDeviceType.JYPXIe9817H,
                    new DeviceConfig(Device.JYPXIe9817HGetDeviceList)
                    {
                       AITaskConfigFormType=typeof(JalvaVio.AI.Config.JYPXIe9817HAIConfigForm),
                       AITaskType = typeof(AI.Implement.SPJYPXIe9817HAITask),
                       PlatformType="PXIe"
                       ,DeviceType = SupportDeviceType.JYPXIe9817H
                    }
                },
                //PCIe-6109H High Speed
                {SupportDeviceType.JYPCIe9817H,
                    new DeviceConfig(Device.JYPCIe9817HGetDeviceList)
                    {
                       AITaskConfigFormType=typeof(JalvaVio.AI.Config.JYPCIe9817HAIConfigForm),
                       AITaskType = typeof(AI.Implement.SPJYPCIe9817HAITask),
                       PlatformType="PCIe"
                       ,DeviceType = SupportDeviceType.JYPCIe9817H
                    }
                },
                //PXIe-6109
                {SupportDeviceType.JYPXIe9818,
                    new DeviceConfig(Device.JYPXIe9818GetDeviceList)
                    {
                       AITaskConfigFormType=typeof(JalvaVio.AI.Config.JYPXIe9818AIConfigForm),
                       AITaskType = typeof(AI.Implement.SPJYPXIe9818AITask),
                       PlatformType="PXIe"
                       ,DeviceType = SupportDeviceType.JYPXIe9818
                    }
                },
                //PCIe-6109
                {SupportDeviceType.JYPCIe9818,
                    new DeviceConfig(Device.JYPCIe9818GetDeviceList)
                    {
                       AITaskConfigFormType=typeof(JalvaVio.AI.Config.JYPCIe9818AIConfigForm),
                       AITaskType = typeof(AI.Implement.SPJYPCIe9818AITask),
                       PlatformType="PCIe"
                       ,DeviceType = SupportDeviceType.JYPCIe9818
                    }
                }
                ,
                //PXIe-9813
                {SupportDeviceType.JYPXIe9813,
                    new DeviceConfig(Device.JYPXIe9813GetDeviceList)
                    {
                       AITaskConfigFormType=typeof(AI.Config.JYPXIe9813AIConfigForm),
                       AITaskType = typeof(AI.Implement.SPJYPXIe9813AITask),
                       PlatformType="PXIe"
                       ,DeviceType = SupportDeviceType.JYPXIe9813
                    }
                },
                //PCIe-9813
                {SupportDeviceType.JYPCIe9813,
                    new DeviceConfig(Device.JYPCIe9813GetDeviceList)
                    {
                       AITaskConfigFormType=typeof(AI.Config.JYPCIe9813AIConfigForm),
                       AITaskType = typeof(AI.Implement.SPJYPCIe9813AITask),
                       PlatformType="PCIe"
                       ,DeviceType = SupportDeviceType.JYPCIe9813
                    }
                },
                //PXIe-5113
                {
                    SupportDeviceType.JYPXIe5113,
                    new DeviceConfig(Device.JYPXIe5113GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPXIe5113AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPXIe5113AITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYPXIe5113AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYPXIe5113AOTask),
                        AOMaxChannelCount = 4,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 2000000,
                        DITaskType=typeof(DIO.Implement.SPJYPXIe5113DITask),
                        DOTaskType=typeof(DIO.Implement.SPJYPXIe5113DOTask),
                        DIOConfigType=DIOConfigType.ConfigByLine ,
                        DILines=new int[]{1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1},
                        DOLines=new int[]{1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1},
                        PlatformType="PXIe",
                        DeviceType = SupportDeviceType.JYPXIe5113
                    }
                },
                //PCIe-5113
                {
                    SupportDeviceType.JYPCIe5113,
                    new DeviceConfig(Device.JYPCIe5113GetDeviceList)
                    {
                        AITaskConfigFormType = typeof(AI.Config.JYPCIe5113AIConfigForm),
                        AITaskType = typeof(AI.Implement.SPJYPCIe5113AITask),
                        AOTaskAdvancedConfigFormType = typeof(AO.Config.JYPCIe5113AOAdvancedConfigForm),
                        AOTaskType = typeof(SPJYPCIe5113AOTask),
                        AOMaxChannelCount = 4,
                        AOSupportContinuous = true,
                        AOMaxRangeLow = -10,
                        AOMaxRangeHigh = 10,
                        AOMaxUpdateRate = 2000000,
                        DITaskType=typeof(DIO.Implement.SPJYPCIe5113DITask),
                        DOTaskType=typeof(DIO.Implement.SPJYPCIe5113DOTask),
                        DILines=new int[]{1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1},
                        DOLines=new int[]{1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1},
                        DIOConfigType=DIOConfigType.CannotConfig,
                        PlatformType="PCIe"
                        ,DeviceType = SupportDeviceType.JYPCIe5113
                    }

                },
                //PXIe-9815/9815H
                {SupportDeviceType.JYPXIe9815,
                    new DeviceConfig(Device.JYPXIe9815GetDeviceList)
                    {
                       AITaskConfigFormType=typeof(JalvaVio.AI.Config.JYPXIe9815AIConfigForm),
                       AITaskType = typeof(AI.Implement.SPJYPXIe9815AITask),
                       PlatformType="PXIe"
                       ,DeviceType = SupportDeviceType.JYPXIe9815
                    }
                },
                //PCIe-9817
                {SupportDeviceType.JYPCIe9817,
                    new DeviceConfig(Device.JYPCIe9817GetDeviceList)
                    {
                       AITaskConfigFormType=typeof(JalvaVio.AI.Config.JYPCIe9817AIConfigForm),
                       AITaskType = typeof(AI.Implement.SPJYPCIe9817AITask),
                       PlatformType="PCIe"
                       ,DeviceType = SupportDeviceType.JYPCIe9817
                    }
                },
                //PCIe-9815/9815H
                {SupportDeviceType.JYPCIe9815,
                    new DeviceConfig(Device.JYPCIe9815GetDeviceList)
                    {
                       AITaskConfigFormType=typeof(JalvaVio.AI.Config.JYPCIe9815AIConfigForm),
                       AITaskType = typeof(AI.Implement.SPJYPCIe9815AITask),
                       PlatformType="PCIe"
                       ,DeviceType = SupportDeviceType.JYPCIe9815
                    }
                },
                //PXIe-9516/9516H采集卡
                {SupportDeviceType.JYPXIe9516,
                    new DeviceConfig(Device.JYPXIe9516GetDeviceList)
                    {
                       AITaskConfigFormType=typeof(JalvaVio.AI.Config.JYPXIe9516AIConfigForm),
                       AITaskType = typeof(AI.Implement.SPJYPXIe9516AITask),
                       PlatformType="PXIe",
                       DeviceType=SupportDeviceType.JYPXIe9516
                    }
                },
                //PCIe-9516/9516H采集卡
                {SupportDeviceType.JYPCIe9516,
                    new DeviceConfig(Device.JYPCIe9516GetDeviceList)
                    {
                       AITaskConfigFormType=typeof(JalvaVio.AI.Config.JYPCIe9516AIConfigForm),
                       AITaskType = typeof(AI.Implement.SPJYPCIe9516AITask),
                       PlatformType="PCIe"
                       ,
                       DeviceType=SupportDeviceType.JYPCIe9516
                    }
                }
            };

        }
    }
}
