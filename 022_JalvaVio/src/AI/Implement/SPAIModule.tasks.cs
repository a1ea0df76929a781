/*
 * Adapts several hardware acquisition-driver task objects to the common SPAITaskBase contract, one
 * wrapper class per board model. Each wrapper builds its driver task in the constructor from a
 * board number, keeps it in a get-only AIRawTask property, and answers every base-class query or
 * command by calling the matching driver member. Several board models share one driver type, so
 * groups of wrappers have the same bodies. The wrappers hold no state besides the driver object,
 * so they add no call order of their own. Where a wrapper does not call the driver, it supplies a
 * fixed answer instead: an empty ReadSinglePoint or Commit, GetDisableCalibration returning false,
 * or WaitUntilDone returning true.
 */
using System;
using JalvaVio.Exceptions;
using SeeSharpTools.JY.DSP.Utility;
using SeeSharpTools.JY.DSP.Fundamental;
using System.Windows;

namespace JalvaVio.AI.Implement
{
    /// <summary>
    /// This wraps a PRITATIX.JY5310AITask behind SPAITaskBase. Every member forwards to that one
    /// task, except ReadSinglePoint and Commit.
    /// </summary>
    class SPJYPXIe5315AITask : SPAITaskBase
    {
        /// <summary>
        /// boardNum arrives as object and is turned into an int by Convert.ToInt32 before the
        /// driver sees it. A boxed 3 or the string "3" both give 3, a double 2.5 gives 2 and 3.5
        /// gives 4 (ties round to even), and null gives 0. A non-numeric string throws
        /// FormatException, and a value outside int range throws OverflowException, so construction
        /// fails before any driver object exists.
        /// </summary>
        public SPJYPXIe5315AITask(object boardNum)
        {
            // The driver task is created here and only here, so one wrapper instance is tied to
            // one board number for its whole life.
            AIRawTask = new PRITATIX.JY5310AITask(Convert.ToInt32(boardNum));
        }

        /// <summary>
        /// Get-only auto-property assigned once in the constructor. It is public, so code holding
        /// the concrete wrapper type can reach driver members that SPAITaskBase does not expose.
        /// </summary>
        public PRITATIX.JY5310AITask AIRawTask { get; }

        public override string GetMode()
        {
            // Returns the text form of the driver's Mode value rather than the value itself, so
            // the base contract stays free of the PRITATIX type.
            return AIRawTask.Mode.ToString();
        }

        public override double GetSampleRate()
        {
            return AIRawTask.SampleRate;
        }

        public override int GetAvailableSamples()
        {
            // The explicit cast turns the driver's available-sample count into the int that the
            // base signature requires.
            return (int)AIRawTask.AvailableSamples;
        }

        public override int GetSamplesToAcquire()
        {
            // No cast is written here, so the PRITATIX SamplesToAcquire value must already convert
            // to int implicitly; a change to that property's type would surface here as a compile
            // error.
            return AIRawTask.SamplesToAcquire;
        }

        public override bool GetDisableCalibration()
        {
            return AIRawTask.DisableCalibration;
        }

        /// <summary>
        /// buf is passed by ref straight through, so whatever array reference the driver leaves in
        /// it is what the caller gets back. This two-dimensional overload gives no sample count, so
        /// how many samples are read is left to the driver.
        /// </summary>
        public override void ReadData(ref double[,] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        /// <summary>
        /// One-dimensional counterpart of the overload above, forwarded the same way with the
        /// caller's timeout.
        /// </summary>
        public override void ReadData(ref double[] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }
        /// <summary>
        /// Same as the two-dimensional read, but the caller fixes samplesPerChannel; the value is
        /// forwarded unchanged with no range check in the wrapper.
        /// </summary>
        public override void ReadData(ref double[,] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        /// <summary>
        /// The body is empty, so the driver is never called and the caller's buffer comes back
        /// exactly as passed, reference and contents alike.
        /// </summary>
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

        /// <summary>
        /// The -1 default only applies when the call is made through a reference typed as this
        /// class. A call through SPAITaskBase uses the default declared there, because C# takes
        /// optional values from the compile-time type.
        /// </summary>
        public override bool WaitUntilDone(int timeout = -1)
        {
            return AIRawTask.WaitUntilDone(timeout);
        }

        /// <summary>
        /// An empty override, so a call through the base contract succeeds and does nothing for
        /// this board.
        /// </summary>
        public override void Commit()
        {
        }
    }


    /// <summary>
    /// This wraps a TELTEZO.JY5320AITask. Seven other classes here use the same driver type with
    /// member-for-member identical bodies, so an edit to one has to be repeated in all eight to
    /// keep them alike.
    /// </summary>
    class SPJYPCIe5321AITask : SPAITaskBase
    {
        /// <summary>
        /// Same conversion as the other constructors: Convert.ToInt32 turns a boxed 1 or the string
        /// "1" into 1 and null into 0, and throws on text it cannot parse. The resulting number is
        /// the only argument the TELTEZO driver receives.
        /// </summary>
        public SPJYPCIe5321AITask(object boardNum)
        {
            AIRawTask = new TELTEZO.JY5320AITask(Convert.ToInt32(boardNum));
        }

        /// <summary>
        /// Typed as the shared TELTEZO task, so code that casts to this wrapper can use driver
        /// members that are absent from the base class.
        /// </summary>
        public TELTEZO.JY5320AITask AIRawTask { get; }

        public override string GetMode()
        {
            // The mode is reported as a string, so callers compare text rather than driver enum
            // values.
            return AIRawTask.Mode.ToString();
        }

        public override double GetSampleRate()
        {
            return AIRawTask.SampleRate;
        }

        public override int GetAvailableSamples()
        {
            // The explicit cast yields the int that the base method returns; the count itself
            // comes straight from the driver.
            return (int)AIRawTask.AvailableSamples;
        }

        /// <summary>
        /// The explicit cast narrows the TELTEZO count to int. In an unchecked build, a value beyond
        /// int range is not detected here.
        /// </summary>
        public override int GetSamplesToAcquire()
        {
            return (int)AIRawTask.SamplesToAcquire;
        }

        public override bool GetDisableCalibration()
        {
            return AIRawTask.DisableCalibration;
        }

        /// <summary>
        /// The ref array and the timeout go to the driver unchanged; the wrapper neither allocates
        /// nor checks buf.
        /// </summary>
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

        /// <summary>
        /// Unlike the PRITATIX wrapper, single-point reads reach the driver here, and the buffer is
        /// passed by ref so the driver may fill it or replace it.
        /// </summary>
        public override void ReadSinglePoint(ref double[] buffer)
        {
            AIRawTask.ReadSinglePoint(ref buffer);
        }

        public override void Start()
        {
            // Start and Stop are one-line calls to the driver, so any rule about calling Start
            // before ReadData comes from the driver and not from this class.
            AIRawTask.Start();
        }

        public override void Stop()
        {
            AIRawTask.Stop();
        }

        public override bool WaitUntilDone(int timeout = -1)
        {
            // The driver's bool result is returned unchanged, and the timeout is passed through as
            // given, including the -1 default.
            return AIRawTask.WaitUntilDone(timeout);
        }

        /// <summary>
        /// Commit stays empty for every TELTEZO-based wrapper, so configuration reaches the driver
        /// only through its own members.
        /// </summary>
        public override void Commit()
        {
        }
    }

    /// <summary>
    /// PXIe counterpart of SPJYPCIe5321AITask on the same TELTEZO driver type. The members are
    /// declared in a slightly different order, but each body matches its PCIe twin.
    /// </summary>
    class SPJYPXIe5321AITask : SPAITaskBase
    {
        public SPJYPXIe5321AITask(object boardNum)
        {
            // Convert.ToInt32 runs before the driver constructor, so a bad boardNum throws here
            // and AIRawTask is never assigned.
            AIRawTask = new TELTEZO.JY5320AITask(Convert.ToInt32(boardNum));
        }

        public TELTEZO.JY5320AITask AIRawTask { get; }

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
            // The cast narrows the driver's SamplesToAcquire to int in the same way as the PCIe
            // 5321 wrapper.
            return (int)AIRawTask.SamplesToAcquire;
        }

        public override void ReadData(ref double[,] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        /// <summary>
        /// Reports the driver's calibration flag directly; the wrapper keeps no copy of it.
        /// </summary>
        public override bool GetDisableCalibration()
        {
            return AIRawTask.DisableCalibration;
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
            // Forwards the single-point read. The array may be replaced by the driver because it
            // is passed by ref.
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
            // Returns whatever the driver reports after waiting up to the given timeout.
            return AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {
        }
    }


    /// <summary>
    /// This is the same driver type and body as the other TELTEZO-based wrappers. Any change here
    /// belongs in all eight of them.
    /// </summary>
    class SPJYPCIe5322AITask : SPAITaskBase
    {
        /// <summary>
        /// Builds its own TELTEZO task, so two wrappers made with the same board number hold
        /// separate driver objects.
        /// </summary>
        public SPJYPCIe5322AITask(object boardNum)
        {
            AIRawTask = new TELTEZO.JY5320AITask(Convert.ToInt32(boardNum));
        }

        public TELTEZO.JY5320AITask AIRawTask { get; }

        public override string GetMode()
        {
            // Text form of the driver mode, the same as in the other TELTEZO wrappers.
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
            // Narrowed to int by an explicit cast, matching the other TELTEZO wrappers.
            return (int)AIRawTask.SamplesToAcquire;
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
            // samplesPerChannel and timeOut go to the driver in the same order as they are
            // received.
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadData(ref double[] buf, int samplesPerChannel, int timeOut)
        {
            AIRawTask.ReadData(ref buf, samplesPerChannel, timeOut);
        }

        public override void ReadSinglePoint(ref double[] buffer)
        {
            // Single-point read forwarded by ref, so the driver may fill the caller's array or
            // hand back a new one.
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

        /// <summary>
        /// Empty, like the Commit of every TELTEZO-based wrapper.
        /// </summary>
        public override void Commit()
        {
        }
    }

    /// <summary>
    /// This is the same driver type and body as the other TELTEZO-based wrappers. Any change here
    /// belongs in all eight of them.
    /// </summary>
    class SPJYPXIe5322AITask : SPAITaskBase
    {
        public SPJYPXIe5322AITask(object boardNum)
        {
            // Board number goes through Convert.ToInt32; for example a boxed long 4 becomes 4,
            // while a long above int.MaxValue throws OverflowException.
            AIRawTask = new TELTEZO.JY5320AITask(Convert.ToInt32(boardNum));
        }

        public TELTEZO.JY5320AITask AIRawTask { get; }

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
            // The available count is cast to int before it is returned.
            return (int)AIRawTask.AvailableSamples;
        }

        public override int GetSamplesToAcquire()
        {
            return (int)AIRawTask.SamplesToAcquire;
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
            // Two-dimensional read with an explicit per-channel count, passed straight to the
            // driver.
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

        public override bool WaitUntilDone(int timeout = -1)
        {
            // The timeout is forwarded and the driver's result returned as is.
            return AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {
        }
    }


    /// <summary>
    /// This is the same driver type and body as the other TELTEZO-based wrappers. Any change here
    /// belongs in all eight of them.
    /// </summary>
    class SPJYPCIe5323AITask : SPAITaskBase
    {
        public SPJYPCIe5323AITask(object boardNum)
        {
            // The wrapper is fully set up once the driver task exists; no further setup call is
            // made from this class.
            AIRawTask = new TELTEZO.JY5320AITask(Convert.ToInt32(boardNum));
        }

        public TELTEZO.JY5320AITask AIRawTask { get; }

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
            // Returns the driver's current count cast to int; the wrapper does no buffering.
            return (int)AIRawTask.AvailableSamples;
        }

        public override int GetSamplesToAcquire()
        {
            return (int)AIRawTask.SamplesToAcquire;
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
            // Unlike the wrappers with empty bodies, a single-point read here reaches the driver.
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
            // The optional -1 applies only to calls typed as this class; through SPAITaskBase the
            // base default is used.
            return AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {
        }
    }

    /// <summary>
    /// This is the same driver type and body as the other TELTEZO-based wrappers. Any change here
    /// belongs in all eight of them.
    /// </summary>
    class SPJYPXIe5323AITask : SPAITaskBase
    {
        public SPJYPXIe5323AITask(object boardNum)
        {
            // Same TELTEZO construction as its PCIe 5323 twin, keyed only by the converted board
            // number.
            AIRawTask = new TELTEZO.JY5320AITask(Convert.ToInt32(boardNum));
        }

        public TELTEZO.JY5320AITask AIRawTask { get; }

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
            return (int)AIRawTask.SamplesToAcquire;
        }

        public override void ReadData(ref double[,] buf, int timeOut)
        {
            AIRawTask.ReadData(ref buf, timeOut);
        }

        public override bool GetDisableCalibration()
        {
            // Calibration flag read live from the driver on each call.
            return AIRawTask.DisableCalibration;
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
            // Forwards by ref, so the caller's array may be filled or replaced by the driver.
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
    /// This is the same driver type and body as the other TELTEZO-based wrappers. Any change here
    /// belongs in all eight of them.
    /// </summary>
    class SPJYPCIe5324AITask : SPAITaskBase
    {
        public SPJYPCIe5324AITask(object boardNum)
        {
            // The converted board number is the only thing passed to the driver; no other
            // configuration happens here.
            AIRawTask = new TELTEZO.JY5320AITask(Convert.ToInt32(boardNum));
        }

        public TELTEZO.JY5320AITask AIRawTask { get; }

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
            // The explicit cast keeps the return type int, as in the other TELTEZO wrappers.
            return (int)AIRawTask.SamplesToAcquire;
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
            // Single-point read forwarded to the shared TELTEZO driver type.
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

        /// <summary>
        /// Empty, so Commit has no effect for this board.
        /// </summary>
        public override void Commit()
        {
        }
    }

    /// <summary>
    /// This is the same driver type and body as the other TELTEZO-based wrappers. Any change here
    /// belongs in all eight of them.
    /// </summary>
    class SPJYPXIe5324AITask : SPAITaskBase
    {
        public SPJYPXIe5324AITask(object boardNum)
        {
            // Convert.ToInt32 gives 0 for a null boardNum, so a missing value quietly selects
            // board 0.
            AIRawTask = new TELTEZO.JY5320AITask(Convert.ToInt32(boardNum));
        }

        public TELTEZO.JY5320AITask AIRawTask { get; }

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
            // Cast to int like every other TELTEZO wrapper.
            return (int)AIRawTask.SamplesToAcquire;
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
            // By-ref forward of the single-point read to the driver.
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
            // The driver decides both how long to wait and what the returned bool means; the
            // wrapper adds nothing.
            return AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {
        }
    }

    /// <summary>
    /// Wraps the JYPXIe69852 driver task. Three members give fixed answers instead of calling the
    /// driver: GetDisableCalibration always returns false, and ReadSinglePoint and Commit do
    /// nothing.
    /// </summary>
    class SPJYPXIe69852AITask : SPAITaskBase
    {
        public SPJYPXIe69852AITask(object boardNum)
        {
            // The board number is converted with Convert.ToInt32 exactly as in the other wrappers,
            // so the same null and parse rules apply.
            AIRawTask = new JYPXIe69852.JYPXIe69852AITask(Convert.ToInt32(boardNum));
        }

        public JYPXIe69852.JYPXIe69852AITask AIRawTask { get; }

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
            // No cast here, so this driver's SamplesToAcquire must convert to int implicitly.
            return AIRawTask.SamplesToAcquire;
        }

        public override bool GetDisableCalibration()
        {
            // Always false, whatever the driver's settings, so callers see calibration as enabled
            // for this board.
            return false;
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

        /// <summary>
        /// The body is empty: the driver is not called and the caller's buffer comes back
        /// unchanged.
        /// </summary>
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
            // Result and timeout go straight through to the driver.
            return AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {
        }
    }

    /// <summary>
    /// This wraps a ZENDEREX.JY9516AITask. It differs from the other wrappers in that Commit is
    /// forwarded to the driver.
    /// </summary>
    class SPJYPXIe9516AITask : SPAITaskBase
    {
        public SPJYPXIe9516AITask(object boardNum)
        {
            // Creates the ZENDEREX task from the converted board number; a null argument becomes
            // board 0.
            AIRawTask = new ZENDEREX.JY9516AITask(Convert.ToInt32(boardNum));
        }

        public ZENDEREX.JY9516AITask AIRawTask { get; }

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
            // Returned without a cast, so the ZENDEREX SamplesToAcquire value must convert to int
            // implicitly.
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
            // Single-point read forwarded by ref to the driver.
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
            // Returns true at once without calling the driver, and the timeout argument goes
            // unread, so a caller relying on this call to block gets no wait.
            return true;
        }

        public override void Commit()
        {
            // The only Commit in these wrappers that reaches a driver; callers that skip Commit
            // for other boards reach the driver here when they call it.
            AIRawTask.Commit();
        }
    }


    /// <summary>
    /// This wraps a ZALDARIX.JY9813AITask. The calibration flag is fixed here rather than read from
    /// the driver.
    /// </summary>
    class SPJYPXIe9813AITask : SPAITaskBase
    {
        /// <summary>
        /// Builds the ZALDARIX task once from the converted board number.
        /// </summary>
        public SPJYPXIe9813AITask(object boardNum)
        {
            AIRawTask = new ZALDARIX.JY9813AITask(Convert.ToInt32(boardNum));
        }

        public ZALDARIX.JY9813AITask AIRawTask { get; }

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
            // Explicit cast to int of the driver's sample count.
            return (int)AIRawTask.SamplesToAcquire;
        }

        public override bool GetDisableCalibration()
        {
            // Always false, so whatever the driver holds, callers are told calibration is not
            // disabled.
            return false;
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

        /// <summary>
        /// Empty: no driver call, and the buffer passed by ref is returned untouched.
        /// </summary>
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
            // Forwards the timeout and returns the driver's bool unchanged.
            return AIRawTask.WaitUntilDone(timeout);
        }

        public override void Commit()
        {
        }
    }

    /// <summary>
    /// Wraps the JY9810 driver task, as SPJYPXIe9817AITask does with the same bodies.
    /// ReadSinglePoint and Commit are empty here.
    /// </summary>
    class SPJYPXIe9815AITask : SPAITaskBase
    {
        public SPJYPXIe9815AITask(object boardNum)
        {
            // Board number conversion follows the same Convert.ToInt32 rules as every other
            // constructor here.
            AIRawTask = new JY9810.JY9810AITask(Convert.ToInt32(boardNum));
        }

        public JY9810.JY9810AITask AIRawTask { get; }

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
            // The count is cast to int before it is returned.
            return (int)AIRawTask.SamplesToAcquire;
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

        /// <summary>
        /// The body is empty, so the caller's buffer is neither read nor written.
        /// </summary>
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
    /// Second wrapper over the JY9810 driver type; every member body matches SPJYPXIe9815AITask, so
    /// edits to one belong in both.
    /// </summary>
    class SPJYPXIe9817AITask : SPAITaskBase
    {
        public SPJYPXIe9817AITask(object boardNum)
        {
            // A separate JY9810 task is created for each wrapper instance.
            AIRawTask = new JY9810.JY9810AITask(Convert.ToInt32(boardNum));
        }

        public JY9810.JY9810AITask AIRawTask { get; }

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
            return (int)AIRawTask.SamplesToAcquire;
        }

        public override bool GetDisableCalibration()
        {
            // Unlike the 9813 and 69852 wrappers, the calibration flag here is read from the
            // driver.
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

        /// <summary>
        /// Empty, like its 9815 twin: no driver call, and the buffer is unchanged.
        /// </summary>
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
            // The driver's result is returned as is.
            return AIRawTask.WaitUntilDone(timeout);
        }

        /// <summary>
        /// No-op Commit, matching the 9815 wrapper.
        /// </summary>
        public override void Commit()
        {
        }
    }

    /// <summary>
    /// This wraps a ZALLENOR.JY5500AITask. Three more wrappers use the same driver type with
    /// identical bodies, so a change to one belongs in all four.
    /// </summary>
    class SPJYPXIe5510AITask : SPAITaskBase
    {
        public SPJYPXIe5510AITask(object boardNum)
        {
            // Convert.ToInt32 runs first, so a bad boardNum throws before the ZALLENOR task is
            // built.
            AIRawTask = new ZALLENOR.JY5500AITask(Convert.ToInt32(boardNum));
        }

        public ZALLENOR.JY5500AITask AIRawTask { get; }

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
            // The available count, unlike SamplesToAcquire below, goes through an explicit cast to
            // int.
            return (int)AIRawTask.AvailableSamples;
        }

        /// <summary>
        /// This is returned without a cast, so the ZALLENOR property converts implicitly to int. The
        /// other ZALLENOR wrappers rely on the same fact.
        /// </summary>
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
            // Single-point read forwarded to the driver by ref.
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
            // The timeout passes through; with the class default it is -1 when called through this
            // type.
            return AIRawTask.WaitUntilDone(timeout);
        }

        /// <summary>
        /// Empty for all four ZALLENOR wrappers.
        /// </summary>
        public override void Commit()
        {
        }
    }
    /// <summary>
    /// This is the same driver type and body as SPJYPXIe5510AITask. Keep the four ZALLENOR-based
    /// wrappers in step.
    /// </summary>
    class SPJYPXIe5511AITask : SPAITaskBase
    {
        public SPJYPXIe5511AITask(object boardNum)
        {
            // Builds its own ZALLENOR task from the converted board number.
            AIRawTask = new ZALLENOR.JY5500AITask(Convert.ToInt32(boardNum));
        }

        public ZALLENOR.JY5500AITask AIRawTask { get; }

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
            // No cast, the same as in the 5510 wrapper.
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
            // The ref buffer goes to the driver, which may fill or replace it.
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

        /// <summary>
        /// Commit does nothing for this board.
        /// </summary>
        public override void Commit()
        {
        }
    }

    /// <summary>
    /// This is the same driver type and body as SPJYPXIe5510AITask. Keep the four ZALLENOR-based
    /// wrappers in step.
    /// </summary>
    class SPJYPXIe5515AITask : SPAITaskBase
    {
        public SPJYPXIe5515AITask(object boardNum)
        {
            // Same construction as the other ZALLENOR wrappers; a null argument becomes board 0.
            AIRawTask = new ZALLENOR.JY5500AITask(Convert.ToInt32(boardNum));
        }

        public ZALLENOR.JY5500AITask AIRawTask { get; }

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
            // Implicit conversion to int, as in the other ZALLENOR wrappers.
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
            // Single-point read forwarded by ref.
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

        /// <summary>
        /// An empty Commit, in step with the rest of this ZALLENOR group.
        /// </summary>
        public override void Commit()
        {
        }
    }

    /// <summary>
    /// This is the same driver type and body as SPJYPXIe5510AITask. Keep the four ZALLENOR-based
    /// wrappers in step.
    /// </summary>
    class SPJYPXIe5516AITask : SPAITaskBase
    {
        public SPJYPXIe5516AITask(object boardNum)
        {
            // The last ZALLENOR wrapper, constructed the same way from the converted board number.
            AIRawTask = new ZALLENOR.JY5500AITask(Convert.ToInt32(boardNum));
        }

        public ZALLENOR.JY5500AITask AIRawTask { get; }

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
            // Returned without a cast, relying on the same implicit conversion as its three
            // siblings.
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
            // By-ref forward to the driver's single-point read.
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
            // The timeout is passed through and the driver's bool is returned unchanged.
            return AIRawTask.WaitUntilDone(timeout);
        }

        /// <summary>
        /// Empty, so a Commit call has no effect for this board.
        /// </summary>
        public override void Commit()
        {
        }
    }
}
