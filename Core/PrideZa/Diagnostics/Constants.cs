namespace PrideZa.Diagnostics
{
    /// <summary>
    /// Names of the run's global scope tags, and the licence editions they take.
    /// </summary>
    public static class Constants
    {
        public const string IdeaUserLoginSentryTagName = "idea.user.login";

        public const string IdeaUserLoginSentryTagSha1Name = "idea.user.login.sha1";

        public const string IdeaLicenseCountrySentryTagName = "idea.license.country";

        public const string IdeaLicenseEditionSentryTagName = "idea.license.edition";

        public const string IdeaLicenseEditionTypePaid = "paid";

        public const string IdeaLicenseEditionTypeTrial = "trial";

        public const string IdeaLicenseEditionTypeEducation = "education";
    }
}
