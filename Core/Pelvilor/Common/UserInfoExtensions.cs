namespace Pelvilor.Common
{
    /// <summary>
    /// Checks on the user and company data printed in reports.
    /// </summary>
    public static class UserInfoExtensions
    {
        /// <summary>
        /// True when none of the user's and company's text fields is filled.
        /// </summary>
        public static bool IsEmpty(this IUserInfo userInfo)
        {
            return string.IsNullOrEmpty(userInfo.UserName) && string.IsNullOrEmpty(userInfo.Company)
                && string.IsNullOrEmpty(userInfo.Address1) && string.IsNullOrEmpty(userInfo.Address2)
                && string.IsNullOrEmpty(userInfo.Address3) && string.IsNullOrEmpty(userInfo.PSC)
                && string.IsNullOrEmpty(userInfo.Email) && string.IsNullOrEmpty(userInfo.PhoneNumber)
                && string.IsNullOrEmpty(userInfo.FaxNumber);
        }
    }
}
