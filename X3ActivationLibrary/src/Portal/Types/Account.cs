/*
 * Holds one account's user name, password, super-admin flag and verified flag in mutable
 * properties. Identity rests on the user name alone, compared case-insensitively through ToLower,
 * so the operators, both Equals overloads, GetHashCode and Compare agree: "Admin" and "admin" are
 * equal and hash alike even with different passwords or flags.
 */
using System;

namespace X3ActivationLibrary.Portal.Types
{
    public class Account
    {
        /// <summary>
        /// Fields start as empty strings; only the four-argument constructor or a setter can make
        /// User null.
        /// </summary>
        private string mUser = "";
        private string mPassword = "";
        private bool mIsSuperAdmin;
        private bool mVerified;

        public string User
        {
            get
            {
                return mUser;
            }
            set
            {
                mUser = value;
            }
        }

        public string Password
        {
            get
            {
                return mPassword;
            }
            set
            {
                mPassword = value;
            }
        }

        public bool IsSuperAdmin
        {
            get
            {
                return mIsSuperAdmin;
            }
            set
            {
                mIsSuperAdmin = value;
            }
        }

        public bool Verified
        {
            get
            {
                return mVerified;
            }
            set
            {
                mVerified = value;
            }
        }

        public Account()
        {
            // Resets the same defaults the field initializers set, so a new Account is empty and
            // unverified.
            Clear();
        }

        public Account(string pUser, string pPassword, bool pIsSuperAdmin, bool pVerified)
        {
            mUser = pUser;
            mPassword = pPassword;
            mIsSuperAdmin = pIsSuperAdmin;
            mVerified = pVerified;
        }

        public void Clear()
        {
            mUser = "";
            mPassword = "";
            mIsSuperAdmin = false;
            mVerified = false;
        }

        #region Comparison
        public static bool operator ==(Account a, Account b)
        {
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            
            // Casting to object makes these null tests compare references instead of calling this
            // operator again, which would recurse.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // A null User equals only another null User, as GetHashCode allows.
            return (a.User?.ToLower() == b.User?.ToLower());
        }

        public static bool operator !=(Account a, Account b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            Account a = obj as Account;

            if ((object)a == null)
            {
                return false;
            }

            return (User?.ToLower() == a.User?.ToLower());
        }

        public bool Equals(Account a)
        {
            if ((object)a == null)
            {
                return false;
            }

            return (User?.ToLower() == a.User?.ToLower());
        }

        public override int GetHashCode()
        {
            // A null User hashes to 0; otherwise the lowered name is hashed, so case variants
            // share a hash as Equals requires.
            return (User == null) ? 0 : User.ToLower().GetHashCode();
        }
        #endregion

        public static bool Compare(Account a1, Account a2)
        {
            // Uses the overloaded ==, so two nulls give true and one null gives false.
            return a1 == a2;
        }
    }
}
