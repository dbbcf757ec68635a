namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// Defines what type of access the user has concerning the object.
    /// </summary>
    public enum Permission
    {
        /// <summary>
        /// Not flags; Admin being zero makes it the default value.
        /// </summary>
        Admin = 0,
        Create = 1,
        Delete = 2,
        Modify = 3,
        Read = 4,
    }
}
