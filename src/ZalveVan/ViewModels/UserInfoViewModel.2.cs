/*
 * Holds an editable copy of nine user details taken from an IUserInfo. The constructor reads each
 * value once through GetPropetyName. The properties then change only the local fields, and nothing
 * reaches the IUserInfo until Bind writes every value back through AddPropetyName under the same
 * key. Both methods pair the same nine UserPropertyConst keys, so a detail added to one needs the
 * matching line in the other.
 */
using Pelvilor.Common;
using Pelvilor.DataModel;

namespace ZalveVan.ViewModels
{
    internal sealed class UserInfoViewModel
    {
        #region Constructors

        public UserInfoViewModel(IUserInfo credential)
        {
            // Init runs after _credential is set because it reads from it; credential must not be
            // null, since Init uses it right away.
            _credential = credential;
            Init();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Setters only store the value and raise no change notification, so nothing outside learns
        /// of edits until Bind is called.
        /// </summary>
        public string Address1
        {
            get => _address1;
            set => _address1 = value;
        }

        public string Address2
        { 
            get => _address2; 
            set => _address2 = value; 
        }

        public string Address3
        {
            get => _address3;
            set => _address3 = value;
        }

        public string Company 
        {
            get => _company;
            set => _company = value;
        }

        public string Email 
        {
            get => _email;
            set => _email = value;
        }

        public string FaxNumber 
        {
            get => _faxNumber;
            set => _faxNumber = value;
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            set => _phoneNumber = value;
        }

        public string PSC
        {
            get => _psc;
            set => _psc = value;
        }

        public string UserName
        {
            get => _userName;
            set => _userName = value;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Passes each current value to AddPropetyName, changed or not, including any null read at
        /// construction; edits made since then exist only in this object before this call.
        /// </summary>
        internal void Bind()
        {
            _credential.AddPropetyName(UserPropertyConst.AddressKey, this.Address1);
            _credential.AddPropetyName(UserPropertyConst.Address2Key, this.Address2);
            _credential.AddPropetyName(UserPropertyConst.Address3Key, this.Address3);
            _credential.AddPropetyName(UserPropertyConst.CompanyKey, this.Company);
            _credential.AddPropetyName(UserPropertyConst.EmailKey, this.Email);
            _credential.AddPropetyName(UserPropertyConst.FaxNumberKey, this.FaxNumber);
            _credential.AddPropetyName(UserPropertyConst.PhoneNumberKey, this.PhoneNumber);
            _credential.AddPropetyName(UserPropertyConst.PSCKey, this.PSC);
            _credential.AddPropetyName(UserPropertyConst.UserNameKey, this.UserName);
        }

        /// <summary>
        /// Whatever GetPropetyName returns for a key becomes the property value as is, with no
        /// defaulting or trimming.
        /// </summary>
        private void Init()
        {
            this.Address1 = _credential.GetPropetyName(UserPropertyConst.AddressKey);
            this.Address2 = _credential.GetPropetyName(UserPropertyConst.Address2Key);
            this.Address3 = _credential.GetPropetyName(UserPropertyConst.Address3Key);
            this.Company = _credential.GetPropetyName(UserPropertyConst.CompanyKey);
            this.Email = _credential.GetPropetyName(UserPropertyConst.EmailKey);
            this.FaxNumber = _credential.GetPropetyName(UserPropertyConst.FaxNumberKey);
            this.PhoneNumber = _credential.GetPropetyName(UserPropertyConst.PhoneNumberKey);
            this.PSC = _credential.GetPropetyName(UserPropertyConst.PSCKey);
            this.UserName = _credential.GetPropetyName(UserPropertyConst.UserNameKey);
        }

        #endregion Methods

        #region Fields

        /// <summary>
        /// The IUserInfo read once at construction and written back to only in Bind.
        /// </summary>
        private IUserInfo _credential;
        private string _address1;
        private string _address2;
        private string _address3;
        private string _company;
        private string _email;
        private string _faxNumber;
        private string _phoneNumber;
        private string _psc;
        private string _userName;

        #endregion Fields
    }
}
