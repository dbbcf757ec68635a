namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// Outcome of a check that may not apply.
    /// </summary>
    public enum CheckOutcome
    {
        Undefined,
        NoNeedToCheck,
        Passed,
        Failed
    }
}
