using SyneLin.MprlModel.Fasteners;

namespace CI.MPRL.MprlModel_v2.Fastener
{
  /// <summary>
  /// A bolt assembly given by its own dimensions, as a manufacturer's anchor is: with its behaviour in
  /// tension (KT, FLT, KTN, ULT) and in shear (KS, FLS, KSN, ULS).
  /// </summary>
  public class BoltAssemblyMprlSimple : BoltAssembly
  {
    public double KT { get; set; }

    public double FLT { get; set; }

    public double KTN { get; set; }

    public double ULT { get; set; }

    public double KS { get; set; }

    public double FLS { get; set; }

    public double KSN { get; set; }

    public double ULS { get; set; }
  }
}
