namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// The Indian rule the concrete in compression under a base plate is checked by.
    /// </summary>
    public enum CrtCompCheckIS
    {
        IS800,
        IS456,
        MacCrackingAllowed
    }
}
