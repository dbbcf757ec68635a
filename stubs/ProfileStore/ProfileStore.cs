// Stand-in for the licence library's ProfileStore, the sign-in session that the sign-in view model
// and the module dialog (052 App) drive. The licence service is not available here: the store keeps
// the credentials it is given in memory, and every validation and licence check refuses, so
// IsLicensed stays false and HasError is true after a check. Only the members the program calls.
public sealed class ProfileStore
{
    private string userName;
    private string password;

    public bool IsLicensed => false;
    public bool HasError { get; private set; }
    public LicenseValidator.ValidationState ValidationState { get; private set; }
    public string ValidationMessage { get; private set; }

    public void Initialize()
    {
        HasError = false;
        ValidationState = LicenseValidator.ValidationState.NOT_CHECKED;
        ValidationMessage = string.Empty;
    }

    public void SetCredentials(string userName, string password, bool remember)
    {
        this.userName = userName;
        this.password = password;
    }

    public void Authenticate(string userName, string password, bool remember) => SetCredentials(userName, password, remember);

    public void Commit()
    {
    }

    public void ClearCredentials() => SetCredentials(null, null, false);

    public void Validate(bool silent) => Refuse();

    public void CheckLicense(bool firstCheck) => Refuse();

    // No licence is held, so there is no expiry date.
    public string GetExpiryDate() => string.Empty;

    private void Refuse()
    {
        HasError = true;
        ValidationState = LicenseValidator.ValidationState.SERVICE_UNAVAILABLE;
        ValidationMessage = "Licence service not available" + (string.IsNullOrEmpty(userName) ? "" : " for " + userName);
    }
}

// Stand-in for the licence library's validation states: the two the sign-in names and a refusal.
public static class LicenseValidator
{
    public enum ValidationState
    {
        SERVICE_UNAVAILABLE = -1,
        NOT_CHECKED = 0,
        PROD_PRODEXPIRED = 13,
        PROD_RETURNED_LICENSE = 16,
    }
}
