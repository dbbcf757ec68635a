namespace Pelvilor.Common
{
    /// <summary>
    /// User and company data printed in reports.
    /// </summary>
    public interface IUserInfo
    {
        string Address1 { get; set; }
        string Address2 { get; set; }
        string Address3 { get; set; }
        string Company { get; set; }
        string Email { get; set; }
        string FaxNumber { get; set; }
        string PhoneNumber { get; set; }
        string PSC { get; set; }
        string UserName { get; set; }
        /// <summary>
        /// Tells whether changes still need to be written by Save.
        /// </summary>
        bool IsDirty { get; } // any changes that were not flushed

        string FileOfLogo { get; set; } // path to user custom logo

        TypeOfLogo TypeOfLogo { get; set; } // logo used in report

        TypeOfDate TypeOfDate { get; set; } // date format used in report and projects

        /// <summary>
        /// Returns a copy so edits can be discarded without changing this instance.
        /// </summary>
        IUserInfo Clone();

        void Save();
    }
}
