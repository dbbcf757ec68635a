namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// The accuracy class of a bolt under the Russian code (A: holes at most 0.3 mm over the bolt; B, C: coarser).
    /// </summary>
    public enum AccuracyClassSNIP
    {
        A,
        B,
        C
    }
}
