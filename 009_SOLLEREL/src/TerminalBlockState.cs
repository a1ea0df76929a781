using System;

namespace SOLLEREL
{
	/// <summary>
	/// Represents the state of the terminal board temperature uncertainty compensation on board.
	/// </summary>
	public sealed class TerminalBlockState
	{
		private int result;
		private bool connected;
		private readonly IntPtr _deviceHandle;
		private int connectorSel;

		/// <summary>
		/// Initialization ConnectorBlockState 
		/// </summary>
		/// <param name="deviceHandle">Device handle.</param>
		/// <param name="connectorSel">ConnectorBlock number: 1 or 0.</param>
		internal TerminalBlockState(IntPtr deviceHandle, int connectorSel)
		{
			this._deviceHandle = deviceHandle;
			// Selects the connector for the driver calls: 0 or 1, as TerminalBlock passes.
			this.connectorSel = connectorSel;
		}

		/// <summary>	/// connection state.	/// </summary>
		public bool Connected
		{
			get
			{
				// The driver's return code is stored but never checked. If the call fails, the
				// last value in connected is returned, which is false before any successful read.
				result = JY6302Import.SOLLEREL_GetTerminalBlockConnectionStatus(this._deviceHandle, this.connectorSel, out connected);
				return connected;
			}
		}
	}
}
