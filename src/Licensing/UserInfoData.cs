/*
 * Exposes user contact fields as pass-through properties: each getter reads from, and each setter
 * writes to, the object returned by Holder0122.Call(), so nothing is cached here. Every setter
 * marks the instance dirty, even when the new value equals the current one. Save makes its single
 * SingletonHolder0732 call only after a setter has run, and cloning is left entirely to Holder099.
 */
using Pelvilor.Common;

namespace Licensing
{
    internal sealed class UserInfoData : IUserInfo
    {
        /// <summary>
        /// Starts false, becomes true on the first assignment to any property and is reported
        /// through IsDirty.
        /// </summary>
        private bool isDirty;

        public UserInfoData()
        { } // UserInfoData
        
        public string Address1
        {
            get
                => SingletonHolder1052.Invoke(Holder0122.Call());
            set
            {
                // The write happens at once; the dirty flag only decides whether Save later makes
                // its call.
                Holder087.Invoke(Holder0122.Call(), value);        
                this.isDirty = true;
            }
        } // Address1

        public string Address2
        {
            get
                => SingletonHolder123.Invoke(Holder0122.Call());
            set
            {
                SingletonHolder99.Invoke(Holder0122.Call(), value);
                this.isDirty = true;
            }
        } // Address2

        public string Address3
        {
            get
                => Holder0142.Invoke(Holder0122.Call());
            set
            {
                Holder0782.Invoke(Holder0122.Call(), value);
                this.isDirty = true;
            }
        } // Address3

        public string Company
        {
            get
                => Holder1212.Invoke(Holder0122.Call());
            set
            {
                SingletonHolder1043.Invoke(Holder0122.Call(), value);
                this.isDirty = true;
            }
        } // Company

        public string Email
        {
            get
                => SingletonHolder1312.Invoke(Holder0122.Call());
            set
            {
                SharedHolder44.Invoke(Holder0122.Call(), value);
                this.isDirty = true;
            }
        } // Email

        public string FaxNumber
        {
            get
                => SingletonHolder19.Invoke(Holder0122.Call());
            set
            {
                Holder0892.Invoke(Holder0122.Call(), value);
                this.isDirty = true;
            }
        } // FaxNumber

        public string PhoneNumber
        {
            get 
                => Holder1182.Invoke(Holder0122.Call());
            set
            {
                SingletonHolder014.Invoke(Holder0122.Call(), value);
                this.isDirty = true;
            }
        } // PhoneNumber

        public string PSC
        {
            get
                => Prairie.Invoke(Holder0122.Call());
            set
            {
                Voussoir.Invoke(Holder0122.Call(), value);
                this.isDirty = true;
            }
        } // PSC

        public string UserName
        {
            get
                => Yawl.Invoke(Holder0122.Call());
            set
            {
                Niche.Invoke(Holder0122.Call(), value);
                this.isDirty = true;
            }
        } // UserName

        public bool IsDirty
            => this.isDirty;

        /// <summary>
        /// The copy's type, and whether it shares the backing object, depend on Holder099 rather
        /// than on this class.
        /// </summary>
        public IUserInfo Clone()
            => Holder099.Call(this);

        public void Save()
        {
            // When no setter has run since construction, Save does nothing; for example, a new
            // instance whose properties were only read makes no call.
            if (this.isDirty)
            {
                SingletonHolder0732.Invoke(Holder0122.Call());
            }
        } // Save
    }
}
