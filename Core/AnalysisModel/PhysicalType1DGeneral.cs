using System;

namespace AnalysisModel
{
  /// <summary>
  /// A 1D element's property: its id (shared with the shell and spring properties' numbering) and material.
  /// </summary>
  [Serializable]
  public class PhysicalType1DGeneral
  {
    public int ID { get; set; }

    public int IdMaterial { get; set; }
  }
}
