namespace Pelvilor.Common {
    /// <summary>
    /// Choice between the default date format and a user defined one.
    /// </summary>
    public enum TypeOfDate {
        Default,
        UserDefined
    }
}
