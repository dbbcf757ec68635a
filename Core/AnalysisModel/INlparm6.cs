namespace AnalysisModel
{
  /// <summary>
  /// The nonlinear solution's parameters (NLPARM): the load increments, the load factor, the iterations.
  /// </summary>
  public interface INlparm6 : IAnalysisElemBase
  {
    int NumIn { get; set; }

    double Fmax { get; set; }

    int Miter { get; set; }

    int Mdiv { get; set; }

    bool Ucrit { get; set; }
  }
}
