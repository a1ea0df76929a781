/*
 * Tracks which user IDs hold one hardware item and whether the hold is exclusive. AddUser lets the
 * first user take the item in either mode; later users get in only if neither they nor the current
 * holder asked for exclusivity. RemoveUser drops a user, and once nobody is left the exclusive
 * flag is cleared, so the next first user picks the mode again. Available and NumberOfUsers report
 * this state.
 */
using System;
using System.Collections.Generic;

namespace SOLLEREL
{
    internal class OnboardItem
    {
        internal OnboardItem(OnboardItemType type, string name, int ID)
        {
            this.Type = type;
            this.Name = name;
            this.ID = ID;
            this.Users = new List<int>();
        }
        public string Name { get;  private set; }
        public int ID { get;  private set; }
        public OnboardItemType Type { get; private set; }
        internal bool SharingForbidden { get { return false; } }

        public bool IsInExclusiveUsing { get; private set; }

        /// <summary>
        /// False only while users exist and the hold is exclusive; an empty or shared item reports
        /// true.
        /// </summary>
        public bool Available
        {
            get
            {
                if (this.Users.Count == 0)
                {
                    return true;
                }
                else if (this.IsInExclusiveUsing)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        List<int> Users { get; }

        public int NumberOfUsers { get { return this.Users.Count; } }

        internal bool AddUser(int userID, bool requestExclusiveUsing)
        {
            // A user already in the list is refused even for shared use, so each ID appears at
            // most once.
            if (this.Users.Exists(t => t == userID))
            {
                return false;
            }
            if (this.Users.Count == 0)
            {
                // The first user sets the mode. Example: user 1 takes it exclusively, so user 2 is
                // refused at the exclusive check below whether or not it asks for exclusivity.
                this.IsInExclusiveUsing = requestExclusiveUsing;
                this.Users.Add(userID);
                return true;
            }
            else
            {
                if (requestExclusiveUsing == true)
                {
                    return false;
                }
                else
                {
                    if (this.IsInExclusiveUsing)
                    {
                        return false;
                    }
                    this.Users.Add(userID);
                    return true;
                }
            }
        }

        internal bool RemoveUser(int userID)
        {
            if (this.Users.Exists(t => t == userID) == false)
            {
                return false;
            }
            this.Users.Remove(userID);
            if (this.Users.Count == 0)
            {
                // Clearing the flag here lets the next first user choose shared use.
                this.IsInExclusiveUsing = false;
            }
            return true;
        }

        public override string ToString()
        {
            // Name and ID are joined with no separator, e.g. "PFI" and 3 give "PFI3".
            return string.Format("{0}{1}", this.Name, this.ID);
        }
    }
}
