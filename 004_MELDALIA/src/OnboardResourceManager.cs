/*
 * Tracks which task holds each onboard PFI terminal and counter, so that tasks on one device
 * cannot claim the same hardware at once. The constructor builds a fixed pool of items. Register
 * adds a user to one item, optionally asking for exclusive use, and Logout removes that user
 * again. The counter task registers its items in Start and logs them out on stop or on a failed
 * start, using its hash code as the user ID.
 */
using System.Collections.Generic;

namespace MELDALIA
{
    public class OnboardResourceManager
    {
        private bool _isPXIeDevice;

        internal OnboardResourceManager(bool isPXIeDevice)
        {
            Items = new List<OnboardItem>();
            _isPXIeDevice = isPXIeDevice;
            // Builds terminal IDs 0 to 48 and counter IDs 0 to 7. The two kinds share ID values
            // and are told apart by type.
            for (int index = 0; index < 49; index++)
            {
                Items.Add(new OnboardItem(OnboardItemType.IOTerminal, "PFI", index));
            }
            for (int index = 0; index < 8; index++)
            {
                Items.Add(new OnboardItem(OnboardItemType.Counter, "Counter", index));
            }
        }

        private List<OnboardItem> Items { get; set; }

        internal void Register(OnboardItemType itemType, int itemID, int userID, bool requestExclusive)
        {
            // IDs of 49 or more are ignored without registering anything, for counters as well as
            // terminals. A counter ID from 8 to 48, or any negative ID, falls through to the
            // not-found error.
            if (itemID >= 49)
            {
                return;
            }

            if (!_isPXIeDevice && itemType == OnboardItemType.IOTerminal && itemID == (int)MELDALIA.IOTerminal.PXI_Star)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NotSupportOperationForCurrentDevice, "Non-PXIe devices are not allowed to use PXI_Star.");
            }
            foreach(OnboardItem item in Items)
            {
                if (item.Type == itemType && item.ID == itemID)
                {
                    // OnboardItem.AddUser decides whether the shared or exclusive request is
                    // granted. A false result becomes a reserved-resource error naming the item.
                    bool isSucceeded = item.AddUser(userID, requestExclusive);
                    if (!isSucceeded)
                    {
                        string itemMessage;
                        switch (itemType)
                        {
                            case OnboardItemType.IOTerminal:
                                itemMessage = string.Format("{0}:{1}", OnboardItemType.IOTerminal.ToString(), System.Enum.GetName(typeof(IOTerminal), (IOTerminal)itemID));
                                break;
                            case OnboardItemType.Counter:
                                itemMessage = string.Format("{0}:{1}", OnboardItemType.Counter.ToString(), itemID);
                                break;
                            default:
                                throw new System.NotImplementedException();
                        }
                        throw new JYDriverException(JYDriverExceptionPublic.HardwareResourceIsReserved, string.Format("Hardware resource {0} is reserved.", itemMessage));
                    }
                    return;
                }
            }
            throw new JYDriverException(JYDriverExceptionPublic.Unknown, string.Format("Hardware resource {0}{1} not found.", itemType.ToString(), itemID));
        }

        internal void Logout(OnboardItemType itemType, int itemID, int userID)
        {
            // Uses the same cutoff as Register, so a registration that was ignored is also ignored
            // on logout.
            if (itemID >= 49)
            {
                return;
            }
            foreach (OnboardItem item in Items)
            {
                if (item.Type == itemType && item.ID == itemID)
                {
                    item.RemoveUser(userID);
                    return;
                }
            }
            throw new JYDriverException(JYDriverExceptionPublic.Unknown, string.Format("Hardware resource {0}{1} not found.", itemType.ToString(), itemID));
        }
    }
}
