using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.CrossSection;

namespace SyneLin.WsLibCssService.Gcss
{
  /// <summary>
  /// Builds a general cross-section of its components: each component section's regions, with
  /// their materials, turned by the component's rotations and moved by its offset.
  /// </summary>
  public static class CrossSectionBuilder
  {
    /// <param name="recalculate">Whether the section values follow the regions as they change (else
    /// those of the regions as built are kept).</param>
    public static ICrossSection BuildCrossSection(Dictionary<int, ICssComponentDataItem> components, out CrossSectionAddData addData, bool recalculate)
    {
      addData = new CrossSectionAddData();
      var result = new CrossSection();
      foreach (var item in components.Values.OrderBy(x => x.Id))
      {
        if (item.ComponentAsCss is not CrossSection part)
        {
          continue;
        }

        var material = part.Components.Items.FirstOrDefault()?.Material ?? (part as CI.StructModel.Libraries.CrossSection.ThinWall.AbstractCrossSectionCF)?.Material;
        foreach (var region in part.GetRegions())
        {
          region.Rotation += item.Rx1 + item.Rx2;
          region.OffsetY += item.PosY;
          region.OffsetZ += item.PosZ;
          result.Components.Items.Add(new CssComponent(region, material) { Id = item.Id, Name = item.Name });
        }
      }

      if (!recalculate)
      {
        result.CssCharact = CI.Geometry2D.Characteristics.Characteristics.Calculate(result.GetRegions());
      }

      return result;
    }
  }
}
