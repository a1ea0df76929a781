using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;

namespace SOLLEREL
{
	public class JY6302Device
	{
		/// <summary>
		/// 0x10000000 bytes is 256 MiB, half of AITotalBufferSize.
		/// </summary>
		public const UInt32 AIBufferSize = 0x10000000;			// 256M( 1024 * 1024 * 64 * 4) 
		/// <summary>
		/// 0x20000000 bytes is 512 MiB, twice AIBufferSize.
		/// </summary>
		internal const UInt32 AITotalBufferSize = 0x20000000;	// 512M( 1024 * 1024 * 64 * 4 * 2)

		internal const double MaxSampleRateSingleChannel = 800;


		public const double MinSampleRate = 0.275;	// Minimum per channel sampling rate is 0.275 Hz.
		public const int MaxSamplesToAcquireSingleChannel = 64000000;
		public const int MinSamplesToAcquire = 1;
		public const double MaxVoltage = 0.078125;  // Maximum supported voltage is 78.125mV.

		public const UInt32 MaxNumberOfChannels = 32;
		internal const UInt32 ChipsCount = 4;
		internal const UInt32 InternalBoardClockRate = 100 * 1000 * 1000;

		/*
		 *	Voltage range.
		 */
		internal const double VoltageGrade0 = 0.078125;
		internal const double VoltageGrade1 = 0.039062;
		internal const double VoltageGrade2 = 0.019531;

		/*
		 *	Convert rate value index.
		 */
		internal const int ConvertRateIndex_Max = 5;
		internal const int ConvertRateIndex_Min = -1;

		// Record the correspondence between each channel of the board card and the CJ measurement data index.
		internal static int[] ChannelCorrespondingReferenceJunctionDataIndex =
		{
			0,0,1,1,0,0,1,1,
			3,3,2,2,3,3,2,2,
			4,4,5,5,4,4,5,5,
			7,7,6,6,7,7,6,6
		};

		private byte[] serialNumber = new byte[10];
		public string SerialNumber
		{
			get
			{
				// The buffer is reused on every read, so bytes left from an earlier call stay in
				// place unless the driver overwrites them.
				int result = JY6302Import.SOLLEREL_GetDeviceSerialNumber(_handle, serialNumber);
				if (result != (int)ErrorCode.Success)
				{
					throw new JYDriverException(result, SolbeNor.GetErrorCodeMessage(result));
				}
				// The native call fills a fixed 10-byte buffer; unused trailing bytes come back as
				// NUL and are stripped so the string holds only the characters written.
				return Encoding.Default.GetString(serialNumber).Replace("\0", "");
				
			}
		}

		/// <summary>
		/// Check whether the AI subsystem resource has been reserved. 
		/// If it is reserved by another process, it should be set to true. 
		/// </summary>
		public bool AIReserved { get; internal set; }

		/// <summary>
		/// SOLLEREL device number. 
		/// </summary>
		public int BoardNumber
		{
			get { return _boardNumber; }
		}
		/// <summary>
		/// Board name.
		/// </summary>
		public string BoardName
		{
			get { return _boardName; }
		}

		public TerminalBlock TerminalBlock
		{
			get { return _terminalBlock; }
		}

		/// <summary>
		/// SOLLEREL device handle. 
		/// </summary>
		internal IntPtr Handle
		{
			get { return _handle; }
		}

		int _deviceID = 0;
		public int DeviceID
		{
			get 
			{
				// Every read of this property is a native call; IsPXIeDevice calls it too, so
				// checking the device type costs a driver round trip.
				int result = JY6302Import.SOLLEREL_GetDeviceID(_handle, out _deviceID);
				if(result != (int)ErrorCode.Success)
				{
					throw new Exception(SolbeNor.GetErrorCodeMessage(result, MethodBase.GetCurrentMethod()));
				}
				return _deviceID; 
			}
		}
		internal bool IsPXIeDevice
		{
			// True only when the driver reports the ID 0x6302; any other ID, or a failed query,
			// gives false or throws.
			get { return (this.DeviceID == 0x6302); }
		}

		/// <summary>
		/// Board card resource manager.
		/// </summary>
		internal OnboardResourceManager ResourceManager { get; private set; }

		private int _boardNumber = -1;
		private IntPtr _handle = IntPtr.Zero;
		private string _boardName = null;
		private TerminalBlock _terminalBlock;

		/// <summary>
		/// SOLLEREL device constructor.
		/// </summary>
		/// <param name="cardNum">Card number.</param>
		private JY6302Device(int cardNum)
		{
			IntPtr hDevice = IntPtr.Zero;
			// On failure no handle is stored, so the object never holds a partly opened device.
			int res = JY6302Import.SOLLEREL_Open(cardNum, out hDevice);
			if (res != (int)ErrorCode.Success)
			{
				_handle = IntPtr.Zero;
				throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed,
					SolbeNor.GetErrorCodeMessage(res, MethodBase.GetCurrentMethod()));
			}

			_boardNumber = cardNum;
			_handle = hDevice;
			// The terminal block copies the handle now. It is built after _handle is set so it
			// gets the opened handle and not IntPtr.Zero.
			_terminalBlock = new TerminalBlock(this.Handle);
			// IsPXIeDevice queries the device, so this must come after _handle is assigned.
			ResourceManager = new OnboardResourceManager(IsPXIeDevice);
		}

		private JY6302Device(string cardName)
		{
			IntPtr hDevice = IntPtr.Zero;
			int res = JY6302Import.SOLLEREL_OpenByName(cardName, out hDevice);
			if (res != (int)ErrorCode.Success)
			{
				_handle = IntPtr.Zero;
				throw new JYDriverException(JYDriverExceptionPublic.InitializeFailed,
					SolbeNor.GetErrorCodeMessage(res, MethodBase.GetCurrentMethod()));
			}

			// An instance opened by name keeps _boardNumber at -1, so GetInstance(int) never finds
			// it. The same card opened both ways gives two instances and two handles.
			_boardName = cardName;
			_handle = hDevice;
			_terminalBlock = new TerminalBlock(this.Handle);
			ResourceManager = new OnboardResourceManager(IsPXIeDevice);
		}

		/// <summary>
		/// Close device handle. This method is called in the deconstructor of the current instance.
		/// </summary>
		/// <returns>Return 0; throws if closing the device fails.</returns>
		private int Release()
		{
			// An instance that never opened or was already closed has nothing to release, so a
			// second call does nothing.
			if (_handle == IntPtr.Zero)
			{
				return 0;
			}
			int result = -1;

			// While AIReserved is true the handle stays open and is not cleared. Release still
			// returns 0, so the caller cannot tell that nothing was closed.
			if (!AIReserved)
			{
				result = JY6302Import.SOLLEREL_Close(_handle);
				if (result != (int)ErrorCode.Success)
				{
					throw new JYDriverException(result);
				}
				_handle = IntPtr.Zero;
			}

			return 0;
		}

		~JY6302Device()
		{
			// Acquisition is stopped before the handle is closed. This runs on the finalizer
			// thread.
			JY6302Import.SOLLEREL_AI_Stop(this.Handle);
			// An exception thrown by Release here escapes the finalizer.
			Release();
		}

		/// <summary>
		/// Get SOLLEREL device with specified card number.
		/// </summary>
		/// <param name="cardNum">Card number.</param>
		/// <returns>SOLLEREL device instance.</returns>
		public static JY6302Device GetInstance(int cardNum)
		{
			// Use devcie list.
			if (_listThisInst == null || !_listThisInst.Exists((t) => { return (t._boardNumber == cardNum); }))
			{
				// Create a new instance.
				JY6302Device pDevice = null;
				// Any failure, including a JYDriverException, is wrapped so the message carries
				// the card number.
				try
				{
					pDevice = new JY6302Device(cardNum);
				}
				catch (Exception ex)
				{
					// Translate exception.
					throw new JYDriverException(
						string.Format("Board init failed，cardNum = {0}, Msg = {1}", cardNum, ex.Message),
						ex
					);
				}
				// The list is created lazily. Nothing here locks it, so concurrent first calls can
				// race.
				if (_listThisInst == null)
				{
					_listThisInst = new List<JY6302Device>();
				}
				_listThisInst.Add(pDevice);

				return pDevice;
			}
			// Return existed instance whose card number matches specified one.
			return _listThisInst.Find((t) => { return (t._boardNumber == cardNum); });
		}

		/// <summary>
		/// Get SOLLEREL device with specified card name.
		/// </summary>
		/// <param name="cardName">Card name.</param>
		/// <returns>SOLLEREL device instance.</returns>
		public static JY6302Device GetInstance(string cardName)
		{
			// Use devcie list.
			if (_listThisInst == null || !_listThisInst.Exists((t) => { return (t._boardName == cardName); }))
			{
				// Create a new instance.
				JY6302Device pDevice = null;
				try
				{
					pDevice = new JY6302Device(cardName);
				}
				catch (Exception ex)
				{
					// Translate exception.
					JYLog.Print("Open device failed, cardName = {0}, Msg={1}", cardName, ex.Message);
					// The failure is logged and then rethrown with the card name added.
					throw new JYDriverException(
						string.Format("Open device failed, cardName = {0}, Msg = {1}", cardName, ex.Message),
						ex
					);
				}
				if (_listThisInst == null)
				{
					_listThisInst = new List<JY6302Device>();
				}
				_listThisInst.Add(pDevice);

				return pDevice;
			}
			// Return existed instance whose card name matches specified one.
			return _listThisInst.Find((t) => { return(t._boardName == cardName); });
		}

		/// <summary>
		/// Shared by both GetInstance overloads. Entries are never removed.
		/// </summary>
		private static List<JY6302Device> _listThisInst = null;
	}
}
