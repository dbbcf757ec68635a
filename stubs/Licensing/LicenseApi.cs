// Stand-in for the native licence API that Licensing.LicenseManager calls (activation, feature
// flags, counters, release). It is not available here, so every call refuses: each returns
// RefusedCode and leaves its out values empty. Only the members that LicenseManager calls.
namespace Licensing
{
    public sealed class LicenseApi
    {
        public const int RefusedCode = -1;

        public enum ProductCode
        {
            PROD_AUTHORIZED = 1,
            PROD_CONCURRENT,
            PROD_NETWORK,
            PROD_NETWORK_LTCO,
            PROD_ABL,
            PROD_ABL_CONCURRENT,
            PROD_LTCO_AUTHORIZED,
            PROD_LTCO_CONCURRENT,
            PROD_LTCO_ACCOUNT,
            PROD_LTCO_ACCOUNT_CONCURRENT,
            PROD_INTRIAL,
            PROD_EXPIRED,
            PROD_PRODEXPIRED,
            PROD_SHAFER_CREDCHECK,
            PROD_SUBSCRIPTION_EXPIRED,
            PROD_RETURNED_LICENSE,
        }

        public static void GetErrorMessage(int errorCode, ref string message) => message = "Licence service not available (" + errorCode + ")";
        public static string FormatUserId(uint userId) => string.Empty;
        public static string FormatCompanyId(uint companyId) => string.Empty;
        public static void Refresh() { }

        public int ValidateFeature(string name, ref int value) => RefusedCode;
        public int VerifyLicenseInfo(ref bool blocked, LicenseInfo info) => RefusedCode;
        public int ReadLicenseIdentity(ref uint userId, ref uint companyId) => RefusedCode;
        public int ReadStringSetting(ref string value) => RefusedCode;
        public int ReadCounterValue(ref int value) => RefusedCode;
        public int ReadSecondaryString(ref string value) => RefusedCode;
        public int ReadUnsignedValue(ref uint value) => RefusedCode;
        public int ReadStatus(ref int status) => RefusedCode;
        public int ReadLicenseText(string content, ref string text) => RefusedCode;
        public int QueryFeature(string name, ref int value) => RefusedCode;
        public int TryReadCounter(string licenseKey, string name, ref uint counter) => RefusedCode;
        public int TrySetCounter(string licenseKey, string name, uint counter) => RefusedCode;
        public int GetStringResult(string name, ref string value) => RefusedCode;
        public int CheckAvailability(string licenseKey, string name) => RefusedCode;
        public int TryGetFeatureFlag(string licenseKey, string name, ref int value) => RefusedCode;
        public int ReadFeatureName(ref string value) => RefusedCode;
        public int ReadFeatureCount(ref int value) => RefusedCode;
        public int ReadFeatureLabel(ref string value) => RefusedCode;
        public int ReadConcurrentCount(ref int value) => RefusedCode;
        public int FinishReset() => RefusedCode;
        public int GetLicenseMode() => RefusedCode;
        public int GetActivationMode() => RefusedCode;
        public int ReleaseLocal(string licenseKey) => RefusedCode;
        public int ReleaseNetwork() => RefusedCode;
        public int ResetLicense(string licenseKey) => RefusedCode;
        public int StoreLicense(string licenseKey, string password) => RefusedCode;
        public int SaveLicense() => RefusedCode;
    }

    /// <summary>
    /// The licence-server settings handed to VerifyLicenseInfo.
    /// </summary>
    public sealed class LicenseInfo
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Address { get; set; }
        public int Port { get; set; }
    }
}
