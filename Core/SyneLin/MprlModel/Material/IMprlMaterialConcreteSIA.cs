using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.SIA;

namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A concrete by the SIA code (Pa).
  /// </summary>
  public interface IMprlMaterialConcreteSIA : IMprlMaterial
  {
    double Fck { get; set; }
    double Fctm { get; set; }
    double Ecm { get; set; }
    double Fcm { get; set; }
    double Fctk_0_05 { get; set; }
    double Fctk_0_95 { get; set; }
    double Nfc { get; set; }
    double Tck { get; set; }
    double Epsc1d { get; set; }
    double Epsc2d { get; set; }
    double StoneDiameter { get; set; }
    ConcCementClassSIA CementClass { get; set; }
    ConcAggregateTypeSIA AggregateType { get; set; }
    ConcDiagramType DiagramType { get; set; }
    bool PlainConcreteDiagram { get; set; }
    bool CalculateDependentValues { get; set; }
  }
}
