/*
 * Keeps a table of signal-export routes, each destination mapped to the name of one analog-output
 * export source, and applies it through the native routing calls on the device handle given to the
 * constructor. Callers fill or trim the table with Add and Clear. Arm connects every stored route
 * on the device. Reset disconnects them again but leaves the table intact, so a later Arm
 * reapplies the same routes.
 */
namespace AlsaDex
{
	using System;
	using System.Collections.Generic;

	public class AOSignalExport
	{
		#region // Private propertities

		private readonly AlsaDexDevice devHandle;

		#endregion

		#region // Public propertities

		/// <summary>
		/// Add allows only one source per destination; the value is the source enum's name, which
		/// Arm and Reset parse back to its number for the native call.
		/// </summary>
		internal Dictionary<SignalExportDestination, string> Destination { get; }

		#endregion
		
		#region // Public Methods
		public void Add(AOSignalExportSource source, SignalExportDestination destination)
		{
			if (Destination.ContainsKey(destination))
			{
				throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
					string.Format("Set signal export failed because the {0} has already been set to export {1} signal",
					System.Enum.GetName(typeof(SignalExportDestination), destination), Destination[destination]));
			}
			Destination.Add(destination, source.ToString());
		}

		public void Add(AOSignalExportSource source, List<SignalExportDestination> destinations)
		{
			// Destinations are added in list order, so when a later one is already taken the
			// exception leaves the earlier ones in the table.
			for(int i=0; i<destinations.Count; i++)
			{
				if (Destination.ContainsKey(destinations[i]))
				{
					throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
						string.Format("Set signal export failed because the {0} has already been set to export {1} signal",
						System.Enum.GetName(typeof(SignalExportDestination), destinations[i]), Destination[destinations[i]]));
				}
				Destination.Add(destinations[i], source.ToString());
			}
		}

		public void Clear(SignalExportDestination destination)
		{
			if (!Destination.ContainsKey(destination))
			{
				throw new JYDriverException(JYDriverExceptionPublic.SignalExportDestinationInvalid,
					string.Format("Clear signal export failed because there is no signal route to {0}.",
					System.Enum.GetName(typeof(SignalExportDestination), destination)));
			}

			Destination.Remove(destination);
		}

		public void ClearAll()
		{
			Destination.Clear();
		}
		#endregion
		
		#region // internal Methods
		internal void Arm()
		{
			foreach (SignalExportDestination item in Destination.Keys)
			{
				AOSignalExportSource source;
				if (System.Enum.TryParse<AOSignalExportSource>(Destination[item], out source))
				{
					int rlt = AlsaDexImport.AlsaDex_SignalRouting(this.devHandle.Handle, (int)source, (int)item);
					// The first nonzero result throws and leaves the destinations after it, in
					// dictionary order, unrouted; stored names that fail to parse are skipped.
					if (rlt != 0)
					{
						throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
					}
				}
			}
		}

		internal void Reset()
		{
			foreach (SignalExportDestination item in Destination.Keys)
			{
				AOSignalExportSource source;
				if (System.Enum.TryParse<AOSignalExportSource>(Destination[item], out source))
				{
					int rlt = AlsaDexImport.AlsaDex_DisconnectSignalRouting(this.devHandle.Handle, (int)source, (int)item);
					if (rlt != 0)
					{
						throw new JYDriverException(rlt, SolbeNor.GetErrorCodeMessage(rlt));
					}
				}
			}
		}
		#endregion

		internal AOSignalExport(AlsaDexDevice _devHandle)
		{
			this.devHandle = _devHandle;
			this.Destination = new Dictionary<SignalExportDestination, string>();
		}
	}

}
