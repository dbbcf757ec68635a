/*
 * Exposes the user's contact and logo details by reading and writing Settings.Default directly,
 * with no local copies. Persisting waits until Save is called. Each setter marks the instance
 * dirty even when the new value equals the old one, and Save writes the settings store only after
 * some property has been set.
 */
using Pelvilor.Common;
using ZalveVan.Properties;

namespace ZalveVan.AppSettings
{
    class UserInfo : IUserInfo
    {
        /// <summary>
        /// Set by every setter and never cleared here, so after the first assignment IsDirty stays
        /// true and each later Save call saves again.
        /// </summary>
        private bool dirty = false;

        public string Address1 
        { 
            get => Settings.Default.Address1; 
            set
            {
                // Written to the in-memory settings at once, so every reader of Settings.Default
                // sees the new value before Save runs.
                Settings.Default.Address1 = value;
                dirty = true;
            }
        }
        public string Address2
        {
            get => Settings.Default.Address2;
            set
            {
                Settings.Default.Address2 = value;
                dirty = true;
            }
        }
        public string Address3
        {
            get => Settings.Default.Address3;
            set
            {
                Settings.Default.Address3 = value;
                dirty = true;
            }
        }
        public string Company
        {
            get => Settings.Default.Company;
            set
            {
                Settings.Default.Company = value;
                dirty = true;
            }
        }
        public string Email
        {
            get => Settings.Default.Email;
            set
            {
                Settings.Default.Email = value;
                dirty = true;
            }
        }
        public string FaxNumber
        {
            get => Settings.Default.FaxNumber;
            set
            {
                Settings.Default.FaxNumber = value;
                dirty = true;
            }
        }
        public string PhoneNumber 
        {
            get => Settings.Default.PhoneNumber;
            set
            {
                Settings.Default.PhoneNumber = value;
                dirty = true;
            }
        }
        public string PSC
        {
            get => Settings.Default.PSC;
            set
            {
                Settings.Default.PSC = value;
                dirty = true;
            }
        }
        public string UserName
        {
            get => Settings.Default.UserName;
            set
            {
                Settings.Default.UserName = value;
                dirty = true;
            }
        }
        public TypeOfLogo TypeOfLogo
        {
            get => Settings.Default.TypeOfLogo;
            set
            {
                Settings.Default.TypeOfLogo = value;
                dirty = true;
            }
        }

        public string FileOfLogo
        {
            get => Settings.Default.FileOfLogo;
            set
            {
                Settings.Default.FileOfLogo = value;
                dirty = true;
            }
        }

        public TypeOfDate TypeOfDate
        {
            get => Settings.Default.TypeOfDate;
            set
            {
                Settings.Default.TypeOfDate = value;
                dirty = true;
            }
        }

        public bool IsDirty => dirty;

        /// <summary>
        /// Returns a ProjectItemUserInfo built from this instance rather than another UserInfo.
        /// </summary>
        public IUserInfo Clone()
        {
            return new ProjectItemUserInfo(this);
        }

        public void Save()
        {
            if (dirty)
            {
                Settings.Default.Save();
            }
        }
    }
}
