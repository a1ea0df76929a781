/*
 * Keeps one OnboardItem per IOTerminal enum value, each named "PFI" and identified by the value's
 * integer, and arbitrates access to them. Register rejects PXI_Star on non-PXIe devices, finds the
 * item matching type and ID, and throws when AddUser refuses the user. Logout finds the item the
 * same way and removes the user. Both throw when no item matches, and since only the constructor
 * fills the list, only IOTerminal items can be found. To release a hold, callers pass Logout the
 * same type, ID and user ID they gave Register.
 */
using System;
using System.Collections.Generic;

namespace SOLLEREL
{
    /// <summary>
    /// Represents the Onboard device resource manager
    /// </summary>
    public class OnboardResourceManager
    {
        private bool _isPXIeDevice;

        /// <summary>
        /// Constructor
        /// </summary>
        internal OnboardResourceManager(bool isPXIeDevice)
        {
            this.Items = new List<OnboardItem>();
            _isPXIeDevice = isPXIeDevice;
            foreach (var v in Enum.GetValues(typeof(IOTerminal)))
            {
                this.Items.Add(new OnboardItem(OnboardItemType.IOTerminal, "PFI", (int)v));
            }
        }

        private List<OnboardItem> Items { get; set; }

        /// <summary>
        /// Registers a hardware resource
        /// </summary>
        internal void Register(OnboardItemType itemType, int itemID, int userID, bool requestExclusive)
        {
            // This runs before the lookup, so PXI_Star is refused on non-PXIe devices even though
            // an item for it exists.
            if (_isPXIeDevice == false && itemType == OnboardItemType.IOTerminal && itemID == (int)IOTerminal.PXI_Star)
            {
                throw new JYDriverException(JYDriverExceptionPublic.NotSupportOperationForCurrentDevice,
                    "Non-PXIe devices are not allowed to use PXI_Star.");
            }
            foreach (var v in this.Items)
            {
                if ((v.Type == itemType) && (v.ID == itemID))
                {
                    if (v.AddUser(userID, requestExclusive) == false)
                    {
                        string itemName;
                        // IOTerminal items are named by their enum name, e.g.
                        // "IOTerminal:PXI_Star"; other types are named by type and number.
                        if (itemType == OnboardItemType.IOTerminal) 
                        {
                            itemName = string.Format("{0}:{1}", OnboardItemType.IOTerminal.ToString(), System.Enum.GetName(typeof(IOTerminal), (IOTerminal)itemID));
                        }
                        else
                        {
                            itemName = string.Format("{0}{1}", itemType.ToString(), itemID);
                        }
                        throw new JYDriverException(JYDriverExceptionPublic.HardwareResourceIsReserved, $"Hardware resource {itemName} is reserved.");
                    }
                    // Only the first matching item is considered.
                    return;
                }
            }

            // Reached when no item matched; since the list holds only IOTerminal items, this
            // includes every other item type.
            throw new JYDriverException(JYDriverExceptionPublic.Unknown, $"Hardware resource {itemType.ToString()}{itemID} not found.");
        }

        /// <summary>
        /// Notice the resource manager a hardware resource will not be used anymore.
        /// </summary>
        internal void Logout(OnboardItemType itemType, int itemID, int userID)
        {
            foreach (var v in this.Items)
            {
                if ((v.Type == itemType) && (v.ID == itemID))
                {
                    // The result of RemoveUser is ignored, so logging out a user who never
                    // registered does nothing, while an unknown item still throws below.
                    v.RemoveUser(userID);
                    return;
                }
            }
            throw new JYDriverException(JYDriverExceptionPublic.Unknown, $"Hardware resource {itemType.ToString()}{itemID} not found.");
        }

    }
}
