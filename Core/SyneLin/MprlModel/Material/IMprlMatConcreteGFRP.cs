using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.ECEN;
using CI.StructModel.Libraries.Material.GFRP;

namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A concrete by the GFRP code (Pa).
  /// </summary>
  public interface IMprlMatConcreteGFRP : IMprlMaterial
  {
    double Fck { get; set; }
    double Ecm { get; set; }
    double Epsc1 { get; set; }
    double Epsc2 { get; set; }
    double Epsc3 { get; set; }
    double Epscu1 { get; set; }
    double Epscu2 { get; set; }
    double Epscu3 { get; set; }
    double Fctm { get; set; }
    double Fctk_0_05 { get; set; }
    double Fctk_0_95 { get; set; }
    double NFactor { get; set; }
    double Fcm { get; set; }
    double StoneDiameter { get; set; }
    ConcCementClassGFRP CementClass { get; set; }
    ConcAggregateTypeGFRP AggregateType { get; set; }
    ConcDiagramType DiagramType { get; set; }
    bool PlainConcreteDiagram { get; set; }
    bool SilicaFume { get; set; }
    bool CalculateDependentValues { get; set; }
  }
}
