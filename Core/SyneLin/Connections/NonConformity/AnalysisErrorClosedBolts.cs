namespace SyneLin.Connections.NonConformity
{
  /// <summary>
  /// A kind of error of the connection's analysis, as its name tells; the connection editor exports it as an
  /// open model message. Its class is its kind (its purpose); its raiser gives its description.
  /// </summary>
  public class AnalysisErrorClosedBolts : ConNonconformityBase
  {
    public AnalysisErrorClosedBolts()
    {
      IsAnalysis = true;
    }
  }
}
