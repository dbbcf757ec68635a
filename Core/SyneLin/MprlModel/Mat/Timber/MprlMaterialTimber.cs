using SyneLin.MprlModel.Material;

namespace SyneLin.MprlModel.Mat.Timber
{
  /// <summary>
  /// A timber of the library (strength class values as EN 338 names them, in Pa and kg/m3), as the
  /// library's CSV tables give it.
  /// </summary>
  public class MprlMaterialTimber : MprlMaterialBase
  {
    public double fmk { get; set; }

    public double ft0k { get; set; }

    public double ft90k { get; set; }

    public double fc0k { get; set; }

    public double fc90k { get; set; }

    public double fvk { get; set; }

    public double E0mean { get; set; }

    public double E005 { get; set; }

    public double E90mean { get; set; }

    public double Gmean { get; set; }

    public double rhok { get; set; }

    public double rhomean { get; set; }
  }
}
