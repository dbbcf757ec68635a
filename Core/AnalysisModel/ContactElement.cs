using System;

namespace AnalysisModel
{
  /// <summary>
  /// A contact between two element lists.
  /// </summary>
  [Serializable]
  public class ContactElement : AnalysisElemBase, IContactElement
  {
    public int ID { get; set; }

    public int Elist1 { get; set; }

    public int Elist2 { get; set; }

    public double Kc { get; set; }

    public double Ro { get; set; }

    public bool Glue { get; set; }
  }
}
