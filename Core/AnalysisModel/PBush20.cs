using System;

namespace AnalysisModel
{
  /// <summary>
  /// A nonlinear spring property of a bolt or anchor (PBUSH20).
  /// </summary>
  [Serializable]
  public class PBush20 : AnalysisElemBase, IPBush20
  {
    public int ID { get; set; }

    public int Mtype { get; set; }

    public bool Fric { get; set; }

    public double Fpre { get; set; }

    public double Mu { get; set; }

    public double FLS { get; set; }

    public double KS { get; set; }

    public double Uls { get; set; }

    public double Mmm { get; set; }

    public double KT { get; set; }

    public double KTN { get; set; }

    public double KTC { get; set; }

    public double KSN { get; set; }

    public double FLT { get; set; }

    public double FLC { get; set; }

    public double Ult { get; set; }

    public double Alpha { get; set; }

    public double Beta { get; set; }

    public bool Prestr { get; set; }

    public double Rft { get; set; }

    public bool Ucrit { get; set; }
  }
}
