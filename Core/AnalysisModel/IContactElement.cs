namespace AnalysisModel
{
  /// <summary>
  /// A contact between two element lists: its stiffness, its search distance and whether it is glued.
  /// </summary>
  public interface IContactElement : IAnalysisElemBase
  {
    int Elist1 { get; set; }

    int Elist2 { get; set; }

    double Kc { get; set; }

    double Ro { get; set; }

    bool Glue { get; set; }
  }
}
