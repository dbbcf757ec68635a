namespace GALVENO.Results.Presenter
{
    /// <summary>
    /// The results a presenter shows, with the settings they are read with.
    /// </summary>
    public class ResultsData : IResultsData
    {
        public ResultsData(IResultsSettings resultsSettings)
        {
            ResultsSettings = resultsSettings;
        }

        public IResultsSettings ResultsSettings { get; }
    }
}
