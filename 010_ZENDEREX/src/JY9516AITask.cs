using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZENDEREX
{
  public class JY9516AITask
  {
    private readonly JY9516Device _device;
    private double _userRequiredSampleRate = 256e3;
    private int _userRequiredSamplesToAcquire = 100;
    private ulong _availableSamples;
    private ulong _transferedSamples;
    private bool _overflow;
    private bool _isRunning;
    private uint _actualReadLength;
    private int _result;
    private bool _filterSettled;
    private bool _disableCalibration;

    /// <summary>
    /// Gets the device bound to the task.
    /// </summary>
    public JY9516Device Device
    {
      get { return _device; }
    }

    /// <summary>
    /// Gets the opened channels in current task.
    /// </summary>
    public List<AIChannel> Channels
    {
      get;
    }

    /// <summary>
    /// Gets the parameters of reference trigger.
    /// </summary>
    public AITrigger Trigger
    {
      get;
    }

    /// <summary>
    /// Gets signal export of current task.
    /// </summary>
    public AISignalExport SignalExport
    {
      get;
    }

    /// <summary>
    /// Gets the parameters of task synchronization.
    /// </summary>
    public Sync Sync
    {
      get;
    }

    public AIDigitalFiltering DigitalFiltering
    {
      get;
    }

    /// <summary>
    /// Gets or sets the sampling mode of the task.
    /// </summary>
    public AIMode Mode
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets analog input sample rate.
    /// </summary>
    public double SampleRate
    {
      get
      {
        return _userRequiredSampleRate;
      }
      set
      {
        // Allowed range is 62.5 Sa/s to 256 kSa/s inclusive. ConfigSampleRate further limits
        // WideBandwidth mode to 128 kSa/s.
        if (value > 256e3 || value < 62.5)
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Sample rate parameters invalid, the maximum is {0}, the minimum is {1}", 256e3, 62.5));
        }
        _userRequiredSampleRate = value;
      }
    }

    /// <summary>
    /// Gets or sets samples count per channel to acquire.
    /// </summary>
    public int SamplesToAcquire
    {
      get
      {
        return _userRequiredSamplesToAcquire;
      }
      set
      {
        // Values below 1, including zero and negatives, are clamped to 1 rather than rejected.
        if (value < 1)
        {
          _userRequiredSamplesToAcquire = 1;
        }
        else
        {
          _userRequiredSamplesToAcquire = value;
        }
      }
    }

    /// <summary>
    /// Gets teh sampling state of the task.
    /// </summary>
    public SamplingState State
    {
      get
      {
        // Single mode and a stopped task report Idle without querying the driver.
        if (_isRunning && Mode != AIMode.Single)
        {
          int state;
          // The driver's status integer is cast straight to SamplingState, so the enum values must
          // match the driver's codes.
          _result = JY9516Import.ZENDEREX_AI_CheckRxStatus(_device.Handle, out state);
          if (_result != SolbeNor.SUCCESS)
          {
            throw new JYDriverException(JYDriverExceptionPublic.InterError, SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
          }
          return (SamplingState)state;
        }
        return SamplingState.Idle;
      }
    }

    /// <summary>
    /// Gets the available samples per channel left in the buffer.
    /// </summary>
    public ulong AvailableSamples
    {
      get
      {
        if (_isRunning)
        {
          // Single-point mode never has buffered samples, so the buffer status query is skipped.
          if (Mode == AIMode.Single)
          {
            return 0;
          }
          // One call refreshes both counters and the overflow flag; TransferedSamples uses the
          // same query.
          _result = JY9516Import.ZENDEREX_AI_CheckBufferStatus(_device.Handle, out _availableSamples, out _transferedSamples, out _overflow);
          if (_result != SolbeNor.SUCCESS)
          {
            throw new JYDriverException(JYDriverExceptionPublic.InterError, SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
          }
          // Overflow is reported as an exception, not a count, so a caller polling this property
          // sees the fault at once.
          if(_overflow)
          {
            throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "An overflow error occurred on the onboard buffer");
          }
          return _availableSamples;
        }
        return 0;
      }
    }

    /// <summary>
    /// Gets transfered samples per channel since the task started.
    /// </summary>
    public ulong TransferedSamples
    {
      get
      {
        if (_isRunning)
        {
          // Unlike AvailableSamples, this runs in Single mode too and raises a plain Exception on
          // driver error.
          _result = JY9516Import.ZENDEREX_AI_CheckBufferStatus(_device.Handle, out _availableSamples, out _transferedSamples, out _overflow);
          if (_result != SolbeNor.SUCCESS)
          {
            throw new Exception(SolbeNor.GetErrorCodeMessage(_result));
          }
          if (_overflow)
          {
            throw new JYDriverException(JYDriverExceptionPublic.BufferOverflow, "An overflow error occurred in the onboard buffer.");
          }
          return _transferedSamples;
        }
        return 0;
      }
    }

    internal bool FilterSettled
    {
      get
      {
        // The driver's return code is ignored here, so on failure the last stored value is
        // returned.
        JY9516Import.ZENDEREX_AI_GetFilterState(Device.Handle, out _filterSettled);
        return _filterSettled;
      }
    }

    public SampleInfo SampleInfo
    {
      get
      {
        // Derived from the current sample rate and low-pass mode; Commit uses its GroupDelay to
        // size the filter wait.
        return JY9516Device.ParseSampleRate(SampleRate, DigitalFiltering.LPF.Mode);
      }
    }

    public bool DisableCalibration
    {
      get
      {
        return _disableCalibration;
      }
      set
      {
        _disableCalibration = value;
      }
    }

    /// <summary>
    /// Shared setup for both public constructors. The default trigger is an immediate start with no
    /// pre-trigger samples.
    /// </summary>
    private JY9516AITask()
    {
      Channels = new List<AIChannel>();
      Trigger = new AITrigger(AITriggerType.Immediately, AITriggerMode.Start, 0, 0);
      DisableCalibration = false;
    }

    public JY9516AITask(int slotNumber) : this()
    {
      // The device comes from a shared instance lookup, so several tasks on the same slot work
      // with the same device object.
      _device = JY9516Device.GetInstance(slotNumber);
      // Sync and signal export are bound to this device's handle, so they can only be built after
      // the device is resolved.
      Sync = new Sync(Device.Handle);
      SignalExport = new AISignalExport(Device.Handle);
      DigitalFiltering = new AIDigitalFiltering();
    }

    public JY9516AITask(string cardName) : this()
    {
      _device = JY9516Device.GetInstance(cardName);
      Sync = new Sync(Device.Handle);
      SignalExport = new AISignalExport(Device.Handle);
      DigitalFiltering = new AIDigitalFiltering();
    }

    /// <summary>
    /// Adds a input channel on the device to the AI task.
    /// </summary>
    /// <param name="chID">Physical channel ID to add to the task.</param>
    /// <param name="rangeLow">The minimum value of the channel to operate.</param>
    /// <param name="rangeHigh">The maximum value of the channel to operate.</param>
    /// <param name="enableIEPE">Enable or disable IEPE excittation.</param>
    public void AddChannel(int chID, double rangeLow, double rangeHigh, Coupling coupling, bool enableIEPE)
    {
      if (_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot add channels while task is runing.");
      }
      // -1 replaces any existing channels with all 16 channels, each using the same settings.
      if (chID == -1)
      {
        Channels.Clear();
        for (int i = 0; i < 16; ++i)
        {
          var channel = new AIChannel(i, rangeLow, rangeHigh, coupling, enableIEPE);
          Channels.Add(channel);
        }
      }
      else
      {
        if (chID < 0 || chID > 15)
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID. The valid channel ID is {0} to {1}.", 0, 15));
        }
        // Each channel ID may appear only once; a duplicate is rejected.
        if (Channels.Exists(t => t.ID == chID))
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Channel {0} has already been added.", chID));
        }
        var channel = new AIChannel(chID, rangeLow, rangeHigh, coupling, enableIEPE);
        Channels.Add(channel);
      }
    }

    /// <summary>
    /// Adds several input channels on the device to the AI task.
    /// </summary>
    /// <param name="chIDs">Physical channel IDs to add to the task.</param>
    /// <param name="rangeLow">The minimum value of the channel to operate.</param>
    /// <param name="rangeHigh">The maximum value of the channel to operate.</param>
    /// <param name="enableIEPE">Enable or disable IEPE excittation.</param>
    public void AddChannel(int[] chIDs, double rangeLow, double rangeHigh, Coupling coupling, bool enableIEPE)
    {
      if (_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot add channels while task is runing.");
      }
      // Channels are checked and added one at a time. A bad or duplicate ID throws after earlier
      // IDs in the array have already been added, so the list is left partly updated.
      foreach (var chID in chIDs)
      {
        if (chID < 0 || chID > 15)
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID. The valid channel ID is {0} to {1}.", 0, 15));
        }
        if(Channels.Exists(t => t.ID == chID))
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Channel {0} has already been added.", chID));
        }
        var channel = new AIChannel(chID, rangeLow, rangeHigh, coupling, enableIEPE);
        Channels.Add(channel);
      }
    }

    /// <summary>
    /// Adds several input channels on the device to the AI task.
    /// </summary>
    /// <param name="chIDs">Physical channel IDs to add to the task.</param>
    /// <param name="rangeLow">The minimum value of the channel to operate.</param>
    /// <param name="rangeHigh">The maximum value of the channel to operate.</param>
    /// <param name="enableIEPE">Enable or disable IEPE excittation.</param>
    public void AddChannel(int[] chIDs, double[] rangeLow, double[] rangeHigh, Coupling[] coupling, bool[] enableIEPE)
    {
      if (_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot add channels while task is runing.");
      }
      // Each parallel array is indexed with i, so every array must be at least as long as chIDs.
      for (int i = 0; i < chIDs.Length; ++i)
      {
        int chID = chIDs[i];
        if (chID < 0 || chID > 15)
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID. The valid channel ID is {0} to {1}.", 0, 15));
        }
        if (Channels.Exists(t => t.ID == chID))
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Channel {0} has already been added.", chID));
        }
        // rangeLow, rangeHigh, coupling and enableIEPE are read at the same index as chIDs.
        var channel = new AIChannel(chID, rangeLow[i], rangeHigh[i], coupling[i], enableIEPE[i]);
        Channels.Add(channel);
      }
    }
    /// <summary>
    /// Adds a input channel on the device to the AI task.
    /// </summary>
    /// <param name="chID">Physical channel ID to add to the task.</param>
    /// <param name="range">The input range of the channel to operate, in volts.</param>
    /// <param name="enableIEPE">Enable or disable IEPE excittation.</param>
    public void AddChannel(int chID, AIRange range, Coupling coupling, bool enableIEPE)
    {
      if (_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot add channels while task is runing.");
      }
      if (chID == -1)
      {
        Channels.Clear();
        for (int i = 0; i < 16; ++i)
        {
          var channel = new AIChannel(i, range, coupling, enableIEPE);
          Channels.Add(channel);
        }
      }
      else
      {
        if (chID < 0 || chID > 15)
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID. The valid channel ID is {0} to {1}.", 0, 15));
        }
        if (Channels.Exists(t => t.ID == chID))
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Channel {0} has already been added.", chID));
        }
        var channel = new AIChannel(chID, range, coupling, enableIEPE);
        Channels.Add(channel);
      }
    }

    /// <summary>
    /// Adds several input channels on the device to the AI task.
    /// </summary>
    /// <param name="chIDs">Physical channel IDs to add to the task.</param>
    /// <param name="range">The input range of the channel to operate, in volts.</param>
    /// <param name="enableIEPE">Enable or disable IEPE excittation.</param>
    public void AddChannel(int[] chIDs, AIRange range, Coupling coupling, bool enableIEPE)
    {
      if (_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot add channels while task is runing.");
      }
      foreach (var chID in chIDs)
      {
        if (chID < 0 || chID > 15)
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID. The valid channel ID is {0} to {1}.", 0, 15));
        }
        if (Channels.Exists(t => t.ID == chID))
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Channel {0} has already been added.", chID));
        }
        var channel = new AIChannel(chID, range, coupling, enableIEPE);
        Channels.Add(channel);
      }
    }
    /// <summary>
    /// Adds several input channels on the device to the AI task.
    /// </summary>
    /// <param name="chIDs">Physical channel IDs to add to the task.</param>
    /// <param name="range">The input range of the channel to operate, in volts.</param>
    /// <param name="enableIEPE">Enable or disable IEPE excittation.</param>
    public void AddChannel(int[] chIDs, AIRange[] range, Coupling[] coupling, bool[] enableIEPE)
    {
      if (_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot add channels while task is runing.");
      }
      // Same partial-add behaviour as the other array overloads: entries before a failing ID
      // remain added.
      for (int i = 0; i < chIDs.Length; ++i)
      {
        int chID = chIDs[i];
        if (chID < 0 || chID > 15)
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Invalid channel ID. The valid channel ID is {0} to {1}.", 0, 15));
        }
        if (Channels.Exists(t => t.ID == chID))
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("Channel {0} has already been added.", chID));
        }
        var channel = new AIChannel(chID, range[i], coupling[i], enableIEPE[i]);
        Channels.Add(channel);
      }
    }

    /// <summary>
    /// Removes a channel from the AI task.
    /// </summary>
    /// <param name="chID">Channel to remove</param>
    public void RemoveChannel(int chID)
    {
      if (_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot delete channels while task is runing.");
      }
      // -1 removes every channel and never throws, even if the list is already empty.
      if (chID == -1)
      {
        Channels.Clear();
      }
      else
      {
        int index = Channels.FindIndex(t => t.ID == chID);
        if (index != -1)
        {
          Channels.RemoveAt(index);
        }
        else
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Invalid channel ID or the channel has not been added.");
        }
      }
    }

    /// <summary>
    /// Removes several channels from the AI task.
    /// </summary>
    /// <param name="chIDs">Channels to remove</param>
    public void RemoveChannel(int[] chIDs)
    {
      if (_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot delete channels while task is runing.");
      }
      // Removal stops at the first unknown ID; IDs earlier in the array stay removed.
      foreach (int chID in chIDs)
      {
        int index = Channels.FindIndex(t => t.ID == chID);
        if (index != -1)
        {
          Channels.RemoveAt(index);
        }
        else
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Invalid channel ID or the channel has not been added.");
        }
      }
    }

    /// <summary>
    /// Configures the task and input channels according to the setting.
    /// </summary>
    public void Commit()
    {
      // Configuration order is fixed: clock, then filters, then sample rate, then channels,
      // receive mode, trigger, sync, calibration, and signal routing last. ConfigAdvanced checks
      // the high-pass cutoff against SampleRate, and ConfigRx needs Channels.Count for its memory
      // check. The driver commit only follows once every setting is sent.
      ConfigClock();
      ConfigAdvanced();
      ConfigSampleRate();
      ConfigChannels();
      ConfigRx();
      ConfigTigger();
      ConfigSync();
      ConfigCalibration();
      SignalExport.ConnectAll();
      // Any failure before this throws without committing, so the device keeps whatever settings
      // were already sent.
      _result = JY9516Import.ZENDEREX_AI_Commit(_device.Handle);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
      // Wait time in ms: two group delays in seconds, rounded up to whole seconds, then doubled.
      // Example: GroupDelay 38 samples at 1000 Sa/s gives ceil(0.076) = 1 s, times 2 = 2000 ms.
      // Any delay under one second rounds up to 2000 ms, so the 100 ms floor below only matters
      // when the product is zero.
      int filterDelayWaitTime = (int)(Math.Ceiling(SampleInfo.GroupDelay * 2 / SampleRate) * 2 * 1000); //must be at least 2 samples for settling
      if (filterDelayWaitTime < 100)
      {
        // Floor of 100 ms, applied when GroupDelay is zero or negative and the formula yields less
        // than 100.
        filterDelayWaitTime = 100;//至少等100ms防止滤波器延时计算不准确
      }
      // Only independent and master tasks wait for the filter; a slave only syncs and does not
      // wait here.
      if (Sync.Topology == SyncTopology.Independent)
      {
        if (DigitalFiltering.WaitFilterSettle)
        {
          WaitUntilFilterSettled(filterDelayWaitTime);
        }
      }
      else if (Sync.Topology == SyncTopology.Master)
      {
        // Master syncs after its own commit; slaves are expected to have committed first, so the
        // master's sync lines them up.
        _result = JY9516Import.ZENDEREX_AI_Sync(_device.Handle);
        if (_result != SolbeNor.SUCCESS)
        {
          throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
        }
        if (DigitalFiltering.WaitFilterSettle)
        {
          WaitUntilFilterSettled(filterDelayWaitTime);
        }
      }
      else if (Sync.Topology == SyncTopology.Slave)
      {
        _result = JY9516Import.ZENDEREX_AI_Sync(_device.Handle);
        if (_result != SolbeNor.SUCCESS)
        {
          throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
        }
      }
    }

    /// <summary>
    /// Starts the AI task. An independent task is committed before it starts.
    /// </summary>
    public void Start()
    {
      if (_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot perform this operation while a task is runing.");
      }
      // Only an independent task commits itself here. Master and slave tasks must have had Commit
      // called beforehand, so the sync sequence is not repeated at start.
      if (Sync.Topology == SyncTopology.Independent)
      {
        Commit();
      }
      else if (Sync.Topology == SyncTopology.Slave)
      {
        // A slave refuses to start unless the sync pulse is present, so it cannot run unaligned
        // with the master.
        if (!Sync.Synchronized)
        {
          throw new JYDriverException(JYDriverExceptionPublic.StartTaskFailed, string.Format("This device ({0} as a slave) has multi-deive synchronization enabled, but is not currently receiving a valid sync pulse.", Device.Info.AliasName));
        }
      }
      _result = JY9516Import.ZENDEREX_AI_Start(_device.Handle);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
      // Set only after the driver start succeeds; a failed start leaves the task marked idle.
      _isRunning = true;
    }

    /// <summary>
    /// Stops the AI operation.
    /// </summary>
    public void Stop()
    {
      // If the driver stop fails, this throws before disconnecting the exports, and the task stays
      // marked running.
      _result = JY9516Import.ZENDEREX_AI_Stop(_device.Handle);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
      // Exports connected in Commit are released here, so each Commit/Start cycle pairs with one
      // Stop.
      SignalExport.DisconnectAll();
      _isRunning = false;
    }

    /// <summary>
    /// Waits until all the slaves in multi-device synchronization are ready and then starts the master. This method is abandoned since v1.2.
    /// </summary>
    /// <remarks>
    /// If user calls this method before enabled multi-device synchronization, 
    /// a JYDriverException of kind JYDriverExceptionPublic::CannotCall is thrown.
    /// </remarks>
    [Obsolete("This method is now optional. Multi-device synchronization can be achieved by calling the slaves' and master's Commit() sequentially.")]
    public void StartSync()
    {
      if (Sync.Topology == SyncTopology.Independent)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "The StartSync() method cannot be called when multi-device synchronization is not enabled. 未启用多卡同步时不也能调用StartSync()方法。");
      }
      _result = JY9516Import.ZENDEREX_AI_Sync(_device.Handle);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
      if (Sync.Topology == SyncTopology.Master)
      {
        int filterDelayWaitTime = (int)(Math.Ceiling(SampleInfo.GroupDelay * 2 / SampleRate) * 2 * 1000); //must be at least 2 samples for settling
        if (filterDelayWaitTime < 100)
        {
          filterDelayWaitTime = 100;//至少等100ms防止滤波器延时计算不准确
        }
        if (DigitalFiltering.WaitFilterSettle)
        {
          WaitUntilFilterSettled(filterDelayWaitTime);
        }
      }
    }

    /// <summary>
    /// Reads raw data from the task. You can call this method more than once to read all the generated data.
    /// </summary>
    /// <param name="data">An array to store the returned data. This array must include enough memory space to hold the samples to return, i.e., the value of samplesPerChannel x Channels.Count.</param>
    /// <param name="samplesPerChannel">How many samples to read (0 to n) per channel. If you specify a value of -1，the method reads as all available samples.</param>
    /// <param name="timeout">timeout of the reading operation, in ms. Specify a value of -1 to wait indefinitely. Note that if the timeout is set to 0 or a self-defined positive integer, an exception of type JYDriverException will be thrown when data flow is interrupted.</param>
    public void ReadRawData(ref int[] dataBuf, int samplesPerChannel, int timeout)
    {
      {
        // Checked before the running check, so a short buffer is reported even on a stopped task.
        if(dataBuf.Length<samplesPerChannel*Channels.Count)
        {
          throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, string.Format("The buffer length must be no less than the product of the number of samples and the number of channels."));
        }
        if (!_isRunning)
        {
          throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
        }
        // Passing -1 as samplesPerChannel casts to uint.MaxValue, which the driver treats as read
        // all available samples.
        _result = JY9516Import.ZENDEREX_AI_ReadRawData(_device.Handle, dataBuf, (uint)samplesPerChannel, timeout, out _actualReadLength);
        if (_result != SolbeNor.SUCCESS)
        {
          throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
        }
      }
    }

    /// <summary>
    /// Reads raw data from the task. You can call this method more than once to read all the generated data.
    /// </summary>
    /// <param name="data">An array to store the returned data.</param>
    /// <param name="timeout">timeout of the reading operation, in ms. Specify a value of -1 to wait indefinitely. Note that if the timeout is set to 0 or a self-defined positive integer, an exception of type JYDriverException will be thrown when data flow is interrupted.</param>
    public void ReadRawData(ref int[] dataBuf, int timeout = -1)
    {
      // The per-channel count is the buffer length divided by the channel count, rounded down.
      // With no channels this divides by zero and throws DivideByZeroException.
      ReadRawData(ref dataBuf, dataBuf.Length / Channels.Count, timeout);
    }

    /// <summary>
    /// Reads raw data from the task. You can call this method more than once to read all the generated data.
    /// </summary>
    /// <param name="data">An 2D array to store the returned data. The length of the first dimention must not be less than the value of samplesPerChannel, and the length of the second dimention must be equal to the value of Channels.Count.</param>
    /// <param name="samplesPerChannel">How many samples to read (0 to n) per channel. If you specify a value of -1，the method reads as all available samples.</param>
    /// <param name="timeout">timeout of the reading operation, in ms. Specify a value of -1 to wait indefinitely. Note that if the timeout is set to 0 or a self-defined positive integer, an exception of type JYDriverException will be thrown when data flow is interrupted.</param>
    public void ReadRawData(ref int[,] dataBuf, int samplesPerChannel, int timeout)
    {
      if (dataBuf.GetLength(1) != Channels.Count)
      {
        throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, string.Format("The buffer length on dimension 1 must be equal to the number of channels."));
      }
      if (dataBuf.GetLength(0) < samplesPerChannel)
      {
        throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, string.Format("The buffer length on dimension 0 must be no less than the the number of samples to read"));
      }
      // Reads into a flat buffer and then copies it into the 2-D array as raw bytes. The driver's
      // channel-interleaved order therefore ends up as [sample, channel] in row-major layout.
      int[] buf1D = new int[dataBuf.Length];
      ReadRawData(ref buf1D, samplesPerChannel, timeout);
      // Copies the whole 2-D array's size, including rows beyond samplesPerChannel. Those extra
      // rows get the zeros of the temporary buffer.
      Buffer.BlockCopy(buf1D, 0, dataBuf, 0, dataBuf.Length * sizeof(int));
      buf1D = null;
      GC.Collect();
    }

    /// <summary>
    /// Reads raw data from the task. You can call this method more than once to read all the generated data.
    /// </summary>
    /// <param name="dataBuf">An IntPtr to the storage space to store the returned data. This storage must include enough memory space to hold the samples to return, i.e., the value of 4 x samplesPerChannel x Channels.Count .</param>
    /// <param name="samplesPerChannel">How many samples to read (0 to n) per channel. If you specify a value of -1，the method reads as all available samples.</param>
    /// <param name="timeout">timeout of the reading operation, in ms. Specify a value of -1 to wait indefinitely. Note that if the timeout is set to 0 or a self-defined positive integer, an exception of type JYDriverException will be thrown when data flow is interrupted.</param>
    public void ReadRawData(IntPtr dataBuf, int samplesPerChannel, int timeout)
    {
      {
        uint actualReadLen = 0;
        if (!_isRunning)
        {
          throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
        }
        // No length check is possible on a raw pointer; the caller must provide 4 × samples ×
        // channels bytes.
        _result = JY9516Import.ZENDEREX_AI_ReadRawData(_device.Handle, dataBuf, (uint)samplesPerChannel, timeout, out actualReadLen);
        if (_result != SolbeNor.SUCCESS)
        {
          throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
        }
      }
    }

    /// <summary>
    /// Reads measured value of analog input channels from the task. You can call this method more than once to read all the generated data.
    /// </summary>
    /// <param name="data">A 1D array of type double to store the returned data. This array must include enough memory space to hold the samples to return, i.e., the value of samplesPerChannel x Channels.Count.</param>
    /// <param name="samplesPerChannel">How many samples to read (0 to n) per channel. If you specify a value of -1，the method reads as all available samples.</param>
    /// <param name="timeout">timeout of the reading operation, in ms. Specify a value of -1 to wait indefinitely. Note that if the timeout is set to 0 or a self-defined positive integer, an exception of type JYDriverException will be thrown when data flow is interrupted.</param>
    public void ReadData(ref double[] dataBuf, int samplesPerChannel, int timeout)
    {
      {
        if (dataBuf.Length < samplesPerChannel * Channels.Count)
        {
          throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, string.Format("The buffer length must be no less than the product of the number of samples and the number of channels."));
        }
        if (!_isRunning)
        {
          throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
        }
        _result = JY9516Import.ZENDEREX_AI_ReadData(_device.Handle, dataBuf, (uint)samplesPerChannel, timeout, out _actualReadLength);
        if (_result != SolbeNor.SUCCESS)
        {
          throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
        }
      }
    }

    /// <summary>
    /// Reads measured value of analog input channels from the task. You can call this method more than once to read all the generated data.
    /// </summary>
    /// <param name="data">A 1D array of type double to store the returned data.</param>
    /// <param name="timeout">timeout of the reading operation, in ms. Specify a value of -1 to wait indefinitely. Note that if the timeout is set to 0 or a self-defined positive integer, an exception of type JYDriverException will be thrown when data flow is interrupted.</param>
    public void ReadData(ref double[] dataBuf, int timeout = -1)
    {
      ReadData(ref dataBuf, dataBuf.Length / Channels.Count, timeout);
    }

    /// <summary>
    /// Reads measured value of analog input channels from the task. You can call this method more than once to read all the generated data.
    /// </summary>
    /// <param name="data">A 2D array of type double to store the returned data. This array must include enough memory space to hold the samples to return, i.e., the value of samplesPerChannel x Channels.Count.The length of the first dimention must be equal to the value of samplesPerChannel, and the length of the second dimention must be equal to the value of Channels.Count.</param>
    /// <param name="samplesPerChannel">How many samples to read (0 to n) per channel. If you specify a value of -1，the method reads as all available samples.</param>
    /// <param name="timeout">timeout of the reading operation, in ms. Specify a value of -1 to wait indefinitely. Note that if the timeout is set to 0 or a self-defined positive integer, an exception of type JYDriverException will be thrown when data flow is interrupted.</param>
    public void ReadData(ref double[,] dataBuf, int samplesPerChannel, int timeout)
    {
      {
        if (dataBuf.GetLength(1) != Channels.Count)
        {
          throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, string.Format("The buffer length on dimension 1 must be equal to the number of channels."));
        }
        if (dataBuf.GetLength(0) < samplesPerChannel)
        {
          throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, string.Format("The buffer length on dimension 0 must be no less than the the number of samples to read"));
        }
        double[] buf1D = new double[dataBuf.Length];
        ReadData(ref buf1D, samplesPerChannel, timeout);
        // Byte count is element count times 8 for double.
        Buffer.BlockCopy(buf1D, 0, dataBuf, 0, dataBuf.Length * sizeof(double));
        buf1D = null;
        GC.Collect();
      }
    }

    /// <summary>
    /// Reads measured value of analog input channels from the task. You can call this method more than once to read all the generated data.
    /// </summary>
    /// <param name="data">A 1D array of type double to store the returned data.</param>
    /// <param name="timeout">timeout of the reading operation, in ms. Specify a value of -1 to wait indefinitely. Note that if the timeout is set to 0 or a self-defined positive integer, an exception of type JYDriverException will be thrown when data flow is interrupted.</param>
    public void ReadData(ref double[,] dataBuf, int timeout = -1)
    {
      ReadData(ref dataBuf, dataBuf.Length / Channels.Count, timeout);
    }

    /// <summary>
    /// Reads measured value of analog input channels from the task. You can call this method more than once to read all the generated data.
    /// </summary>
    /// <param name="dataBuf">An IntPtr to the storage space to store the returned data. This storage must include enough memory space to hold the samples to return, i.e., the value of 8 x samplesPerChannel x Channels.Count .</param>
    /// <param name="samplesPerChannel">How many samples to read (0 to n) per channel. If you specify a value of -1，the method reads as all available samples.</param>
    /// <param name="timeout">timeout of the reading operation, in ms. Specify a value of -1 to wait indefinitely. Note that if the timeout is set to 0 or a self-defined positive integer, an exception of type JYDriverException will be thrown when data flow is interrupted.</param>
    public void ReadData(IntPtr dataBuf, int samplesPerChannel, int timeout)
    {
      uint actualReadLen = 0;
      if (!_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
      }
      _result = JY9516Import.ZENDEREX_AI_ReadData(_device.Handle, dataBuf, (uint)samplesPerChannel, timeout, out actualReadLen);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
    }

    /// <summary>
    /// Reads a single sample of measured value of analog input channels from the task.
    /// </summary>
    /// <param name="data">A 1D array of type double to store the returned data. This array must include enough memory space to hold the the value of Channels.Count.</param>
    public void ReadSinglePoint(ref double[] dataBuf)
    {
      if (dataBuf.Length != Channels.Count)
      {
        throw new JYDriverException(JYDriverExceptionPublic.UserBufferLenError, string.Format("The buffer length must be equal to the number of channels."));
      }
      if (!_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
      }
      _result = JY9516Import.ZENDEREX_AI_ReadSinglePoint(_device.Handle, dataBuf);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
    }

    /// <summary>
    /// Reads a single sample of measured raw value of analog input channels from the task.
    /// </summary>
    /// <param name="data">An IntPtr to the storage space to store the returned data. This storage must include enough memory space to hold the samples to return, i.e., the value of 4 x Channels.Count.</param>
    public void ReadSingleRawPoint(IntPtr dataBuf)
    {
      if (!_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
      }
      _result = JY9516Import.ZENDEREX_AI_ReadSinglePoint(_device.Handle, dataBuf);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
    }

    /// <summary>
    /// Get the conversion status of the latest conversion of corresponding channel.
    /// </summary>
    /// <remarks>
    /// This method is designed for checking if mathine voltage has exceeded the range of the device capability in the latest conversion. 
    /// </remarks>
    /// <returns>The conversion status of the latest conversion of each channel.</returns>
    public ConversionStatus[] GetConversionStatus()
    {
      if (!_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
      }
      var conversionStatusArray = new ConversionStatus[Channels.Count];
      var conversionStatusArrayRaw = new int[Channels.Count];
      _result = JY9516Import.ZENDEREX_AI_ReadSingleHeader(_device.Handle, conversionStatusArrayRaw);
      if(_result!=SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
      // One status per channel, in the order of Channels, taken from the latest conversion header.
      for (int i = 0; i < conversionStatusArray.Length; ++i)
      {
        conversionStatusArray[i] = new ConversionStatus(conversionStatusArrayRaw[i]);
      }
      return conversionStatusArray;
    }

    /// <summary>
    /// Send the software trigger signal out immediately.
    /// </summary>
    /// <remarks>
    /// If the task is not running or the trigger type is not software, an exception of type JYDriverExceptionPublic::CannotCall is raised.
    /// </remarks>
    public void SendSoftwareTrigger()
    {
      int res = 0;
      if (!_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
      }
      if (Trigger.Type != AITriggerType.Software)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "The current trigger mode is not SoftTrigger.");
      }
      res = JY9516Import.ZENDEREX_AI_SendSoftwareTrigger(_device.Handle, 1);
      // The not-waiting code is reported as a trigger-state mismatch. Any other negative code
      // becomes a generic driver exception, and positive codes pass silently.
      if (res == SolbeNor.Error_Trg_NotWaitingForSoftwareTrigger)
      {
        throw new JYDriverException(JYDriverExceptionPublic.TriggerStateNotMatch, "Trigger state not match. It may not cuurently wait for the soft trigger signal.");
      }
      if (res < 0)
      {
        throw new JYDriverException(res);
      }
    }

    /// <summary>
    /// Detect IEPE connection status.
    /// </summary>
    /// <remarks>
    /// If calling this method while the task is runing, an exception of type JYDriverExceptionPublic::CannotCall raising.
    /// </remarks>
    /// <returns></returns>
    public Dictionary<int, IEPEConnectionStatus> DetectIEPEConnection()
    {
      if (_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Cannot perform this operation while a task is runing.");
      }
      // Sends the same configuration as Commit, but without the driver commit or signal export, so
      // that detection runs with the current channel setup.
      ConfigClock();
      ConfigAdvanced();
      ConfigSampleRate();
      ConfigChannels();
      ConfigRx();
      ConfigTigger();
      ConfigSync();
      ConfigCalibration();
      int[] statusRaw = new int[Channels.Count];
      _result = JY9516Import.ZENDEREX_AI_DetectIEPEConnection(_device.Handle, statusRaw);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
      var status = new Dictionary<int, IEPEConnectionStatus>();
      for (int i = 0; i < Channels.Count; ++i)
      {
        // Results are keyed by channel ID in the order of Channels; statusRaw index i matches
        // Channels[i].
        status.Add(Channels[i].ID, (IEPEConnectionStatus)statusRaw[i]);
      }
      statusRaw = null;
      GC.Collect();
      return status;
    }

    /// <summary>
    /// Waits until the task is complete when the parameter Mode is AIMode.Finite.
    /// </summary>
    /// <remarks>
    /// If calling this method while the param Mode is not equal to AIMode.Finite, an exception of type JYDriverExceptionPublic::CannotCall raising.
    /// </remarks>
    /// <param name="timeout">Timeout for the wait operation, in milliseconds, -1 means waiting indefinitely.</param>
    /// <returns>If ture, task completed before timeout, otherwise timeout expired.</returns>
    public bool WaitUntilDone(int timeout = -1)
    {
      if (!_isRunning)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "Task has not started.");
      }
      if (Mode != AIMode.Finite)
      {
        throw new JYDriverException(JYDriverExceptionPublic.CannotCall, "The WaitUntilDone() method can only be called when a finit mode task is runing.");
      }
      bool isDone = false;
      _result = JY9516Import.ZENDEREX_AI_WaitUntilDone(_device.Handle, timeout, out isDone);
      if(_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
      return isDone;
    }

    internal bool WaitUntilFilterSettled(int timeout = -1)
    {
      bool isDone = false;
      _result = JY9516Import.ZENDEREX_AI_WaitUntilFilterSettled(_device.Handle, timeout, out isDone);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
      return isDone;
    }

    private void ConfigChannels()
    {
      if (Channels.Count <= 0)
      {
        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "At least one channel should be added before start.");
      }
      var chID = new int[Channels.Count];
      var range = new int[Channels.Count];
      var coupling = new int[Channels.Count];
      var enableIEPE = new int[Channels.Count];
      var rangeCtrl = new int[Channels.Count];
      for (int i = 0; i < Channels.Count; ++i)
      {
        chID[i] = Channels[i].ID;
        range[i] = (int)Channels[i].Range;
        coupling[i] = (int)Channels[i].Coupling;
        enableIEPE[i] = Channels[i].IEPEEnabled ? 1 : 0;
        // The range control value is always 0 for every channel.
        rangeCtrl[i] = 0;
        // An IEPE request on a card without IEPE is rejected while the arrays are being built,
        // before anything is sent to the driver.
        if (!Device.Info.IEPEAvailable && Channels[i].IEPEEnabled)
        {
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "PXIe/PCIe/USB-9516D is differencial analog input and do not support IEPE. Please diable IEPE when adding channel.");
        }
      }
      _result = JY9516Import.ZENDEREX_AI_EnableChannel(_device.Handle, (uint)Channels.Count, chID, range, coupling, enableIEPE, rangeCtrl);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
    }

    private void ConfigRx()
    {
      int rxMode = 0;
      // The driver's receive-mode codes are 0 for finite, 1 for continuous and 2 for single, which
      // differ from the order of the AIMode names.
      switch (Mode)
      {
        case AIMode.Continuous:
          rxMode = 1;
          break;
        case AIMode.Finite:
          rxMode = 0;
          break;
        case AIMode.Single:
          rxMode = 2;
          break;
        default:
          throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "Ilegal sample mode.");
      }
      _result = JY9516Import.ZENDEREX_AI_SetSampleMode(_device.Handle, rxMode);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
      if (Mode == AIMode.Finite)
      {
        // 536870912 bytes is 512 MiB. Example: 16 channels × 4 bytes allows up to 8,388,608
        // samples per channel. The int product is computed before the cast to ulong, so very large
        // values can overflow first.
        if ((ulong)(SamplesToAcquire * Channels.Count * sizeof(int)) > 536870912UL)
        {
          throw new JYDriverException(SolbeNorCode.ErrorParam, "Number of samples to acquire exceeds onboard memory capacity limit.");
        }
        // Kept as a guard even though the SamplesToAcquire setter already clamps to at least 1.
        if (SamplesToAcquire < 1)
        {
          throw new JYDriverException(SolbeNorCode.ErrorParam, "Number of samples to acquire must be at least 1.");
        }
        _result = JY9516Import.ZENDEREX_AI_SetSamplesToAcquire(_device.Handle, SamplesToAcquire);
        if (_result != SolbeNor.SUCCESS)
        {
          throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
        }
      }
    }

    private void ConfigSampleRate()
    {
      // WideBandwidth low-pass mode caps the rate at 128 kSa/s, checked before the rate is sent.
      if (DigitalFiltering.LPF.Mode == LPFMode.WideBandwidth && _userRequiredSampleRate >128e3)
      {
        throw new JYDriverException(SolbeNorCode.ErrorParam, "The maximum sample rate is 128kSa/s when using Wider Bandwidth mode.");
      }
      _result = JY9516Import.ZENDEREX_AI_SetSampleRate(_device.Handle, SampleRate);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
    }
    private void ConfigTigger()
    {
      if (Trigger.Type == AITriggerType.Immediately)
      {
        // Each result is checked; the last one is checked below.
        _result = JY9516Import.ZENDEREX_AI_SetPreTriggerSamples(_device.Handle, 0);
        if (_result != SolbeNor.SUCCESS)
        {
          throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
        }
        _result = JY9516Import.ZENDEREX_AI_SetReTriggerCount(_device.Handle, 0);
        if (_result != SolbeNor.SUCCESS)
        {
          throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
        }
        _result = JY9516Import.ZENDEREX_AI_SetReferenceTriggerType(_device.Handle, 0);
      }
      else
      {
        _result = JY9516Import.ZENDEREX_AI_SetReTriggerCount(_device.Handle, Trigger.ReTriggerCount);
        if (_result != SolbeNor.SUCCESS)
        {
          throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
        }
        Trigger.Analog.Commit(_device.Handle);
        if (Trigger.Mode == AITriggerMode.Start)
        {
          _result = JY9516Import.ZENDEREX_AI_SetPreTriggerSamples(_device.Handle, 0);
        }
        else if (Trigger.Mode == AITriggerMode.Reference)
        {
          // Reference mode needs at least one post-trigger sample. Example: SamplesToAcquire 100
          // allows at most 99 pre-trigger samples.
          if (SamplesToAcquire - Trigger.PreTriggerSamples < 1)
          {
            throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, "The number of Post Samples must be at least 1.");
          }
          _result = JY9516Import.ZENDEREX_AI_SetPreTriggerSamples(_device.Handle, Trigger.PreTriggerSamples);
        }
        if (_result != SolbeNor.SUCCESS)
        {
          throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
        }
        // The digital trigger source and edge are sent for every non-immediate type. The final
        // _result, from SetDigitalReferenceTrigger, is tested below.
        _result = JY9516Import.ZENDEREX_AI_SetReferenceTriggerType(_device.Handle, (int)Trigger.Type);
        if (_result != SolbeNor.SUCCESS)
        {
          throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
        }
        _result = JY9516Import.ZENDEREX_AI_SetDigitalReferenceTrigger(_device.Handle, (int)Trigger.Digital.Source, (int)Trigger.Digital.Edge);
      }
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
    }

    private void ConfigAdvanced()
    {
      _result = JY9516Import.ZENDEREX_SetAD7768FChop(_device.Handle, (int)DigitalFiltering._choppoingFrequency);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
      _result = JY9516Import.ZENDEREX_AI_SetBesselComp(_device.Handle, DigitalFiltering._flatnessComp.Enabled);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
      // The high-pass cutoff is checked only when some channel enables it. It must not exceed 1%
      // of the rate, so 256 kSa/s allows up to 2560 Hz.
      if (DigitalFiltering.HPF.ChannelEnableMask != 0 && DigitalFiltering.HPF.CutoffFrequency > SampleRate * 0.01)
      {
        throw new JYDriverException(JYDriverExceptionPublic.ErrorParam, string.Format("The cutoff frequency of the high-pass filter must not be greater than 1% of the actual sample rate." +
          "The currently set cutoff frequency is {0}, while the actual sample rate is {1}", DigitalFiltering.HPF.CutoffFrequency, SampleRate));
      }
      _result = JY9516Import.ZENDEREX_AI_ConfigHPF(_device.Handle, DigitalFiltering.HPF.ChannelEnableMask, DigitalFiltering.HPF.CutoffFrequency, (int)DigitalFiltering.HPF.Order);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
      _result = JY9516Import.ZENDEREX_AI_SetLPFMode(_device.Handle, (int)DigitalFiltering.LPF.Mode);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
    }

    private void ConfigClock()
    {
      _result = JY9516Import.ZENDEREX_AI_SetRefClkSrc(_device.Handle, Device.ReferenceClock.SelectedReferenceClock);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
    }

    private void ConfigSync()
    {
      {
        // Topology and trigger routing are always sent, including for Independent, so settings
        // from an earlier sync setup are overwritten.
        _result = JY9516Import.ZENDEREX_AI_ConfigSync(_device.Handle, (int)Sync.Topology, (int)Sync.TriggerRoutingTerminal);
        if (_result != SolbeNor.SUCCESS)
        {
          throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
        }
      }
    }

    private void ConfigCalibration()
    {
      // The driver flag is the inverse of DisableCalibration, so calibration is on by default.
      _result = JY9516Import.ZENDEREX_AI_EnableCalibration(_device.Handle, !_disableCalibration);
      if (_result != SolbeNor.SUCCESS)
      {
        throw new Exception(SolbeNor.GetErrorCodeMessage(_result, MethodBase.GetCurrentMethod()));
      }
    }
  }
}
