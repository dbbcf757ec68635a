namespace AnalysisModel
{
  /// <summary>
  /// A triangle or quadrilateral shell element of the analysis model.
  /// </summary>
  public interface IFemElement2D
  {
    int ID { get; set; }

    int IdPshell { get; set; }

    int IdNode0 { get; set; }

    int IdNode1 { get; set; }

    int IdNode2 { get; set; }

    int IdNode3 { get; set; }

    bool IsQuad4 { get; set; }

    int Mcid { get; set; }

    double Area { get; set; }

    System.Collections.Generic.IEnumerable<int> Nodes { get; }
  }
}
