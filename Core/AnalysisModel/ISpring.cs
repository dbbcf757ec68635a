namespace AnalysisModel
{
  /// <summary>
  /// A spring (CELAS) of a node's component to the ground or to another node's component.
  /// </summary>
  public interface ISpring : IAnalysisElemBase
  {
    int IdNode1 { get; set; }

    int IdNode2 { get; set; }

    int Component { get; set; }

    double Stiffness { get; set; }
  }
}
