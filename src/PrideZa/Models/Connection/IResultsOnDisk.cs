namespace PrideZa.Models.Connection
{
    /// <summary>
    /// Specifies that obj contains results on disk
    /// </summary>
    public interface IResultsOnDisk
    {
        /// <summary>
        /// Gets path to the archive file
        /// </summary>
        string ArchivePath { get; }
    }
}
