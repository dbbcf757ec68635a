using System.Linq;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using SyneLin.ConnectionPresenter;
using SyneLin.Connections.Model;
using Xunit;

namespace ZalveVan.Tests.Part029
{
  public class ConnectionPresenterTests
  {
    private sealed class Block : IConcreteBlock, IConnectionPart
    {
      public int UniqueId { get; set; }

      public int Id { get; set; }

      public string Name { get; set; }

      public object Parameters { get; set; }

      public bool IsValidForAnalysis { get; set; }

      public double Depth { get; set; }

      public IMatConcrete Material { get; set; }

      public IRegion3D Geometry { get; set; }

      public IMatrix44 LCS { get; set; } = new Matrix44();
    }

    private static void AssertPoint(double x, double y, double z, IPoint3D point)
    {
      Assert.Equal(x, point.X, 9);
      Assert.Equal(y, point.Y, 9);
      Assert.Equal(z, point.Z, 9);
    }

    /// <summary>A concrete block is drawn as a plate of its depth, its outline moved half the depth down; the block keeps its own.</summary>
    [Fact]
    public void ConcreteBlockIsDrawnAsAPlateOfItsDepth()
    {
      var outline = new PolyLine3D();
      outline.Add(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(1, 0, 0)));
      outline.Add(new LineSegment3D(new Point3D(1, 0, 0), new Point3D(1, 1, 0)));
      outline.Add(new LineSegment3D(new Point3D(1, 1, 0), new Point3D(0, 0, 0)));
      var concrete = new MaterialConcrete();
      var block = new Block { Name = "CB1", Depth = 0.5, Material = concrete, Geometry = new Region3D(outline) };

      IPlate plate = new ConcreteBlockVM(block).Geometry;

      Assert.Equal(0.5, plate.Thickness);
      Assert.Same(concrete, plate.Material);
      Assert.Equal("CB1", plate.Name);
      Assert.All(GeomOperation.GetPoints(plate.Region.Outline), p => Assert.Equal(-0.25, p.Z, 9));
      Assert.All(GeomOperation.GetPoints(outline), p => Assert.Equal(0, p.Z, 9));
      Assert.Null(new ConcreteBlockVM(new Block()).Geometry);
    }

    /// <summary>A beam going through the joint is drawn broken (its first 30 % and last 30 %); one ending in it loses its end in the joint.</summary>
    [Fact]
    public void BeamReferenceLineIsBrokenInTheJoint()
    {
      var through = new ConnectedBeam { Length = 10, RelativePosition = 0.5 };
      var lines = PresenterOperations.BeamModelReferenceLine(through);
      Assert.Equal(2, lines.Count);
      AssertPoint(3, 0, 0, lines[0].Segments.Last().EndPoint);
      AssertPoint(7, 0, 0, lines[1].Segments[0].StartPoint);

      var ending = new ConnectedBeam { Length = 10, RelativePosition = 0 };
      var line = PresenterOperations.BeamModelReferenceLine(ending).Single();
      AssertPoint(0.15, 0, 0, line.Segments[0].StartPoint);
      AssertPoint(10, 0, 0, line.Segments[0].EndPoint);
    }

    /// <summary>A segment lies in front of a plate where an end is on its face's side, behind it where an end is under it.</summary>
    [Fact]
    public void SegmentInFrontOfPlate()
    {
      var plate = new Matrix44();
      var above = new LineSegment3D(new Point3D(0, 0, 0.1), new Point3D(1, 0, 0.2));
      var crossing = new LineSegment3D(new Point3D(0, 0, -0.1), new Point3D(1, 0, 0.2));
      Assert.True(SyneLin.ConnectionPresenter.WebGl.ConnectionPresenterWebGl.IsInFrontOfPlate(above, plate, false));
      Assert.False(SyneLin.ConnectionPresenter.WebGl.ConnectionPresenterWebGl.IsInFrontOfPlate(above, plate, true));
      Assert.True(SyneLin.ConnectionPresenter.WebGl.ConnectionPresenterWebGl.IsInFrontOfPlate(crossing, plate, true));
    }
  }
}
