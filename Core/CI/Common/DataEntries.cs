namespace CI.Common
{
    /// <summary>
    /// Further keys under which the licence's state stands in DE.Instance.Data: whether the program
    /// runs as a student version, and in which calculation mode (trial).
    /// </summary>
    public enum DataEntries
    {
        IsStudentsVersion = 100,
        CalculationMode = 101
    }
}
