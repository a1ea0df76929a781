/*
 * Keeps one shared state object per device name for the active analog-input task, with its
 * channels, barrier, display buffer and event, status flags and calibration values. GetInstance
 * builds the object the first time a name is asked for and returns that same object on every later
 * call. Other threads share data through it: ViewData is handed over alongside ViewDataSetEvent,
 * and Rendezvous lines threads up at a common point. SampleRate, DisableCalibration,
 * AvailableSamples and SampleToAcquire forward to AITask and give 0 or false while no task is set.
 */
using JalvaVio.AI;
using System.Collections.Concurrent;
using System.Threading;
using JalvaVio.DIO;
using JalvaVio.Device;

namespace JalvaVio.AITask
{
    /// <summary>
    /// EASYTEST2.0的主动任务的全局通讯类：单例类
    /// </summary>
    public class AITaskGlobalInfo
    {
        //锁对象
        private static ConcurrentDictionary<string,AITaskGlobalInfo> _instance = new ConcurrentDictionary<string, AITaskGlobalInfo>();

        //当前设备名称
        private string _deviceName;

        //主动任务的对象
        public SPAITaskBase AITask { get; set; }

        //采集的通道
        public int[] Channels { get; set; }

        //主动任务和其他任务通信用的Barrier
        public Barrier Rendezvous { get; }

        //同步显示数据用的二维数组
        public double[,] ViewData { get; set; }

        //同步显示数据用的事件
        public ManualResetEventSlim ViewDataSetEvent { get; set; }


        //是否开启了主动采图,是否正在主动采图
        private bool isDaqRunning;
        private bool isDaqReady;
        //主动任务是否退出
        private bool isDaqExit;
        //是否需要频率计算
        private bool isFrame;

        //标定数据
        private double a = 1.0;
        /// <summary>
        /// Starts at 1.0, while B starts at 0.0; the shown code only stores these values and never
        /// reads them.
        /// </summary>
        public double A
        {
            get
            {
                return a;
            }
            set
            {
                a = value;
            }
        }
        private double b = 0.0;
        public double B
        {
            get
            {
                return b;
            }
            set
            {
                b = value;
            }
        }

        //采样率
        public int SampleRate => (int)(AITask?.GetSampleRate() ?? 0);
        //校准配置
        public bool DisableCalibration => AITask?.GetDisableCalibration() ?? false;
        //已经采控件的数据个数
        public int AvailableSamples => AITask?.GetAvailableSamples() ?? 0;
        //采控件配置需要采集的数据个数
        public int SampleToAcquire => AITask?.GetSamplesToAcquire() ?? 0;

        //主动任务是否开启或正在运行的属性
        public bool IsDaqRunning
        {
            get
            {
                return isDaqRunning;
            }
            set
            {
                isDaqRunning = value;
            }
        }

        //主动任务是否就绪的属性
        public bool IsDaqReady
        {
            get
            {
                return isDaqReady;
            }
            set
            {
                isDaqReady = value;
            }
        }

        //主动任务是否退出的属性
        public bool IsDaqExit
        {
            get
            {
                return isDaqExit;
            }
            set
            {
                isDaqExit = value;
            }
        }

        //频率计算的属性
        public bool IsFrame
        {
            get
            {
                return isFrame;
            }
            set
            {
                isFrame = value;
            }
        }

        //构造函数
        public AITaskGlobalInfo(string deviceName)
        {
            AITask = null;
            // The barrier starts with zero participants, so each thread must call AddParticipant
            // before SignalAndWait.
            Rendezvous = new Barrier(0);
            // Created unsignaled, so a waiter blocks until some thread calls Set.
            ViewDataSetEvent = new ManualResetEventSlim();
            _deviceName = deviceName;
        }

        //获取实例
        public static AITaskGlobalInfo GetInstance(string deviceName)
        {
            // The lock makes the check and the insert one step, so two callers racing on a new
            // name still get the same object.
            lock(_instance)
            {
                // A null deviceName makes the dictionary throw ArgumentNullException.
                if(!_instance.ContainsKey(deviceName))
                {
                    _instance[deviceName] = new AITaskGlobalInfo(deviceName);
                }
                return _instance[deviceName];
            }
        }
    }
}
