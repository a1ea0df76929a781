using System;
using System.Reflection;

namespace SOLLEREL
{
	/// <summary>
	/// ConnectorBlock
	/// </summary>
	public sealed class TerminalBlock
	{
		private readonly IntPtr _deviceHandle;
		private TerminalBlockState _connector1;
		private TerminalBlockState _connector0;
		private int _updateTimeout;
		private int _updateInterval;

		/// <summary>
		/// ConnectorBlock Debounce timeout, 5s
		/// </summary>
		internal const int DebouncingTimeout = 5000;

		/// <summary>
		/// Both connectors share the device handle. If the device closes later, the handle they
		/// hold is stale.
		/// </summary>
		internal TerminalBlock(IntPtr deviceHandle)
		{
			this._deviceHandle = deviceHandle;
			this._connector0 = new TerminalBlockState(deviceHandle, 0);
			this._connector1 = new TerminalBlockState(deviceHandle, 1);
			// The default timeout is kept only on the managed side. The driver gets it on the
			// first write to UpdateTimeout, not here.
			this._updateTimeout = TerminalBlock.DebouncingTimeout;
			// Nothing in this class reads this value or sends it to the driver.
			this._updateInterval = 200;
		}

		/// <summary>
		/// ConnectorBlock State And Operate 1.
		/// </summary>
		public TerminalBlockState Connector1 
		{
			get { return this._connector1; }
		}

		/// <summary>
		/// ConnectorBlock State And Operate 0.
		/// </summary>
		public TerminalBlockState Connector0 
		{
			get { return this._connector0; }
		}

		/// <summary>
		/// ConnectorBlock Debounce timeout. The number of milliseconds to timeout to change ConnectorBlock state.
		/// </summary>
		/// <remarks>
		/// Scope: 1000ms to 10000ms, default: 5000ms.
		/// </remarks>
		public int UpdateTimeout
		{
			get { return this._updateTimeout; }
			// Values outside the range are clamped, not rejected. For example, 500 becomes 1000
			// and 20000 becomes 10000.
			set
			{
				if (value < 1000)
				{
					this._updateTimeout = 1000;
				}
				else if (value > 10000)
				{
					this._updateTimeout = 10000;
				}
				else
				{
					this._updateTimeout = value;
				}
				// The clamped value is stored before the driver call, so if the call fails the
				// getter still returns the new value.
				int e = JY6302Import.SOLLEREL_SetCJUpdateDataTimeout(this._deviceHandle, this._updateTimeout);
				if (e != (int)ErrorCode.Success)
				{
					throw new JYDriverException(JYDriverExceptionPublic.InterError,
						SolbeNor.GetErrorCodeMessage(e, MethodBase.GetCurrentMethod()));
				}
			}
		}
	}
}
