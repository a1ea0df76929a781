using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Security.Permissions;
namespace MELDALIA
{
    /// <summary>The class encapsulates an NI-JYDAQ DO task</summary>
    [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
    [PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
    [ComVisible(true)]
    public sealed class JY5211DOTask
    { 
        /// <summary>
        /// Obtained once in the constructor and never replaced; every write goes through this
        /// instance.
        /// </summary>
        private readonly JY5211Device _devHandle;
        /// <summary>
        /// Set true only after a successful Start; unlike the DI task, AddLine and RemoveLine do
        /// not check it.
        /// </summary>
        private bool _isRuning;

        /// <summary>
        /// Private constructor
        /// </summary>
        private JY5211DOTask()
        {
            _isRuning = false;
            this.Lines = new List<IOTerminal>();
        }

        #region construction method
        /// <summary>Creates and initializes MELDALIA Digital Output Task object</summary>
        /// <param name="slotNum">Device slot number in the PXI chassis</param>
        public JY5211DOTask(int slotNum) : this()
        {
            // The slot number is cast to ushort, so a negative or oversized value wraps before the
            // lookup.
            this._devHandle = JY5211Device.GetInstance((ushort)slotNum);
            // A null result means the device could not be opened, so construction fails rather
            // than leaving a task without a device.
            if (this._devHandle == null) throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed。");
        }

        /// <summary>Creates and initializes MELDALIA Digital Output Task objectg</summary>
        /// <param name="boardName">The device alias name defined in device manager</param>
        public JY5211DOTask(string boardName) : this()
        {
            this._devHandle = JY5211Device.GetInstance(boardName);
            if (_devHandle == null) throw new JYDriverException(JYDriverExceptionPublic.OpenDeviceFailed, "OpenDeviceFailed.");
        }

        ///<summary>Clean up the instance</summary>
        ~JY5211DOTask()
        {
            // The cleanup runs only while the device handle is open, mirroring the DI task.
            if (this.Device != null && this.Device.Handle != System.IntPtr.Zero)
            {
                this.ReleaseOnboardItems();
                this.Device.RemoveRuningTask(this.GetHashCode());
            }
        }
        #endregion construction method

        #region attributes
        ///<summary>The enabled lines array for the user call.</summary>
        private uint[] TransLines
        {
            get
            {
                uint[] transLines = new uint[this.Lines.Count];
                // The order follows Lines, so buf[i] in WriteSinglePoint drives Lines[i].
                for (int i = 0; i < transLines.Length; i++) transLines[i] = (uint)this.Lines[i];
                return transLines;
            }
        }

        /// <summary>Gets the MELDALIA device associated to this task.</summary>
        public JY5211Device Device { get { return this._devHandle; } }

        /// <summary>Indicates the task is started or not by the user</summary>
        public bool IsRuning
        {
            get { return _isRuning; }
        }

        /// <summary>Obtains a collection that controls the lines for the task.</summary>
        public List<IOTerminal> Lines { get; private set; }
        #endregion attributes

        #region public method

        ///<summary>
        ///Adds the given line to the task.
        ///</summary>
        ///<param name="lineID">The terminal ID of the line to be enabled.</param>
        public void AddLine(IOTerminal lineID)
        {
            // Duplicates are skipped so the buffer length stays equal to the number of distinct
            // lines.
            if (this.Lines.FindIndex(t => t == lineID) >= 0) return;
            this.Lines.Add(lineID);
        }

        ///<summary>
        ///Adds the given lines to the task.
        ///</summary>
        ///<param name="linesID">The terminal IDs(type:IOTerminal) of the lines to be enabled</param>
        public void AddLine(IOTerminal[] linesID)
        {
            foreach (var lineID in linesID)
            {
                if (this.Lines.FindIndex(t => t == lineID) >= 0) continue;
                this.Lines.Add(lineID);
            }
        }

        ///<summary>
        ///Removes the given line from the enabled lines.
        ///</summary>
        ///<param name="lineID">The terminal IDs(type:IOTerminal) of the lines to be disabled</param>
        public void RemoveLine(IOTerminal lineID)
        {
            // Removing a line while running also logs it out; the new set is enabled on the
            // device only at the next Start.
            if (this.Lines.FindIndex(t => t == lineID) >= 0)
            {
                if (this._isRuning) this.Device.ResourceManager.Logout(OnboardItemType.IOTerminal, (int)lineID, this.GetHashCode());
                this.Lines.Remove(lineID);
            }
        }
        ///<summary>
        ///Removes the given line from the enabled lines.
        ///</summary>
        ///<param name="linesID">The terminal IDs(type:IOTerminal) of the lines to be disabled</param>
        public void RemoveLine(IOTerminal[] linesID)
        {
            foreach (var lineID in linesID)
            {
                RemoveLine(lineID);
            }
        }

        ///<summary>Commits all enabled terminals to the device. After that, the user coud write the signals to the terminals.</summary>
        ///<exception cref="JYDriverException"> execute failed, please use <paramref name="SolbeNorCode" /> and <paramref name="WindowsErrorCode" />returned from JYDriverException to track the error.</exception>
        public void Start()
        {
            // Stop clears earlier registrations so a restart registers the current lines afresh.
            this.Stop();

            // Both checks come before registration, so a failure leaves nothing held.
            if (this.Lines.Count == 0) throw new JYDriverException(JYDriverExceptionPublic.NoChannelAdded, "Must enable at least one line.");
            if (!this.Device.ReferenceClock.Locked) throw new JYDriverException(JYDriverExceptionPublic.PLLUnlocked, "The PLL is unlocked. Please check the reference clock configuration");
            this.ApplyOnboardItems();
            int error = JY5211Import.MELDALIA_DO_EnableLines(this._devHandle.Handle, this.TransLines, (uint)Lines.Count);
            // On a native failure the terminals registered just above are logged out before
            // throwing, so they are not left reserved.
            if (error != 0) { this.ReleaseOnboardItems(); throw new JYDriverException(JYDriverExceptionPublic.Unknown); }
            this.Device.AddRuningTask(this.GetHashCode());
            this._isRuning = true;
        }

        ///<summary>Disables all digital output terminals.</summary>
        public void Stop()
        {
            this.ReleaseOnboardItems();
            this.Device.RemoveRuningTask(this.GetHashCode());
            this._isRuning = false;
        }

        ///<summary>
        ///Writes a sample to enabled terminals of the device.
        ///</summary>
        ///<param name="buf">Specifies an array that contains the value(0 or 1) to write to each enabled terminal.</param>
        ///<exception cref="JYDriverException"> execute failed, please use <paramref name="SolbeNorCode" /> and <paramref name="WindowsErrorCode" />returned from JYDriverException to track the error.</exception>
        ///<remarks>
        ///The number of elements in the specified array must be equal to the number of enabled lines.
        ///</remarks>
        public void WriteSinglePoint(bool[] buf)
        {
            if (!IsRuning) throw new JYDriverException(JYDriverExceptionPublic.TaskHasNotStarted);

            // The value count must equal the enabled lines, e.g. two lines need bool[2].
            if (buf.Length != Lines.Count) throw new JYDriverException(JYDriverExceptionPublic.InvalidUserDataBuffer, string.Format("The legth of buffer must be eaqual to the number of enabled lines which is {0}",this.Lines.Count));
            uint[] cBuf = new uint[buf.Length];
            // Each value is sent as 1 or 0, in the same order as TransLines.
            for (int i = 0; i < cBuf.Length; i++) cBuf[i] = buf[i] ? (uint)1 : (uint)0;
            int nErrorCode = JY5211Import.MELDALIA_DO_WriteSinglePoint(this._devHandle.Handle, TransLines, (uint)Lines.Count, cBuf);
            if (nErrorCode != 0)
                throw new JYDriverException(JYDriverExceptionPublic.WriteDataFailed);
        }
        #endregion public method

        #region private method
        private void ApplyOnboardItems()
        {
            foreach (var line in this.Lines)
            {
                // The final true registers the terminal as an output, in contrast to false in the
                // DI task.
                this.Device.ResourceManager.Register(OnboardItemType.IOTerminal, (int)line, this.GetHashCode(), true);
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
}
