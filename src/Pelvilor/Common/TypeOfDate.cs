namespace Pelvilor.Common {
    /// <summary>
    /// Choice between the default date format and a user defined one.
    /// </summary>
    public enum TypeOfDate {
        Default,
        UserDefined,
        /// <summary>
        /// The report shows the date the project was created.
        /// </summary>
        Creation
    }
}
