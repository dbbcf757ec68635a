/*
 * Backs a WPF sign-in form that collects account and proxy credentials, validates them, and checks
 * the license through a ProfileStore. The constructor pre-fills fields from the view's remembered
 * settings, computes a countdown message for license expiry and wires three Prism commands. The
 * view calls CheckPasswordField on each password change and reads the IDataErrorInfo indexer for
 * each bound field. Together these decide SubmitIsEnabled, which controls the sign-in button.
 * Login saves the credentials, validates the license, and then either shows the validator's
 * message or closes the window.
 */
using Pelvilor.Common;
using Prism.Commands;
using System;
using System.ComponentModel;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    /// <summary>
    /// Modelo para la vista de autentificación
    /// </summary>
    internal sealed class SignInViewModel
         : INotifyPropertyChanged, IDataErrorInfo
    {
        #region <<<<   A T R I B U T E S   >>>>>


        private string _userName = null;
        private bool _rememberUser;              //default value
        private bool _keepUserSignedIn;          //default value
        private string _proxyUserName;
        private string _serverName;
        private string _port;
        private bool _submitIsEnabled = false;   //default value
        private string _expiryDate;
        // Error messages
        private string _authPasswordControlError;
        private string _serverCredentialsError;

        private ProfileStore _profileStore;

        /// <summary>
        /// Property names that ValidProperties checks in turn. Only "UserName" can produce an error
        /// in GetValidationError, so the other names always pass.
        /// </summary>
        private static readonly string[] ValidatedPropertyNames = { "UserName", "ProxyUserName", "IpAddress", "Port" };

        #endregion

        #region ... Delegated Command objects

        /// <summary>
        /// Delegate command object that represent the command 
        /// triggered when user change the password in the password
        /// box control
        /// </summary>
        public DelegateCommand<object> AuthPasswordChangedCommand
        {
            get { return _authPasswordChanged; }
            set { _authPasswordChanged = value; }

        }
        private DelegateCommand<object> _authPasswordChanged;

        /// <summary>
        /// Delegate command object that represent 
        /// the command triggered when user click the sign in button
        /// </summary>
        public DelegateCommand<object> SignInCommand
        {
            get { return _submit; }
            set { _submit = value; }
        }

        private DelegateCommand<object> _submit;

        /// <summary>
        /// Delegate command object that represent 
        /// the command triggered when user click the hyperlink
        /// </summary>
        public DelegateCommand<object> HyperLinkCommand
        {
            get { return _hyperlink; }
            set { _hyperlink = value; }

        }

        private DelegateCommand<object> _hyperlink;

        #endregion

        #region ... Ctor

        /// <summary> 
        /// initialize new instance of SignInViewModel class
        /// </summary>

        public SignInViewModel(License.AuthenticationForm view, ProfileStore profileStore)
        {
            // Must be assigned before GetExpiryDateMessage runs below, because that method reads
            // the store.
            _profileStore = profileStore;

            // if the user settings are remembered, copy them
            // to class properties

            if (view.RememberMe && !string.IsNullOrEmpty(view.UserCredentials.UserName))
            {
                // Remembered values are copied only when RememberMe is set and a user name exists.
                // In this branch AuthPasswordControlError stays null, which the validation code
                // treats the same as empty.
                this.UserName = view.UserCredentials.UserName;
                this.ProxyUserName = view.ProxySettings.UserName;
                this.IpAddress = view.ProxySettings.IpAddress;
                this.Port = view.ProxySettings.Port;
            }
            else
            {
                // With no remembered user, the form starts with no password error shown and the
                // submit button disabled.
                this.AuthPasswordControlError = string.Empty;
                this.SubmitIsEnabled = false;
            }

            this.KeepUserSignedIn = view.KeepUserSignedIn;
            this.RememberUser = view.RememberMe;

            // Computed once here. A change in expiry after construction is not reflected until a
            // new view model is built.
            this.ExpiryDate = GetExpiryDateMessage();

            // Error messages
            this.ServerCredentialsError = string.Empty;

            //Delegated commands
            this.AuthPasswordChangedCommand = new DelegateCommand<object>(CheckPasswordField);
            // Commands are created after the properties are set, so the bound controls only see
            // the finished state.
            this.SignInCommand = new DelegateCommand<object>(Login);
            this.HyperLinkCommand = new DelegateCommand<object>(Link);

        }

        #endregion

        #region ... Public Properties

        #region User credentials

        /// <summary>
        /// Gets or sets a System.String that represents the user 
        /// credentials for the login form
        /// </summary>

        public string UserName
        {
            get { return _userName; }
            set
            {
                // Every setter in this class raises PropertyChanged only when the value actually
                // differs, so assigning the same value sends no notification.
                if (_userName != value)
                {
                    _userName = value;
                    OnPropertyChanged("UserName");
                }
            }
        }

        public string ProxyUserName
        {
            get { return _proxyUserName; }
            set
            {
                if (_proxyUserName != value)
                {
                    _proxyUserName = value;
                    OnPropertyChanged("ProxyUserName");
                }
            }
        }

        /// <summary>
        /// Backed by _serverName. The name "IpAddress" is the one raised, and it is the one listed
        /// in ValidatedPropertyNames.
        /// </summary>
        public string IpAddress
        {
            get { return _serverName; }
            set
            {
                if (_serverName != value)
                {
                    _serverName = value;
                    OnPropertyChanged("IpAddress");
                }
            }
        }

        public string Port
        {
            get { return _port; }
            set
            {
                if (_port != value)
                {                   
                    _port = value;
                    OnPropertyChanged("Port");
                }
            }
        }

        /// <summary>
        /// Gets and sets a System.Boolean property that represents the user choice
        /// </summary>
        public bool RememberUser
        {
            get { return _rememberUser; }
            set
            {
                if (_rememberUser != value)
                {
                    _rememberUser = value;
                    OnPropertyChanged("RememberUser");
                }
            }
        }


        public bool KeepUserSignedIn
        {
            get { return _keepUserSignedIn; }
            set
            {
                if (_keepUserSignedIn != value)
                {
                    _keepUserSignedIn = value;
                    OnPropertyChanged("KeepUserSignedIn");
                }
            }
        }

        public bool SubmitIsEnabled
        {
            get { return _submitIsEnabled;}
            set
            {
                if (_submitIsEnabled != value)
                {
                    _submitIsEnabled = value;
                    OnPropertyChanged("SubmitIsEnabled");
                }
            }
        }
        #endregion
        #region Error messages

        public string ExpiryDate
        {
            get { return _expiryDate; }
            set
            {
                if (_expiryDate != value)
                {
                    _expiryDate = value;
                    OnPropertyChanged("ExpiryDate");
                }
            }
        }

        public string ServerCredentialsError
        {
            get { return _serverCredentialsError; }
            set
            {
                if (_serverCredentialsError != value)
                {
                    _serverCredentialsError = value;
                    OnPropertyChanged("ServerCredentialsError");
                }
            }
        }

        public string AuthPasswordControlError
        {
            get { return _authPasswordControlError; }
            set
            {
                if (_authPasswordControlError != value)
                {
                    _authPasswordControlError = value;
                    OnPropertyChanged("AuthPasswordControlError");
                }
            }
        }
        #endregion
        #endregion

        #region ... Command methods

        /// <summary>
        /// Runs on every password change and receives the PasswordBox itself as the command
        /// parameter, so it can read SecurePassword directly.
        /// </summary>
        private void CheckPasswordField(object param)
        {
            PasswordBox pb = param as PasswordBox;
            // Any non-null result counts as an error, including "" for an empty box. An empty
            // password therefore disables submit without showing any text.
            string msg = GetPasswordFormatErrors(pb.SecurePassword);
            if (msg != null)
            {            //return the message        
                AuthPasswordControlError = msg;
                SubmitIsEnabled = false;
            }
            else
            {
                // The error is cleared before ValidProperties is read, because GetValidationError
                // uses AuthPasswordControlError to recompute SubmitIsEnabled.
                this.AuthPasswordControlError = string.Empty;
                // Reading ValidProperties also sets SubmitIsEnabled as a side effect, through the
                // "UserName" check. An empty user name leaves submit disabled.
                if (this.ValidProperties)
                {
                    this.SubmitIsEnabled = true;
                }
            }

        }

        /// <summary>
        /// Expects the LoginWindow as parameter. The wait cursor is reset on every exit path: the
        /// unlicensed return, success, and the catch block.
        /// </summary>
        private void Login(object param)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // The plain Password string goes to the profile store, while the SecurePassword
                // values go to LicenseStorage. ConfirmPasswordBox is passed in the argument slot
                // that follows ProxyUserName.
                LoginWindow loginWindow = param as LoginWindow;

                _profileStore.SetCredentials(this.UserName, loginWindow.PasswordBox.Password, true);
                LicenseStorage.SaveCredentials(this.UserName, loginWindow.PasswordBox.SecurePassword,
                            this.RememberUser, this.KeepUserSignedIn,
                            this.ProxyUserName, loginWindow.ConfirmPasswordBox.SecurePassword,
                            this.IpAddress, this.Port);
                // Credentials must be stored before Validate runs, because IsLicensed and
                // ValidationState are read from the store afterwards.
                _profileStore.Validate(false);

                if (!_profileStore.IsLicensed)
                {
                    _profileStore.ClearCredentials();
                    LicenseValidator.ValidationState validationState = _profileStore.ValidationState;
                    // Only negative validation states put a message on the form. Other unlicensed
                    // states just clear the credentials and leave the window open.
                    if (validationState < 0)
                    {
                        string message = _profileStore.ValidationMessage;
                        if (validationState == LicenseValidator.ValidationState.PROD_RETURNED_LICENSE
                            || validationState == LicenseValidator.ValidationState.PROD_PRODEXPIRED)
                        {
                            message = _profileStore.ValidationMessage;
                        }
                        ServerCredentialsError = message;   // and get the error message for this state
                    }
                    // On failure the window stays open so the user can correct the input and try
                    // again.
                    Mouse.OverrideCursor = null;
                    return;
                }

                Mouse.OverrideCursor = null;
                loginWindow.Close();
            }           
            catch (Exception ex)
            {
                // Any exception from storage or validation is shown to the user along with its
                // stack trace, and the form stays open.
                Mouse.OverrideCursor = null;
                MessageBoxResult msgResult = System.Windows.MessageBox.Show(string.Concat(ex.Message, "\n", ex.StackTrace)
                                 , string.Concat(ex.Source, " - ", ex.GetType().Name)
                                 , System.Windows.MessageBoxButton.OK
                                 , System.Windows.MessageBoxImage.Hand);
            }

        }

        /// <summary>
        /// UseShellExecute lets a URL string open in the system's default handler instead of being
        /// run as an executable.
        /// </summary>
        private void Link(object param)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(param as string) { UseShellExecute = true });
        }

        #endregion

        /// <summary>
        /// Returns a localized countdown only when the expiry is at least tomorrow. A missing or
        /// unparsable expiry, or one that falls today or earlier, gives an empty string.
        /// </summary>
        private string GetExpiryDateMessage()
        {
            string value = _profileStore.GetExpiryDate();
            DateTime? expiryDate = null;
            if (!string.IsNullOrEmpty(value))
                expiryDate = ParseExpiryDate(value);

            if (expiryDate == null)
                return "";

            DateTime today = DateTime.Today;
            // Tomorrow is the threshold for the check. For example, an expiry nine days after
            // today passes the check, and diff.TotalDays is 9.
            DateTime serverDate = today.AddDays(1);
            if (serverDate <= (DateTime)expiryDate)
            {
                serverDate = (DateTime)expiryDate;
                var diff = serverDate.Subtract(today);
                var message = Configuration.MyLanguageManager.GetString("MSG_COUNTDOWN");
                // MSG_COUNTDOWN is a format string whose {0} receives the whole number of days
                // left.
                return string.Format(message, ((int)diff.TotalDays));
            }
            return string.Empty;
        }
        /// <summary>
        /// Accepts a string of exactly five space-separated tokens: token 1 is a month name, token
        /// 2 the day, and token 4 the year. Token 0 and token 3 are ignored.
        /// </summary>
        internal static DateTime? ParseExpiryDate(string expirationDateString)
        {
            if (expirationDateString != null)
            {
                // Splitting on single spaces means a double space creates an empty token, which
                // changes the count and leads to null.
                var partsOfString = expirationDateString.Split(' ');
                if (partsOfString.Length == 5)
                {
                    // Parsing a made-up day 1, year 1 with the month token turns the month name
                    // into its number. This uses the current culture's month names.
                    var date = DateTime.Parse("01/" + partsOfString[1] + "/1");
                    var monthInt = date.Month;
                    // int.Parse and the DateTime constructor throw on a non-numeric or
                    // out-of-range day or year. Those errors are not caught here.
                    var finalDate = new DateTime(int.Parse(partsOfString[4]), monthInt, int.Parse(partsOfString[2]));
                    return finalDate;
                }
            }
            // Null input, or any token count other than five, gives null, and the caller then
            // shows no countdown.
            return null;
        }

        #region Implements INotifyPropertyChanged interface
        /// <summary>
        /// INotifyPropertyChanged event handdler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notify changes in the view
        /// </summary>
        /// <param name="propertyName">Property changed name</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            var handler = this.PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }


        #endregion

        #region Implements IDataErrorInfo members

        string IDataErrorInfo.Error
        {
            // No object-level error is reported. All validation is done per property through the
            // indexer.
            get { return null; }
        }
        /// <summary>
        /// Validate input data
        /// </summary>
        /// <param name="propertyName">Properties to validate</param>
        string IDataErrorInfo.this[string propertyName]
        {
            // WPF reads this for each bound property while validating, so each read can also
            // change SubmitIsEnabled.
            get { return GetValidationError(propertyName); }
        }
        /// <summary>
        /// Gets a value that indicates if the model properties 
        /// have some kind of error
        /// </summary>
        public bool ValidProperties
        {
            get
            {
                // Properties to validate                
                string[] properties = ValidatedPropertyNames;
                // Returns false at the first property that has an error.
                foreach (string prop in properties)
                {
                    // Check the value and return the warning flag with
                    // the corresponding error message
                    if (GetValidationError(prop) != null)
                        return false;

                }
                return true;
            }
        }

        private string GetValidationError(string propertyName)
        {
            string error = null;

            // Only "UserName" is validated. Every other name returns null.
            if (propertyName == "UserName")
            {
                error = GetUserNameErrors();              
            }
            if (propertyName.Equals("UserName"))
            {
                // Each validation of UserName re-derives SubmitIsEnabled. It is true only when the
                // user name is non-empty and no password error text is set.
                SubmitIsEnabled = string.IsNullOrEmpty(error) && string.IsNullOrEmpty(this.AuthPasswordControlError);
            }            
            // Return the error text
            return error;

        }

        /// <summary>
        /// Validates the user name
        /// </summary>

        string GetUserNameErrors()
        {
            // Null and empty both count as missing. Whitespace-only names pass.
            if (string.IsNullOrEmpty(this.UserName))
            {
                return Configuration.MyLanguageManager.GetString("ERR_NULLUser");
            }
            return null;
           
        }
        /// <summary>
        /// Validates password in paswword field
        /// </summary>
        /// <returns>Message warning if necessary</returns>
        private string GetPasswordFormatErrors(SecureString securePassword)
        {
            // An empty password returns "" instead of null, so callers treat it as invalid but
            // show no message.
            if (securePassword.Length == 0)
            {
                // Empty password
                return "";
            }
            else
                if (securePassword.Length < 4)
            {
                // Lengths 1 to 3 get the localized message. A length of 4 or more returns null and
                // is accepted.
                return Configuration.MyLanguageManager.GetString("ERR_NULLPassword");
            }

            return null;
        }
        #endregion

    }
}
