namespace CI.Connections.Data.Detailing
{
    /// <summary>
    /// A weld's detailing checks, which state its sizes as legs or as throats.
    /// </summary>
    public interface IDetailingChecksWeld : IDetailingChecks
    {
        bool UseFilletWeldLegSize { get; }
    }
}
