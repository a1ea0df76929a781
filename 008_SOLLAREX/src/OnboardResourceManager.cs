/*
 * Tracks which users hold each on-board terminal so that conflicting claims on a line are refused.
 * OnboardResourceManager builds one OnboardItem per IOTerminal value at construction and sends
 * Register and Logout to the first item whose type and ID match. Each item keeps a list of integer
 * user IDs and an exclusivity flag set by its first user: a first exclusive user shuts everyone
 * else out, while a first shared user admits more shared users but no exclusive one. Register
 * throws when an item refuses a user; Logout ignores an ID that was never registered.
 */
using System;
using System.Collections.Generic;

namespace SOLLAREX
{
    class OnboardItem
    {
        internal OnboardItem(OnboardItemType type,string name,int ID) {
            this.Type = type;
            this.Name = name;
            this.ID = ID;
            this.Users = new List<int>();
        }

        public string Name { get; private set; }

        public int ID { get; private set; }

        public OnboardItemType Type { get; private set; }

        internal bool SharingForbidden {
            get {
                return false;
            }
        }

        public bool IsInExclusiveUsing { get; private set; }

        /// <summary>
        /// 指示是否可用来使用
        /// </summary>
        public bool Available
        {
            get {
                // IsInExclusiveUsing becomes true only through a first exclusive user and is reset
                // when the list empties, so this is false only while an exclusive holder is
                // registered. It still reads true while shared users hold the item, although
                // AddUser would refuse an exclusive request then.
                if (this.Users.Count == 0||this.IsInExclusiveUsing==false)
                    return true;
                else
                    return false;
            }
        }

        private List<int> Users { get; }

        public int NumberOfUsers { get { return this.Users.Count; } }

        /// <summary>
        /// 添加一个资源使用者
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="requestExclusiveUsing"></param>
        /// <returns></returns>
        internal bool AddUser(int userID,bool requestExclusiveUsing) {
            // An ID already in the list is refused in either mode, so registering the same ID
            // twice makes Register throw.
            if (Users.Exists(t => t == userID))
                return false;
            if (Users.Count == 0) {
                IsInExclusiveUsing = requestExclusiveUsing;
                Users.Add(userID);
                return true;
            }
            else {
                // Example: user 1 joins shared, user 2 joins shared, user 3 asking for exclusive
                // is refused; had user 1 been exclusive, user 2 would have been refused too.
                if (requestExclusiveUsing)
                    return false;
                else if (IsInExclusiveUsing)
                    return false;
                else {
                    Users.Add(userID);
                    return true;
                }
            }
        }

        /// <summary>
        /// 移除一个资源的使用者
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        internal bool RemoveUser(int userID) {
            if (Users.Exists(t => t == userID) == false)
                return false;
            else {
                Users.Remove(userID);
                // Clearing the flag when the last user leaves lets the next first user choose a
                // new mode.
                if (Users.Count == 0)
                    IsInExclusiveUsing = false;
                return true;
            }
        }

        public override string ToString()
        {
            // Name and ID are joined directly, e.g. name PFI and ID 3 give PFI3.
            return string.Format("{0}{1}", Name, ID);
        }

        
    }

    /// <summary>
    /// 板载资源管理
    /// </summary>
    public class OnboardResourceManager
    {
        bool _isPXIeDevice;

        internal OnboardResourceManager(bool isPXIeDevice) {
            this.Items = new List<OnboardItem>();

            _isPXIeDevice = isPXIeDevice;

            #region 初始化 IO Terminal

            // Every IOTerminal value, PXI_Star included, becomes an item named PFI; Items gets
            // nothing after this, so any other item type reaches the not-found exception.
            foreach (IOTerminal iOTerminal in Enum.GetValues(typeof(IOTerminal))) {
                this.Items.Add(new OnboardItem(OnboardItemType.IOTerminal, "PFI", (int)iOTerminal));
            }
            #endregion
        }

        private List<OnboardItem> Items { get; set; }

        /// <summary>
        /// 独占指定的资源
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="itemID"></param>
        /// <param name="userID"></param>
        /// <param name="requestExclusive"></param>
        internal void Register(OnboardItemType itemType, int itemID, int userID,bool requestExclusive) {
            // Checked before the item search, so PXI_Star on a non-PXIe card fails with this error
            // even though its item exists.
            if (!_isPXIeDevice&&(itemType == OnboardItemType.IOTerminal) && (itemID == (int)IOTerminal.PXI_Star)) //Std PC没有PXI_Star线
                    throw new JYDriverException(JYDriverExceptionPublic.NotSupportOperationForCurrentDevice, "Non-PXIe devices are not allowed to use PXI_Star.");

            foreach (OnboardItem item in this.Items) {
                if (item.Type == itemType && item.ID == itemID) {
                    if (!item.AddUser(userID, requestExclusive)) {

                        string itemInfo;
                        if (itemType == OnboardItemType.IOTerminal)
                            itemInfo = string.Format("{0}:{1}", OnboardItemType.IOTerminal.ToString(), Enum.GetName(typeof(IOTerminal), (IOTerminal)itemID));
                        else
                            itemInfo = string.Format("{0}{1}", itemType.ToString(), itemID);
                        throw new JYDriverException(JYDriverExceptionPublic.HardwareResourceIsReserved, string.Format("Hardware resource {0} is reserved.",itemInfo));
                    }
                    return;
                }
            }
            throw new JYDriverException(JYDriverExceptionPublic.Unknown, string.Format("Hardware resource {0}{1} not found.", itemType.ToString(), itemID));

        }

        /// <summary>
        /// 让一个使用指定资源的 userID 登出
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="itemID"></param>
        /// <param name="userID"></param>
        internal void Logout(OnboardItemType itemType,int itemID,int userID) {
            foreach (OnboardItem item in this.Items) {
                if (item.Type == itemType && item.ID == itemID) {
                    item.RemoveUser(userID);
                    return;
                }
            }
            throw new JYDriverException(JYDriverExceptionPublic.Unknown, string.Format("Hardware resource {0}{1} not found.", itemType.ToString(), itemID));
        }
    }
}
