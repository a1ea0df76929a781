/*
 * Wraps six cards behind SPAITaskBase so the rest of the program can start, read and stop any of
 * them through one set of calls. Each adapter turns the board number into an int and builds one
 * driver task for that board in its constructor, then passes the interface calls on to that task.
 * The 5312 and 5315 adapters both use the PRITATIX task type, and the 5511 and 5515 both use the
 * ZALLENOR type. Settings that are specific to a driver are made on the public AIRawTask before
 * Start. After that, data is read or WaitUntilDone is awaited, and Stop ends the run. No adapter
 * keeps any state of its own beyond that one driver task.
 */
using System;

namespace JalvaVio.AI.Implement
{
    /// <summary>
    /// Adapts one AlsaDex card to the common AI task interface; every member forwards straight
    /// to the wrapped driver task, so behaviour, exceptions and timeouts are those of the driver.
    /// </summary>
    class SPAlsaDexAITask : SPAITaskBase
    {
        /// <summary>
        /// Get-only and assigned once in the constructor, so an adapter stays bound to the same
        /// driver task for its whole life. Any setting the interface has no member for can only be
        /// made through this property.
        /// </summary>
        public AlsaDex.AlsaDexAITask AIRawTask { get; }
        /// <summary>
        /// boardNum goes through Convert.ToInt32, so an int passes as is and a string such as "3"
        /// parses to 3. A double 2.5 rounds to even and gives 2, null gives 0, and a non-numeric
        /// string throws FormatException before any driver task is built.
        /// </summary>
        public SPAlsaDexAITask(object boardNum)
        {
            this.AIRawTask = new AlsaDex.AlsaDexAITask(Convert.ToInt32(boardNum));
        }

        /// <summary>
        /// The driver's Mode value is turned into text here, so callers compare mode names as
        /// strings rather than depending on the driver's own mode type.
        /// </summary>
        public override string GetMode()
        {
            return AIRawTask.Mode.ToString();
        }
        public override double GetSampleRate()
        {
            return AIRawTask.SampleRate;
        }

        /// <summary>
        /// The driver's count goes through an explicit int cast, so the interface reports it as int
        /// whatever numeric type the driver uses. This is the number of samples ready to read now,
        /// unlike GetSamplesToAcquire, which returns the configured total.
        /// </summary>
        public override int GetAvailableSamples()
        {
            return (int)AIRawTask.AvailableSamples;
        }
        public override int GetSamplesToAcquire()
        {
            return AIRawTask.SamplesToAcquire;
        }
        public override bool GetDisableCalibration()
        {
            return AIRawTask.DisableCalibration;
        }

        /// <summary>
        /// buf is passed on by ref, so the driver may fill the caller's array or replace it with a
        /// new one. Callers should read their variable again after the call rather than keep an
        /// earlier copy of the reference.
        /// </summary>
        public override void ReadData(ref double[,] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        /// <summary>
        /// The one-dimensional overload hands the same buffer to the driver, which decides how
        /// channels are laid out in it; nothing is rearranged here.
        /// </summary>
        public override void ReadData(ref double[] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        /// <summary>
        /// samplesPerChannel and timeOut are forwarded unchanged, so any range checks and the unit
        /// of timeOut are the driver's.
        /// </summary>
        public override void ReadData(ref double[,] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadSinglePoint(ref double[] buffer)
        {
            AIRawTask.ReadSinglePoint(ref buffer);
        }

        public override void Start()
        {
            AIRawTask.Start();
        }

        public override void Stop()
        {
            AIRawTask.Stop();
        }

        /// <summary>
        /// The -1 default matches SPAITaskBase. C# takes a default from the declared type at the
        /// call site, so a call made through the base reference also sends -1.
        /// </summary>
        public override bool WaitUntilDone(int timeout = -1)
        {
            return AIRawTask.WaitUntilDone(timeout);
        }

        /// <summary>
        /// Commit returns at once without touching the driver task, so calling it before or after
        /// Start leaves the card as it was.
        /// </summary>
        public override void Commit()
        {
        }
    }
    /// <summary>
    /// Adapts a JYPCIe5113 card; it wraps a VALDERIX task and forwards each call to it like the other
    /// adapters.
    /// </summary>
    class SPJYPCIe5113AITask : SPAITaskBase
    {
        /// <summary>
        /// Each 5113 adapter owns its own VALDERIX task, so two adapters built for the same board
        /// number hold two separate driver objects.
        /// </summary>
        public VALDERIX.JY5113AITask AIRawTask { get; }
        public SPJYPCIe5113AITask(object boardNum)
        {
            this.AIRawTask = new VALDERIX.JY5113AITask(Convert.ToInt32(boardNum));
        }

        public override string GetMode()
        {
            return AIRawTask.Mode.ToString();
        }

        public override double GetSampleRate()
        {
            return AIRawTask.SampleRate;
        }
        /// <summary>
        /// These getters are ordered differently from the AlsaDex adapter. This has no effect,
        /// since each one reads a single driver property on its own.
        /// </summary>
        public override int GetSamplesToAcquire()
        {
            return AIRawTask.SamplesToAcquire;
        }

        public override int GetAvailableSamples()
        {
            return (int)AIRawTask.AvailableSamples;
        }
        public override bool GetDisableCalibration()
        {
            return AIRawTask.DisableCalibration;
        }

        public override void ReadData(ref double[,] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        public override void ReadData(ref double[] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        public override void ReadData(ref double[,] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadSinglePoint(ref double[] buffer)
        {
            AIRawTask.ReadSinglePoint(ref buffer);
        }

        public override void Start()
        {
            AIRawTask.Start();
        }

        public override void Stop()
        {
            AIRawTask.Stop();
        }

        /// <summary>
        /// The returned flag is the driver's own answer, so what false means, such as a timeout or
        /// a run still in progress, is decided by the driver.
        /// </summary>
        public override bool WaitUntilDone(int timeout = -1)
        {
            return AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {
        }
    }
    /// <summary>
    /// Adapts a JYPCIe5312 card through the PRITATIX driver task, which it shares with the 5315
    /// adapter.
    /// </summary>
    class SPJYPCIe5312AITask : SPAITaskBase
    {
        /// <summary>
        /// Card-specific settings are made on this PRITATIX task; the same type also serves the 5315,
        /// so settings written for one card family apply to both.
        /// </summary>
        public PRITATIX.JY5310AITask AIRawTask { get; }
        public SPJYPCIe5312AITask(object boardNum)
        {
            // A new PRITATIX task is created for every 5312 adapter, separate from the one any
            // 5315 adapter creates. The two adapters share the driver type, not the object.
            this.AIRawTask = new PRITATIX.JY5310AITask(Convert.ToInt32(boardNum));
        }

        public override string GetMode()
        {
            return AIRawTask.Mode.ToString();
        }
        public override double GetSampleRate()
        {
            return AIRawTask.SampleRate;
        }

        public override int GetAvailableSamples()
        {
            return (int)AIRawTask.AvailableSamples;
        }
        public override int GetSamplesToAcquire()
        {
            return AIRawTask.SamplesToAcquire;
        }
        public override bool GetDisableCalibration()
        {
            return AIRawTask.DisableCalibration;
        }

        public override void ReadData(ref double[,] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        public override void ReadData(ref double[] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        public override void ReadData(ref double[,] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadSinglePoint(ref double[] buffer)
        {
        }

        public override void Start()
        {
            AIRawTask.Start();
        }

        public override void Stop()
        {
            AIRawTask.Stop();
        }

        public override bool WaitUntilDone(int timeout = -1)
        {
            return AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {
        }
    }
    /// <summary>
    /// Adapts a JYPCIe5315 card through the same PRITATIX driver task as the 5312, so both behave
    /// alike for every forwarded call.
    /// </summary>
    class SPJYPCIe5315AITask : SPAITaskBase
    {
        public PRITATIX.JY5310AITask AIRawTask { get; }
        public SPJYPCIe5315AITask(object boardNum)
        {
            // As with the 5312 adapter, boardNum is converted with Convert.ToInt32 and this
            // adapter builds its own PRITATIX task for that board.
            this.AIRawTask = new PRITATIX.JY5310AITask(Convert.ToInt32(boardNum));
        }

        public override string GetMode()
        {
            return AIRawTask.Mode.ToString();
        }
        public override double GetSampleRate()
        {
            return AIRawTask.SampleRate;
        }

        public override int GetAvailableSamples()
        {
            return (int)AIRawTask.AvailableSamples;
        }
        public override int GetSamplesToAcquire()
        {
            return AIRawTask.SamplesToAcquire;
        }
        public override bool GetDisableCalibration()
        {
            return AIRawTask.DisableCalibration;
        }

        public override void ReadData(ref double[,] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        public override void ReadData(ref double[] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        public override void ReadData(ref double[,] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadSinglePoint(ref double[] buffer)
        {
        }

        public override void Start()
        {
            AIRawTask.Start();
        }

        public override void Stop()
        {
            AIRawTask.Stop();
        }

        public override bool WaitUntilDone(int timeout = -1)
        {
            return AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {
        }
    }
    /// <summary>
    /// Adapts a JYPCIe5511 card through the ZALLENOR driver task, which it shares with the 5515
    /// adapter.
    /// </summary>
    class SPJYPCIe5511AITask : SPAITaskBase
    {
        /// <summary>
        /// Card-specific settings are made on this ZALLENOR task.
        /// </summary>
        public ZALLENOR.JY5500AITask AIRawTask { get; }
        public SPJYPCIe5511AITask(object boardNum)
        {
            // Each 5511 adapter builds its own ZALLENOR task. A 5515 adapter for the same board
            // number would hold a separate object of the same type.
            this.AIRawTask = new ZALLENOR.JY5500AITask(Convert.ToInt32(boardNum));
        }
        public override string GetMode()
        {
            return AIRawTask.Mode.ToString();
        }

        public override double GetSampleRate()
        {
            return AIRawTask.SampleRate;
        }

        public override int GetSamplesToAcquire()
        {
            return AIRawTask.SamplesToAcquire;
        }

        public override int GetAvailableSamples()
        {
            return (int)AIRawTask.AvailableSamples;
        }
        public override bool GetDisableCalibration()
        {
            return AIRawTask.DisableCalibration;
        }

        public override void ReadData(ref double[,] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        public override void ReadData(ref double[] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        public override void ReadData(ref double[,] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadSinglePoint(ref double[] buffer)
        {
            // The base contract ties single-point reads to SCAN mode. This adapter forwards the
            // call without checking the mode, so what happens in any other mode is up to the
            // ZALLENOR driver.
            AIRawTask.ReadSinglePoint(ref buffer);
        }

        public override void Start()
        {
            AIRawTask.Start();
        }

        public override void Stop()
        {
            AIRawTask.Stop();
        }

        public override bool WaitUntilDone(int timeout = -1)
        {
            return AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {
        }
    }
    /// <summary>
    /// Adapts a JYPCIe5515 card through the ZALLENOR driver task, exactly as the 5511 adapter does.
    /// </summary>
    class SPJYPCIe5515AITask : SPAITaskBase
    {
        public ZALLENOR.JY5500AITask AIRawTask { get; }
        public SPJYPCIe5515AITask(object boardNum)
        {
            // Same construction as the 5511 adapter: one ZALLENOR task per adapter, created for
            // the converted board number.
            this.AIRawTask = new ZALLENOR.JY5500AITask(Convert.ToInt32(boardNum));
        }

        public override string GetMode()
        {
            return AIRawTask.Mode.ToString();
        }

        public override double GetSampleRate()
        {
            return AIRawTask.SampleRate;
        }

        public override int GetAvailableSamples()
        {
            return (int)AIRawTask.AvailableSamples;
        }
        public override int GetSamplesToAcquire()
        {
            return AIRawTask.SamplesToAcquire;
        }
        public override bool GetDisableCalibration()
        {
            return AIRawTask.DisableCalibration;
        }

        public override void ReadData(ref double[,] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        public override void ReadData(ref double[] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        public override void ReadData(ref double[,] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadSinglePoint(ref double[] buffer)
        {
            AIRawTask.ReadSinglePoint(ref buffer);
        }

        public override void Start()
        {
            AIRawTask.Start();
        }

        public override void Stop()
        {
            AIRawTask.Stop();
        }

        /// <summary>
        /// Calls such as Stop and WaitUntilDone reach the driver in whatever order the caller makes
        /// them. The adapter adds no sequencing or waiting of its own.
        /// </summary>
        public override bool WaitUntilDone(int timeout = -1)
        {
            return AIRawTask.WaitUntilDone(timeout);
        }

        /// <summary>
        /// As in all six adapters, Commit does nothing here. It can be called at any point without
        /// affecting the 5515's driver task.
        /// </summary>
        public override void Commit()
        {
        }
    }

}
