using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry2D;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A cross-section of the structural model: its
  /// components, kind and fabrication, welds and references. Its characteristics are those set,
  /// else computed from its components' regions.
  /// </summary>
  public class CrossSection : ElementWithAttributes, ICrossSection
  {
    private ICssCharacteristics cssCharact;

    public CrossSectionType CrossSectionType { get; set; }

    public FabricationType Fabrication { get; set; }

    public ICssComponents Components { get; } = new CssComponents();

    public ICssCharacteristics CssCharact
    {
      get => cssCharact ?? Geometry2D.Characteristics.Characteristics.Calculate(Regions);
      set => cssCharact = value;
    }

    public IList<IComponentWeld> Welds { get; } = new List<IComponentWeld>();

    public string MPRLName { get; set; }

    public Guid MprlTableID { get; set; }

    public ICssRefData ParentRef { get; set; }

    public ICssRefData ComponentRef { get; set; }

    /// <summary>
    /// The regions the section values are computed from: its components' by default.
    /// </summary>
    protected virtual IEnumerable<ParametricRegion2D> Regions => Components.Items.Select(c => c.Geometry).OfType<ParametricRegion2D>();

    /// <summary>
    /// The regions of the section, as they stand now.
    /// </summary>
    internal List<ParametricRegion2D> GetRegions() => Regions.ToList();

    public virtual void ShiftOrigin(double x, double y)
    {
      foreach (var region in Regions)
      {
        region.OffsetY += x;
        region.OffsetZ += y;
      }
    }
  }
}
