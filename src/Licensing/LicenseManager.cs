/*
 * Manages the product license through a LicenseApi instance and mirrors the result into the shared
 * LicenseStore.Values table under integer keys. Initialize calls CheckLicense, which runs
 * RefreshLicense to read and settle the license status, then PublishLicenseValues to write feature
 * flags, identity strings and remaining days. RefreshLicense can re-store a saved key and password
 * read from an XML file under the local application data folder; several other methods read or
 * write nodes in that same file. Feature names, XML node paths and some messages are produced at
 * run time by cipher.Decrypt. Many API wrappers send negative result codes to HandleErrorCode,
 * which either throws or stores the message in StatusMessage. Dispose releases the license once
 * through ApplyPolicy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Licensing
{
    internal sealed partial class LicenseManager : IDisposable
    {
        /// <summary>
        /// Last error text or state description. Null means nothing to report; Initialize and
        /// RefreshLicense reset it, and HandleErrorCode sets it when it does not throw.
        /// </summary>
        private string statusMessage;
        /// <summary>
        /// Set on the first Dispose, so ApplyPolicy runs at most once through Dispose.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// When true, ApplyPolicy returns without calling the API.
        /// </summary>
        private bool released;
        private Cipher cipher;
        /// <summary>
        /// Product code from the last RefreshLicense. It changes only when the read status is
        /// nonzero, so a zero status keeps the previous value.
        /// </summary>
        private LicenseApi.ProductCode currentState;
        private LicenseApi api;
        /// <summary>
        /// Combined with the decrypted folder in GetLicensePaths to locate the XML record.
        /// </summary>
        private string licenseFileName;
        /// <summary>
        /// Separate path read by ReadLicenseFile, distinct from the XML record located through
        /// licenseFileName.
        /// </summary>
        private string licenseFilePath;
        /// <summary>
        /// Checked through TryGetFeatureFlag in PublishLicenseValues and through IsFeatureAvailable
        /// in GetAvailableFeatures.
        /// </summary>
        private ConfigKey[] featureKeys;
        /// <summary>
        /// Checked through IsFeatureEnabled in PublishLicenseValues.
        /// </summary>
        private ConfigKey[] moduleKeys;
        private readonly LicenseSettings settings;

        /// <summary>
        /// Turns a ConfigKey into the feature name the API expects. Each case decrypts its own blob
        /// with its own numeric argument; any value outside Segment0 to Segment7 throws
        /// ArgumentException with a decrypted message.
        /// </summary>
        private string GetKeyName(ConfigKey key)
        {
            switch (key)
            {
                case ConfigKey.Segment0:
                    return cipher.Decrypt(EncodedBlob01, 4, '\0');
                case ConfigKey.Segment1:
                    return cipher.Decrypt(EncodedBlob02, 8, '\0');
                case ConfigKey.Segment2:
                    return cipher.Decrypt(EncodedBlob03, 11, '\0');
                case ConfigKey.Segment3:
                    return cipher.Decrypt(EncodedBlob04, 15, '\0');
                case ConfigKey.Segment4:
                    return cipher.Decrypt(EncodedBlob05, 17, '\0');
                case ConfigKey.Segment5:
                    return cipher.Decrypt(EncodedBlob06, 20, '\0');
                case ConfigKey.Segment6:
                    return cipher.Decrypt(EncodedBlob07, 16, '\0');
                case ConfigKey.Segment7:
                    return cipher.Decrypt(EncodedBlob08, 40, '\0');
                default:
                    throw new ArgumentException(cipher.Decrypt(EncodedBlob09, 0, '\0'));
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false, only the flag is set and the license is not released.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    ApplyPolicy();
                }
                disposed = true;
            }
        }

        /// <summary>
        /// Clears the message before the check so a message from an earlier run does not survive.
        /// </summary>
        internal void Initialize()
        {
            statusMessage = null;
            CheckLicense();
        }

        private void CheckLicense()
        {
            // Passing true makes RefreshLicense check the secondary XML record first.
            RefreshLicense(true);
            // Outside trial, a state that IsEvaluation rejects gets a status message, if none was
            // set, and loses its published feature flags. PublishLicenseValues runs afterwards in
            // every case.
            if (CurrentState != LicenseApi.ProductCode.PROD_INTRIAL)
            {
                if (!IsEvaluation)
                {
                    if (statusMessage == null)
                    {
                        statusMessage = GetStateDescription(CurrentState);
                    }
                    ClearFeatureValues();
                }
            }
            PublishLicenseValues();
        }

        internal string StatusMessage
        {
            get { return statusMessage; }
        }

        /// <summary>
        /// Seeds with 23, then multiplies by 31 and adds each character code. Example "ab":
        /// 23*31+97 = 810, then 810*31+98 = 25208. Null or empty text gives 0. In the default
        /// unchecked context, long strings wrap around int range instead of failing.
        /// </summary>
        internal static int ComputeStringHash(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            int hash = 23;
            for (int i = 0; i < text.Length; i++)
            {
                hash = hash * 31 + text[i];
            }
            return hash;
        }

        /// <summary>
        /// Removes keys 0 to 10 inclusive, eleven slots, which covers every ConfigKey value (0 to
        /// 7).
        /// </summary>
        private void ClearFeatureValues()
        {
            for (int key = 0; key <= 10; key++)
            {
                LicenseStore.Values.Remove(key);
            }
        }

        private void PublishLicenseValues()
        {
            // Starts from an empty flag range so features disabled since the last publish do not
            // remain set.
            ClearFeatureValues();
            foreach (ConfigKey key in featureKeys)
            {
                bool enabled;
                // The non-short-circuit & evaluates both sides. A failed query has already set
                // enabled to false, so only a successful query with value 1 publishes the flag.
                if (TryGetFeatureFlag(key, out enabled) & enabled)
                {
                    // The ContainsKey check makes a key listed twice, or in both arrays, get added
                    // only once.
                    if (!LicenseStore.Values.ContainsKey((int)key))
                    {
                        LicenseStore.Values.Add((int)key, 1u);
                    }
                }
            }
            foreach (ConfigKey key in moduleKeys)
            {
                if (IsFeatureEnabled(key))
                {
                    if (!LicenseStore.Values.ContainsKey((int)key))
                    {
                        LicenseStore.Values.Add((int)key, 1u);
                    }
                }
            }
            // Each fixed slot is removed before Add so repeated publishes replace the value. Slots
            // 864, 877, 878 and 879 receive the license key, user name, company name and the
            // GetStringResult value for resource 92.
            string licenseKey = GetLicenseKey();
            LicenseStore.Values.Remove(864);
            LicenseStore.Values.Add(864, licenseKey);
            // These stay empty if ReadLicenseIdentity fails, because it assigns them only on a
            // zero result.
            string userName = "";
            string companyName = "";
            ReadLicenseIdentity(ref userName, ref companyName);
            LicenseStore.Values.Remove(877);
            LicenseStore.Values.Add(877, userName);
            LicenseStore.Values.Remove(878);
            LicenseStore.Values.Add(878, companyName);
            string location = GetStringResult(ResourceStrings.Get(92));
            LicenseStore.Values.Remove(879);
            LicenseStore.Values.Add(879, location);
            // Stays -1 when no branch applies. Each source is in seconds and integer division by
            // 86400 truncates to whole days: 172800 gives 2, and 100000 gives 1.
            int remainingDays = -1;
            if (CurrentState == LicenseApi.ProductCode.PROD_INTRIAL)
            {
                remainingDays = ReadCounterValue() / 86400;
            }
            else if (userName.Equals(ResourceStrings.Get(35)))
            {
                // The unsigned value is divided before the cast to int.
                remainingDays = (int)(ReadUnsignedValue() / 86400u);
            }
            else if (CurrentState == LicenseApi.ProductCode.PROD_ABL_CONCURRENT)
            {
                remainingDays = ReadConcurrentCount() / 86400;
            }
            LicenseStore.Values.Remove(862);
            LicenseStore.Values.Add(862, remainingDays);
        }

        /// <summary>
        /// Only the sign of the API result matters; the returned value is discarded. On failure,
        /// statusMessage carries the API error text.
        /// </summary>
        internal bool ValidateFeature(ConfigKey key)
        {
            int value = 0;
            bool valid = true;
            int result = api.ValidateFeature(GetKeyName(key), ref value);
            if (result < 0)
            {
                HandleErrorCode(result, false);
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Offsets each id by 1000 so module entries sit apart from feature slots 0 to 10. Example:
        /// module 5 is stored under 1005 with value 1u.
        /// </summary>
        private void RegisterModules(int[] moduleIds)
        {
            foreach (int moduleId in moduleIds)
            {
                int key = moduleId + 1000;
                if (!LicenseStore.Values.ContainsKey(key))
                {
                    LicenseStore.Values.Add(key, 1u);
                }
            }
        }

        /// <summary>
        /// In strict mode the API is skipped and -1122 is used directly, which raises
        /// InvalidOperationException with a decrypted message. Other negative results throw through
        /// HandleErrorCode. A nonnegative result goes on to the blocked check. LoadLicenseInfo may
        /// pass null.
        /// </summary>
        private void VerifyLicenseInfo()
        {
            LicenseInfo info = LoadLicenseInfo();
            bool blocked = false;
            int result = IsStrictMode ? -1122 : api.VerifyLicenseInfo(ref blocked, info);
            if (result < 0)
            {
                if (result == -1122)
                {
                    throw new InvalidOperationException(cipher.Decrypt(EncodedBlob13, 6, '\0'));
                }
                HandleErrorCode(result, true);
                return;
            }
            ThrowIfBlocked(blocked);
        }

        private void ThrowIfBlocked(bool blocked)
        {
            if (blocked)
            {
                throw new InvalidOperationException(cipher.Decrypt(EncodedBlob12, 10, '\0'));
            }
        }

        /// <summary>
        /// Looks up the text for the code through LicenseApi.GetErrorMessage. With throwError it
        /// throws a plain Exception; otherwise it only stores the text, and callers learn of the
        /// failure from their return value or StatusMessage.
        /// </summary>
        internal void HandleErrorCode(int errorCode, bool throwError)
        {
            string message = string.Empty;
            LicenseApi.GetErrorMessage(errorCode, ref message);
            if (throwError)
            {
                throw new Exception(message);
            }
            statusMessage = message;
        }

        /// <summary>
        /// Unlike most wrappers here, success means exactly 0. Any other result, positive ones
        /// included, goes to HandleErrorCode and leaves both outputs unchanged.
        /// </summary>
        internal void ReadLicenseIdentity(ref string userName, ref string companyName)
        {
            uint userId = 0u;
            uint companyId = 0u;
            int result = api.ReadLicenseIdentity(ref userId, ref companyId);
            if (result == 0)
            {
                userName = LicenseApi.FormatUserId(userId);
                companyName = LicenseApi.FormatCompanyId(companyId);
                return;
            }
            HandleErrorCode(result, false);
        }

        /// <summary>
        /// This and the next three readers return their default ("" or 0) when the API leaves the
        /// value alone. A negative result only sets statusMessage.
        /// </summary>
        internal string ReadStringSetting()
        {
            string value = "";
            int result = api.ReadStringSetting(ref value);
            if (result < 0)
            {
                HandleErrorCode(result, false);
            }
            return value;
        }

        internal int ReadCounterValue()
        {
            int value = 0;
            int result = api.ReadCounterValue(ref value);
            if (result < 0)
            {
                HandleErrorCode(result, false);
            }
            return value;
        }

        internal string ReadSecondaryString()
        {
            string value = "";
            int result = api.ReadSecondaryString(ref value);
            if (result < 0)
            {
                HandleErrorCode(result, false);
            }
            return value;
        }

        internal uint ReadUnsignedValue()
        {
            uint value = 0u;
            int result = api.ReadUnsignedValue(ref value);
            if (result < 0)
            {
                HandleErrorCode(result, false);
            }
            return value;
        }

        /// <summary>
        /// Unlike the readers above, a negative API result throws here. status is the value written
        /// by the API, not its result code.
        /// </summary>
        private void ReadStatus(ref int status)
        {
            int result = api.ReadStatus(ref status);
            if (result < 0)
            {
                HandleErrorCode(result, true);
            }
        }

        /// <summary>
        /// The file content is empty when licenseFilePath does not exist, and it is passed to the
        /// API unchanged.
        /// </summary>
        internal string ReadLicenseText()
        {
            ResetCache();
            string content = ReadLicenseFile();
            string text = "";
            int result = api.ReadLicenseText(content, ref text);
            if (result < 0)
            {
                HandleErrorCode(result, false);
            }
            return text;
        }

        private void OnLicenseStored(LicenseDocument document)
        {
        }

        /// <summary>
        /// The folder is a decrypted subfolder of the per-user LocalApplicationData path. The XML
        /// loaders and writers below all use this pair.
        /// </summary>
        private void GetLicensePaths(out string folder, out string file)
        {
            string localData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            folder = Path.Combine(localData, cipher.Decrypt(EncodedBlob16, 16, '\0'));
            file = Path.Combine(folder, licenseFileName);
        }

        /// <summary>
        /// Returns null if the folder or file is missing or if any step throws, including a missing
        /// node (its InnerText access fails), bad Base64, or DPAPI failure. The password was
        /// protected with CurrentUser scope, so only the same Windows user can read it; empty text
        /// gives an empty password.
        /// </summary>
        private LicenseDocument LoadLicenseDocument()
        {
            string folder, file;
            GetLicensePaths(out folder, out file);
            if (!Directory.Exists(folder) || !File.Exists(file))
            {
                return null;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                string licenseKey = document.SelectSingleNode(cipher.Decrypt(EncodedBlob17, 16, '\0')).InnerText;
                string protectedPassword = document.SelectSingleNode(cipher.Decrypt(EncodedBlob18, 6, '\0')).InnerText;
                byte[] passwordBytes = new byte[0];
                if (!string.IsNullOrEmpty(protectedPassword))
                {
                    passwordBytes = ProtectedData.Unprotect(Convert.FromBase64String(protectedPassword), null, DataProtectionScope.CurrentUser);
                }
                LicenseDocument licenseDocument = new LicenseDocument();
                licenseDocument.Password = Encoding.UTF8.GetString(passwordBytes);
                licenseDocument.LicenseKey = licenseKey;
                return licenseDocument;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike LoadLicenseDocument, missing nodes are tolerated: they become null text. The
        /// enabled flag defaults to false and the port to 0 when absent or unparsable. The password
        /// is unprotected before the enabled check, so a bad password value also yields null.
        /// </summary>
        private LicenseInfo LoadLicenseInfo()
        {
            string folder, file;
            GetLicensePaths(out folder, out file);
            if (!Directory.Exists(folder) || !File.Exists(file))
            {
                return null;
            }
            bool enabled = false;
            int port = 0;
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                XmlNode enabledNode = document.SelectSingleNode(cipher.Decrypt(EncodedBlob19, 1, '\0'));
                string enabledText = enabledNode == null ? null : enabledNode.InnerText;
                bool.TryParse(enabledText, out enabled);
                XmlNode userNode = document.SelectSingleNode(cipher.Decrypt(EncodedBlob20, 6, '\0'));
                string userName = userNode == null ? null : userNode.InnerText;
                XmlNode passwordNode = document.SelectSingleNode(cipher.Decrypt(EncodedBlob21, 11, '\0'));
                string protectedPassword = passwordNode == null ? null : passwordNode.InnerText;
                XmlNode addressNode = document.SelectSingleNode(cipher.Decrypt(EncodedBlob22, 17, '\0'));
                string address = addressNode == null ? null : addressNode.InnerText;
                XmlNode portNode = document.SelectSingleNode(cipher.Decrypt(EncodedBlob23, 23, '\0'));
                string portText = portNode == null ? null : portNode.InnerText;
                int.TryParse(portText, out port);
                byte[] passwordBytes = new byte[0];
                if (!string.IsNullOrEmpty(protectedPassword))
                {
                    passwordBytes = ProtectedData.Unprotect(Convert.FromBase64String(protectedPassword), null, DataProtectionScope.CurrentUser);
                }
                if (!enabled)
                {
                    return null;
                }
                LicenseInfo info = new LicenseInfo();
                info.Password = Encoding.UTF8.GetString(passwordBytes);
                info.UserName = userName;
                info.Address = address;
                info.Port = port;
                return info;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes a decrypted constant into one node and saves the file. It does nothing when the
        /// file is missing, and any failure is swallowed.
        /// </summary>
        internal void SaveLicenseState()
        {
            string folder, file;
            GetLicensePaths(out folder, out file);
            if (!Directory.Exists(folder) || !File.Exists(file))
            {
                return;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                document.SelectSingleNode(cipher.Decrypt(EncodedBlob24, 23, '\0')).InnerText = cipher.Decrypt(EncodedBlob25, 26, '\0');
                document.Save(file);
            }
            catch
            {
            }
        }

        internal string ReadLicenseFile()
        {
            string content = "";
            if (File.Exists(licenseFilePath))
            {
                content = File.ReadAllText(licenseFilePath);
            }
            return content;
        }

        /// <summary>
        /// Exceptions from File.Delete propagate to the caller.
        /// </summary>
        internal void DeleteLicenseFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        internal void ResetCache()
        {
        }

        /// <summary>
        /// The API result is ignored. Only a value of exactly 1 counts as enabled, so a failed
        /// query that leaves 0 reads as disabled.
        /// </summary>
        internal bool IsFeatureEnabled(ConfigKey key)
        {
            int value = 0;
            api.QueryFeature(GetKeyName(key), ref value);
            return value == 1;
        }

        /// <summary>
        /// Looser than IsFeatureEnabled: the values -3 and -4 also count as available.
        /// </summary>
        internal bool IsFeatureAvailable(ConfigKey key)
        {
            int value = 0;
            api.QueryFeature(GetKeyName(key), ref value);
            return value == 1 || value == -3 || value == -4;
        }

        /// <summary>
        /// Same test as IsFeatureEnabled.
        /// </summary>
        internal bool HasFeatureEnabled(ConfigKey key)
        {
            int value = 0;
            api.QueryFeature(GetKeyName(key), ref value);
            return value == 1;
        }

        /// <summary>
        /// Both 0 and -1080 count as success. Any other result fails, positive ones included; for
        /// example 5 sets statusMessage and returns false.
        /// </summary>
        internal bool TryReadCounter(ConfigKey key, ref uint counter)
        {
            bool success = true;
            int result = api.TryReadCounter(GetLicenseKey(), GetKeyName(key), ref counter);
            if (result != 0 && result != -1080)
            {
                HandleErrorCode(result, false);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Same success rule as TryReadCounter: 0 or -1080.
        /// </summary>
        internal bool TrySetCounter(ConfigKey key, uint counter)
        {
            bool success = true;
            int result = api.TrySetCounter(GetLicenseKey(), GetKeyName(key), counter);
            if (result != 0 && result != -1080)
            {
                HandleErrorCode(result, false);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// The API result is ignored, so a failed lookup returns an empty string.
        /// </summary>
        internal string GetStringResult(string name)
        {
            string value = string.Empty;
            api.GetStringResult(name, ref value);
            return value;
        }

        internal bool CheckAvailability(ConfigKey key)
        {
            int result = api.CheckAvailability(GetLicenseKey(), GetKeyName(key));
            bool available = true;
            if (result < 0)
            {
                HandleErrorCode(result, false);
                available = false;
            }
            return available;
        }

        /// <summary>
        /// The results -1096 and -1136 are treated as non-errors. The method then returns true with
        /// enabled taken from the value, so it is true only when the value is 1.
        /// </summary>
        internal bool TryGetFeatureFlag(ConfigKey key, out bool enabled)
        {
            enabled = false;
            int value = 0;
            int result = api.TryGetFeatureFlag(GetLicenseKey(), GetKeyName(key), ref value);
            if (result < 0 && result != -1096 && result != -1136)
            {
                HandleErrorCode(result, false);
                return false;
            }
            enabled = value == 1;
            return true;
        }

        /// <summary>
        /// Uses the caller's licenseKey instead of the saved one. Every negative result fails, with
        /// no exceptions as in TryGetFeatureFlag, and the flag value is discarded.
        /// </summary>
        internal bool TryRegisterFeature(string licenseKey, ConfigKey key)
        {
            int value = 0;
            bool success = true;
            int result = api.TryGetFeatureFlag(licenseKey, GetKeyName(key), ref value);
            if (result < 0)
            {
                HandleErrorCode(result, false);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// This and the next three readers ignore the API result and return the default on failure.
        /// </summary>
        internal string ReadFeatureName()
        {
            string value = string.Empty;
            api.ReadFeatureName(ref value);
            return value;
        }

        internal int ReadFeatureCount()
        {
            int value = 0;
            api.ReadFeatureCount(ref value);
            return value;
        }

        internal string ReadFeatureLabel()
        {
            string value = string.Empty;
            api.ReadFeatureLabel(ref value);
            return value;
        }

        internal int ReadConcurrentCount()
        {
            int value = 0;
            api.ReadConcurrentCount(ref value);
            return value;
        }

        /// <summary>
        /// The class is sealed, so GetType() always names this class. The result therefore depends
        /// only on resource string 60.
        /// </summary>
        internal bool IsStrictMode
        {
            get { return GetType().Name == ResourceStrings.Get(60); }
        }

        private void FinishReset()
        {
            int result = api.FinishReset();
            if (result < 0)
            {
                HandleErrorCode(result, false);
            }
        }

        /// <summary>
        /// Reloads and parses the XML record on every call. It falls back to resource string 75
        /// when there is no record or the key is blank.
        /// </summary>
        private string GetLicenseKey()
        {
            string licenseKey = string.Empty;
            LicenseDocument document = LoadLicenseDocument();
            if (document != null)
            {
                licenseKey = document.LicenseKey;
            }
            if (string.IsNullOrWhiteSpace(licenseKey))
            {
                licenseKey = ResourceStrings.Get(75);
            }
            return licenseKey;
        }

        /// <summary>
        /// Compares one node with a decrypted constant, ignoring case. A missing file or node, or
        /// any load error, gives false.
        /// </summary>
        internal bool IsPrimaryRecordValid()
        {
            string folder, file;
            GetLicensePaths(out folder, out file);
            if (!Directory.Exists(folder) || !File.Exists(file))
            {
                return false;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                return document.SelectSingleNode(cipher.Decrypt(EncodedBlob26, 7, '\0')).InnerText.Equals(cipher.Decrypt(EncodedBlob27, 13, '\0'), StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// RefreshLicense needs this check to pass before it reads status, and it also gates the -6
        /// recovery path.
        /// </summary>
        internal bool IsSecondaryRecordValid()
        {
            string folder, file;
            GetLicensePaths(out folder, out file);
            if (!Directory.Exists(folder) || !File.Exists(file))
            {
                return false;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                return document.SelectSingleNode(cipher.Decrypt(EncodedBlob28, 23, '\0')).InnerText.Equals(cipher.Decrypt(EncodedBlob29, 26, '\0'), StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Mode 0 releases locally using the saved key; any other mode releases over the network.
        /// </summary>
        internal void ApplyPolicy()
        {
            if (released)
            {
                return;
            }
            if (api.GetLicenseMode() == 0)
            {
                api.ReleaseLocal(GetLicenseKey());
                return;
            }
            api.ReleaseNetwork();
        }

        /// <summary>
        /// Same pattern as SaveLicenseState with its own node and value: no-op without the file,
        /// and failures are swallowed.
        /// </summary>
        internal void RemoveLicenseEntries()
        {
            string folder, file;
            GetLicensePaths(out folder, out file);
            if (!Directory.Exists(folder) || !File.Exists(file))
            {
                return;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                document.SelectSingleNode(cipher.Decrypt(EncodedBlob30, 23, '\0')).InnerText = cipher.Decrypt(EncodedBlob31, 26, '\0');
                document.Save(file);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The result of api.ResetLicense is ignored; only FinishReset reports errors, into
        /// statusMessage.
        /// </summary>
        internal void ResetLicense()
        {
            ResetCache();
            string licenseKey = GetLicenseKey();
            api.ResetLicense(licenseKey);
            FinishReset();
        }

        /// <summary>
        /// With checkRecord, a failed secondary record returns PROD_RETURNED_LICENSE before any
        /// status read.
        /// </summary>
        internal int RefreshLicense(bool checkRecord = true)
        {
            statusMessage = null;
            int status = 0;
            if (checkRecord)
            {
                if (!IsSecondaryRecordValid())
                {
                    currentState = LicenseApi.ProductCode.PROD_RETURNED_LICENSE;
                    statusMessage = GetStateDescription(CurrentState);
                    return (int)currentState;
                }
            }
            bool evaluate = true;
            bool checkCurrent = true;
            ReadStatus(ref status);
            // && binds tighter than ||, so -70 and -1 always qualify, while -6 qualifies only if
            // the secondary record is valid. Recovery then needs a saved document.
            if (status == -70 || status == -1 || status == -6 && IsSecondaryRecordValid())
            {
                LicenseDocument document = LoadLicenseDocument();
                if (document != null)
                {
                    // For -70 the saved key is stored and saved, then status is reread. If it is
                    // still negative, the license is reset, and the block below stores it again.
                    // Example: a reread of 3 skips both and goes on to evaluation.
                    if (status == -70)
                    {
                        SaveLicense(document.LicenseKey, document.Password);
                        ReadStatus(ref status);
                        if (status < 0)
                        {
                            ResetLicense();
                        }
                    }
                    if (status < 0)
                    {
                        // Verification inside StoreLicense runs only when activation mode is 0.
                        // Clearing checkCurrent skips EvaluateLicense further down for a status
                        // obtained this way.
                        bool verify = api.GetActivationMode() == 0;
                        StoreLicense(document.LicenseKey, document.Password, verify);
                        LicenseApi.Refresh();
                        ReadStatus(ref status);
                        checkCurrent = false;
                    }
                }
            }
            // -2 always throws through HandleErrorCode.
            if (status == -2)
            {
                HandleErrorCode(status, true);
            }
            if (status > 0)
            {
                if (checkCurrent)
                {
                    // A positive status is re-evaluated unless in strict mode or equal to 15.
                    // evaluate is always true here.
                    if (!IsStrictMode && status != 15 && evaluate)
                    {
                        bool changed;
                        status = EvaluateLicense(false, status, null, out changed);
                    }
                }
            }
            // A zero status leaves currentState unchanged but is still returned. A negative one
            // also sets a description if no message was set.
            if (status != 0)
            {
                currentState = (LicenseApi.ProductCode)status;
                if (status < 0 && statusMessage == null)
                {
                    statusMessage = GetStateDescription(CurrentState);
                }
            }
            return status;
        }

        /// <summary>
        /// Uses the enum member's DescriptionAttribute text when present, otherwise its name. A
        /// value with no named member has no field, so its numeric text is returned.
        /// </summary>
        private string GetStateDescription(LicenseApi.ProductCode state)
        {
            string description = state.ToString();
            FieldInfo field = state.GetType().GetField(state.ToString());
            if (field != null)
            {
                object[] attributes = field.GetCustomAttributes(typeof(DescriptionAttribute), true);
                if (attributes != null)
                {
                    if (attributes.Length != 0)
                    {
                        description = ((DescriptionAttribute)attributes[0]).Description;
                    }
                }
            }
            return description;
        }

        /// <summary>
        /// Returns LicenseConfig.IsProductAuthorized for the current state; CheckLicense uses a
        /// false result to clear features.
        /// </summary>
        internal bool IsEvaluation
        {
            get { return LicenseConfig.IsProductAuthorized(CurrentState); }
        }

        /// <summary>
        /// Pairs each available feature key with its decrypted name, in featureKeys order.
        /// </summary>
        internal IList<Tuple<string, ConfigKey>> GetAvailableFeatures()
        {
            List<Tuple<string, ConfigKey>> features = new List<Tuple<string, ConfigKey>>();
            foreach (ConfigKey key in featureKeys)
            {
                if (IsFeatureAvailable(key))
                {
                    features.Add(Tuple.Create(GetKeyName(key), key));
                }
            }
            return features;
        }

        /// <summary>
        /// Trim throws on a null key. A failed store only sets statusMessage, and evaluation still
        /// runs. OnLicenseStored is called only when evaluation yields PROD_ABL or
        /// PROD_ABL_CONCURRENT.
        /// </summary>
        internal void StoreLicense(string licenseKey, string password, bool verify = true)
        {
            licenseKey = licenseKey.Trim();
            int result = api.StoreLicense(licenseKey, password);
            if (result < 0)
            {
                HandleErrorCode(result, false);
            }
            if (verify)
            {
                bool changed;
                LicenseApi.ProductCode state = (LicenseApi.ProductCode)EvaluateLicense(true, -1, licenseKey, out changed);
                if (state == LicenseApi.ProductCode.PROD_ABL || state == LicenseApi.ProductCode.PROD_ABL_CONCURRENT)
                {
                    LicenseDocument document = new LicenseDocument();
                    document.Password = password;
                    document.LicenseKey = licenseKey;
                    OnLicenseStored(document);
                }
            }
        }

        /// <summary>
        /// Like StoreLicense without evaluation. api.SaveLicense runs even when the store step
        /// failed.
        /// </summary>
        internal void SaveLicense(string licenseKey, string password)
        {
            licenseKey = licenseKey.Trim();
            int result = api.StoreLicense(licenseKey, password);
            if (result < 0)
            {
                HandleErrorCode(result, false);
            }
            api.SaveLicense();
        }

        /// <summary>
        /// Returns true only for PROD_EXPIRED, PROD_PRODEXPIRED, PROD_SHAFER_CREDCHECK,
        /// PROD_SUBSCRIPTION_EXPIRED and PROD_RETURNED_LICENSE; every other state gives false.
        /// </summary>
        internal bool CanRunProduct()
        {
            if (CurrentState != LicenseApi.ProductCode.PROD_EXPIRED)
            {
                if (CurrentState != LicenseApi.ProductCode.PROD_PRODEXPIRED)
                {
                    if (CurrentState != LicenseApi.ProductCode.PROD_SHAFER_CREDCHECK && CurrentState != LicenseApi.ProductCode.PROD_SUBSCRIPTION_EXPIRED)
                    {
                        return CurrentState == LicenseApi.ProductCode.PROD_RETURNED_LICENSE;
                    }
                }
            }
            return true;
        }

        internal LicenseSettings Config
        {
            get { return settings; }
        }

        internal LicenseApi.ProductCode CurrentState
        {
            get { return currentState; }
        }

        /// <summary>
        /// Values double as LicenseStore.Values keys in PublishLicenseValues, within the 0 to 10
        /// range that ClearFeatureValues removes.
        /// </summary>
        internal enum ConfigKey : int
        {
            Segment0 = 0,
            Segment1 = 1,
            Segment2 = 2,
            Segment3 = 3,
            Segment4 = 4,
            Segment5 = 5,
            Segment6 = 6,
            Segment7 = 7,
        }
    }
}
