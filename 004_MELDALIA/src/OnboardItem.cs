/*
 * Tracks which user IDs hold one named, numbered on-board resource and whether that hold is
 * exclusive. AddUser admits a new ID; the first user decides exclusivity, and later users join
 * only when neither side wants exclusive use. RemoveUser drops an ID and clears exclusivity once
 * nobody remains, so the item can be shared again.
 */
namespace MELDALIA
{
    using System;
    using System.Collections.Generic;

    public class OnboardItem
    {
        internal OnboardItem(OnboardItemType type, string name, int ID)
        {
            Type = type;
            Name = name;
            this.ID = ID;

            Users = new List<int>();
        }

        #region property
        public string Name { get; private set; }

        public int ID { get; private set; }

        public OnboardItemType Type { get; private set; }

        /// <summary>
        /// True only for Counter items.
        /// </summary>
        internal bool SharingForbidden
        {
            get
            {
                if (Type == OnboardItemType.Counter)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsInExclusiveUsing { get; private set; }

        public bool Available
        {
            get
            {
                // A shared item stays available even while it has users; only an exclusive holder
                // makes it unavailable.
                if (Users.Count != 0 && IsInExclusiveUsing)
                {
                    return false;
                }

                return true;
            }
        }

        private List<int> Users
        {
            get;
        }

        public int NumberOfUsers
        {
            get
            {
                return Users.Count;
            }
        }
        #endregion
        #region public methon
        internal bool AddUser(int userID, bool requestExclusiveUsing)
        {
            // A repeated ID is rejected and changes nothing, so each ID is counted once.
            if (Users.Exists(t => (t == userID)))
            {
                return false;
            }

            if (Users.Count == 0)
            {
                IsInExclusiveUsing = requestExclusiveUsing;
                Users.Add(userID);
                return true;
            }
            else
            {
                // Example: user 1 holds the item exclusively; user 2 is refused whether or not it
                // asks for exclusivity.
                if (requestExclusiveUsing)
                {
                    return false;
                }

                if (IsInExclusiveUsing)
                {
                    return false;
                }

                Users.Add(userID);
                return true;
            }
        }

        internal bool RemoveUser(int userID)
        {
            if (!Users.Exists(t => (t == userID)))
            {
                return false;
            }
            Users.Remove(userID);

            if (Users.Count == 0)
            {
                IsInExclusiveUsing = false;
            }
            return true;
        }
        #endregion
        public override string ToString()
        {
            // Name and ID are joined with no separator, so "Counter" with ID 2 gives "Counter2".
            return string.Format("{0}{1}", Name, ID);
        }
    }
}
