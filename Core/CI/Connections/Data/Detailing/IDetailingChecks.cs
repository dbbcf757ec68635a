namespace CI.Connections.Data.Detailing
{
    /// <summary>
    /// The detailing rules an item breaks, gathered as its detailing calculator runs.
    /// </summary>
    public interface IDetailingChecks
    {
        void AppendDetailingCheck(DetailingCheck detailingCheck);

        bool AreAllDetailingChecksSatisfying();

        bool IsDetailingStatusForReportOK();
    }
}
