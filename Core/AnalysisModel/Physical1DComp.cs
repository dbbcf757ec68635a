using System;
using System.Collections.Generic;
using System.Windows;

namespace AnalysisModel
{
  /// <summary>
  /// A fibre of a composed 1D section: its position in the section, area, material, kind and number, with the
  /// fibres it is mixed with.
  /// </summary>
  [Serializable]
  public class Physical1DComp
  {
    public Physical1DComp(Point position, double area, int idMaterial, Physical1DCompType type, int id, List<int> mixPoints)
    {
      Position = position;
      Area = area;
      IdMaterial = idMaterial;
      Type = type;
      ID = id;
      MixPoints = mixPoints;
    }

    public Point Position { get; }

    public double Area { get; }

    public int IdMaterial { get; }

    public Physical1DCompType Type { get; }

    public int ID { get; }

    public List<int> MixPoints { get; }
  }
}
