using System.Collections.Generic;
using System.Windows.Media;

namespace CI.GraphicModel.Strategy.FaceStrategy
{
  /// <summary>
  /// A diagram along a member: its values, and the regions filled in a colour up to a limit.
  /// </summary>
  public class DiagramData
  {
    public DiagramData(int id)
    {
      Id = id;
    }

    public int Id { get; }

    public IList<DiagramNode> Nodes { get; } = new List<DiagramNode>();

    public IList<(Color Color, double Limit)> Regions { get; } = new List<(Color Color, double Limit)>();

    public void AddDiagramNode(DiagramNode node)
    {
      Nodes.Add(node);
    }

    public void AddDiagramRegion(Color color, double limit)
    {
      Regions.Add((color, limit));
    }
  }
}
