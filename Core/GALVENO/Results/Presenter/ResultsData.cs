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

        /// <summary>
        /// The values are read from the solver's files at each request and none is kept here, so
        /// there is nothing to drop.
        /// </summary>
        public void ClearValues()
        {
        }
    }
}
