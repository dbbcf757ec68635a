namespace GALVENO.Results.Presenter
{
  /// <summary>
  /// The results a presenter shows, with the settings they were read with.
  /// </summary>
  public interface IResultsData
  {
    IResultsSettings ResultsSettings { get; }

    /// <summary>Drops the values read for the last request.</summary>
    void ClearValues();
  }
}
