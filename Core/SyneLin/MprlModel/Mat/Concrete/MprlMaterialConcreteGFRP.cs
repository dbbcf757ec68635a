using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.ECEN;
using CI.StructModel.Libraries.Material.GFRP;
using SyneLin.MprlModel.Material;

namespace SyneLin.MprlModel.Mat.Concrete
{
  /// <summary>
  /// A concrete by the GFRP code (Pa).
  /// </summary>
  public class MprlMaterialConcreteGFRP : MprlMaterialConcrete, IMprlMatConcreteGFRP
  {
    public MprlMaterialConcreteGFRP()
    {
      MaterialType = MaterialType.Concrete;
      CountryCode = CI.CountryCode.GFRP;
    }

    public double Fck { get; set; }
    public double Ecm { get; set; }
    public double Epsc1 { get; set; }
    public double Epsc2 { get; set; }
    public double Epsc3 { get; set; }
    public double Epscu1 { get; set; }
    public double Epscu2 { get; set; }
    public double Epscu3 { get; set; }
    public double Fctm { get; set; }
    public double Fctk_0_05 { get; set; }
    public double Fctk_0_95 { get; set; }
    public double NFactor { get; set; }
    public double Fcm { get; set; }
    public double StoneDiameter { get; set; }
    public ConcCementClassGFRP CementClass { get; set; }
    public ConcAggregateTypeGFRP AggregateType { get; set; }
    public ConcDiagramType DiagramType { get; set; }
    public bool PlainConcreteDiagram { get; set; }
    public bool SilicaFume { get; set; }
  }
}
