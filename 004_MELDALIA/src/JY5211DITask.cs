using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace MELDALIA
{

    #region class DITask

    ///<summary>The class encapsulates an NI-JYDAQ DI task</summary>
    [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
    [PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
    [ComVisible(true)]
    public sealed class JY5211DITask
    {
        /// <summary>
        /// Set true only at the end of a successful Start and cleared by Stop, so AddLine and
        /// RemoveLine refuse changes once the lines are committed.
        /// </summary>
        private bool _isRuning;
        /// <summary>
        /// Obtained once in the constructor and never replaced; every call to the device goes
        /// through this instance.
        /// </summary>
        private readonly JY5211Device _devHandle;

        #region construction method

        /// <summary>Creates and initializes MELDALIA Digital Input Task objectg</summary>
        private JY5211DITask()
        {
            // Begins empty; Start throws NoChannelAdded until at least one line has been added.
            Lines = new List<IOTerminal>();
            _isRuning = false;
        }

        /// <summary>Creates and initializes MELDALIA Digital Input Task objectg</summary>
        /// <param name="slotNum">Device slot number in the PXI chassis</param>
        public JY5211DITask(int slotNum):this()
        {
            // The slot number is cast to ushort, so a negative or oversized value wraps before the
            // lookup, e.g. 65538 becomes slot 2.
            this._devHandle = JY5211Device.GetInstance((ushort)slotNum);
            // GetInstance reports failure with null, so the constructor throws here and no task is
            // left without a device.
            if (this._devHandle == null) throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "Open Device Failed");
        }

        /// <summary>Creates and initializes MELDALIA Digital Input Task objectg</summary>
        /// <param name="boardName">The device alias name defined in device manager</param>
        public JY5211DITask(string boardName):this()
        {
            this._devHandle = JY5211Device.GetInstance(boardName);
            if (_devHandle == null) throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "Open Device Failed.");
        }

        ///<summary>Releases the resources belong to the task</summary>
        ~JY5211DITask()
        {
            // The finalizer releases lines only while the device handle is still open; once the
            // handle is zero, nothing is logged out.
            if (this.Device != null && this.Device.Handle != System.IntPtr.Zero)
            {
                // Terminals were registered under this task's hash code, so they are logged out
                // under the same key before the task is removed from the device's running set.
                this.ReleaseOnboardItems();
                this.Device.RemoveRuningTask(this.GetHashCode());
            }
        }
        #endregion construction method

        ///<summary>The enabled lines array for the user call.</summary>
        private uint[] TransLines
        {
            get
            {
                // The order follows Lines, and the native calls return samples in this same order,
                // which is why ReadSinglePoint can map results back by index.
                uint[] transLines = new uint[this.Lines.Count];
                // Each IOTerminal value is passed as its number, e.g. PXI_Trig0 is sent as 40.
                for (int i = 0; i < transLines.Length; i++) transLines[i] = (uint)this.Lines[i];
                return transLines;
            }
        }

        #region attributes

        /// <summary>Indicates the function was called before</summary>
        public bool IsRuning
        {
            get { return _isRuning; }
        }

        /// <summary>Gets the MELDALIA device associated to this task.</summary>
        public JY5211Device Device { get { return this._devHandle; } }

        /// <summary>Gets the MELDALIA DI task enabled terminals.</summary>
        public List<IOTerminal> Lines { get; private set; }

        #endregion attributes

        #region public method

        /// <summary>
        /// Enables specified digital input terminals for the task.
        /// </summary>
        /// <param name="lineID">The terminal ID of the line to be enabled.</param>
        /// <exception cref="JYDriverException">The task is running.</exception>
        public void AddLine(IOTerminal lineID)
        {
            // Lines are registered with the resource manager only at Start, so changing the list
            // while running would leave the registered set out of step with it.
            if (this.IsRuning) throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "Enable or disable lines is not allowed while the task is running.");
            // Duplicates are skipped so each terminal occurs once and the sample buffer length
            // stays equal to the number of distinct lines.
            if (this.Lines.FindIndex(t => t == lineID) >= 0) return;
            this.Lines.Add(lineID);
        }

        /// <summary>
        /// Enables specified digital input terminals for the task.
        /// </summary>
        /// <param name="linesID">The terminal IDs of the lines to be enabled.</param>
        /// <exception cref="JYDriverException">The task is running.</exception>
        public void AddLine(IOTerminal[] linesID)
        {
            if (this.IsRuning) throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "Enable or disable lines is not allowed while the task is running.");
            // A null array throws when enumerated; the lines already added before a duplicate are
            // kept, since duplicates are skipped rather than rejected.
            foreach (var lineID in linesID) 
            {
                if (this.Lines.FindIndex(t => t == lineID) >= 0) continue;
                this.Lines.Add(lineID);
            }
        }

        /// <summary>
        /// Disables specified digital input terminal to the task.
        /// </summary>
        /// <param name="line">The terminal ID of the line to be disabled.</param>
        /// <exception cref="JYDriverException">The task is running.</exception>
        public void RemoveLine(IOTerminal line)
        {
            if (this.IsRuning) throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "Enable or disable lines is not allowed while the task is running.");
            // Removing a line that is not enabled does nothing.
            if (this.Lines.FindIndex(t => t == line) >= 0) this.Lines.Remove(line);
        }

        /// <summary>
        /// Disables specified digital input terminals to the task.
        /// </summary>
        /// <param name="lines">The terminal IDs of the lines to be disabled.</param>
        /// <exception cref="JYDriverException">The task is running.</exception>
        public void RemoveLine(IOTerminal[] lines)
        {
            if (this.IsRuning) throw new JYDriverException(JYDriverExceptionPublic.MethodNotPermitedToCallWhenCurrentStatus, "Enable or disable lines is not allowed while the task is running.");
            foreach (var lineID in lines)
            {
                if (this.Lines.FindIndex(t => t == lineID) >= 0) this.Lines.Remove(lineID);
            }
        }

        /// <summary>Commits all enabled terminals to the device. After that, the user coud read the signals from the terminals.</summary>
        /// <exception cref="JYDriverException">execute failed, please use SolbeNorCode and WindowsErrorCode returned from JYDriverException to track the error.</exception>
        public void Start()
        {
            // Stop runs first so a repeated Start logs out the earlier registrations and clears
            // the running flag before the current lines are registered again.
            this.Stop();

            // Both checks come before any registration, so a failure here leaves nothing held on
            // the device.
            if (this.Lines.Count == 0) throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "Must enable at least one line.");
            if (!this.Device.ReferenceClock.Locked) throw new JYDriverException(JYDriverExceptionPublic.PLLUnlocked, "The PLL is unlocked. Please check the reference clock configuration");

            // Terminals are registered before the native enable call, so a clash with another task
            // stops Start before the hardware is touched.
            this.ApplyOnboardItems();
            // If the native call fails, the registrations made just above remain in place until
            // Stop or the next Start logs them out.
            int error = JY5211Import.MELDALIA_DI_EnableLines(this._devHandle.Handle, TransLines, (uint)Lines.Count);
            if (error != 0)
                throw new JYDriverException(JYDriverExceptionPublic.Unknown);

            // The device is told of this task only after a successful enable, and IsRuning turns
            // true last.
            this.Device.AddRuningTask(this.GetHashCode());
            this._isRuning = true;
        }

        /// <summary>Disables all digital iput terminals.</summary>
        public void Stop()
        {
            // Stop may be called when the task never started; logout then covers lines that were
            // never registered.
            this.ReleaseOnboardItems();
            this.Device.RemoveRuningTask(this.GetHashCode());
            this._isRuning = false;
        }

        /// <summary>
        /// Reads a sample from each enabled terminals on the device.
        /// </summary>
        /// <param name="buf">Array to hold the read samples</param>
        /// <exception cref="JYDriverException">execute failed, please use SolbeNorCode and WindowsErrorCode returned from JYDriverException to track the error.</exception>
        public void ReadSinglePoint(ref bool[] buf)
        {
            if (!IsRuning) throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);
            // The caller must size the buffer to match the enabled lines, e.g. three lines need
            // bool[3].
            if(buf.Length != Lines.Count) throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, string.Format("The legth of buffer must be eaqual to the number of enabled lines which is {0}",this.Lines.Count));
            uint[] cbuf = new uint[Lines.Count];
            int error = JY5211Import.MELDALIA_DI_ReadSinglePoint(this._devHandle.Handle, TransLines, (uint)Lines.Count, cbuf);
            if (error != 0)
                throw new JYDriverException(JYDriverExceptionPublic.ReadDataFailed);

            // Any nonzero native value counts as high.
            for (int i = 0; i < cbuf.Length; i++) buf[i] = cbuf[i] == 0?false: true;
        }

        /// <summary>
        /// Reads a sample from specified terminal on the device.
        /// </summary>
        /// <param name="line">The terminal to be read.</param>
        /// <param name="readValue">The sample value for the terminal.</param>
        /// <exception cref="JYDriverException">execute failed, please use SolbeNorCode and WindowsErrorCode returned from JYDriverException to track the error.</exception>
        public void ReadSinglePoint(IOTerminal line,out bool readValue)
        {
            // The position of the terminal in Lines is also its position in the sample buffer.
            int lineIdx = this.Lines.FindIndex(t => t == line);
            if (lineIdx < 0) throw new JYDriverException(JYDriverExceptionPublic.ChannelNumberParameterInvalid, string.Format("Terminal {0} is not enabled", line.ToString()));
            bool[] buf = new bool[Lines.Count];
            // The method reads every enabled line and keeps only the requested one, so a single
            // read costs as much as a full read.
            ReadSinglePoint(ref buf);
            readValue = buf[lineIdx];
        }
        #endregion public method

        #region private method

        private void ApplyOnboardItems()
        {
            foreach (var line in this.Lines)
            {
                // The final false registers the terminal as an input; the DO task passes true for
                // the same terminals.
                this.Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)line, this.GetHashCode(),false);
            }
        }

        private void ReleaseOnboardItems()
        {
            // The device can be null if the constructor threw before assigning it while the
            // finalizer still runs.
            if (this.Device == null) return;
            foreach (var line in this.Lines)
            {
                this.Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)line, this.GetHashCode());
            }
        }
        #endregion private method
    }

    #endregion class DITask
}
