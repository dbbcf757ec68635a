namespace AnalysisModel
{
  /// <summary>
  /// A linear spring property (PBUSH): stiffnesses in the six components.
  /// </summary>
  public interface IPBush : IAnalysisElemBase
  {
    double[] K { get; }

    /// <summary>The stiffness of a component (0-5).</summary>
    double this[int component] { get => K[component]; set => K[component] = value; }
  }
}
