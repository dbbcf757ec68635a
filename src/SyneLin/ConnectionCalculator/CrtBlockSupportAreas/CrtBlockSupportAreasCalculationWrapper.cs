/*
 * Computes the supporting area under a base plate on a concrete block from the contact-stress
 * regions. The regions are flattened and optionally filtered, then an injected calculator turns
 * them into supporting regions. These are merged and clipped to the block's outline before their
 * area is summed. Empty input, or a set that filtering empties, returns a result with nothing set.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using ClipperLib;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes.Data;
using PolyType = ClipperLib.PolyType;

namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas
{
  public class CrtBlockSupportAreasCalculationWrapper
  {
    /// <summary>
    /// Strategy that turns the prepared data into supporting regions; it may also implement
    /// IFilterablePryingAreas to remove regions first.
    /// </summary>
    private readonly ISupportingAreaCalculator crtBlockSupportAreaCalculator;

    public CrtBlockSupportAreasCalculationWrapper(ISupportingAreaCalculator crtBlockSupportAreaCalculator)
    {
      this.crtBlockSupportAreaCalculator = crtBlockSupportAreaCalculator;
    }

    public CrtBlockSupportAreaResults Calculate(IDictionary<int, IList<IRegion2D>> contactStressBorder, IConcreteBlock crtBlock, System.Windows.Media.Media3D.Point3D compressionCenter, IPlate defaultBasePlate, IConnectionModel connectionModel, IConnectionSetup connectionSetup)
    {
      CrtBlockSupportAreaResults result = new CrtBlockSupportAreaResults();

      CrtBlockSupportAreaCalculatorData commonData = new CrtBlockSupportAreaCalculatorData()
      {
        CrtBlock = crtBlock,
        DefaultBasePlate = defaultBasePlate,
        ConnectionModel = connectionModel,
        ConnectionSetup = connectionSetup,
        ContactStressBorderRegions = contactStressBorder.SelectMany(c => c.Value).ToList()
      };

      // All per-key region lists are flattened into one list; with no regions there is nothing to
      // support and an empty result is returned.
      if (commonData.ContactStressBorderRegions.Count == 0)
      {
        return result;
      }

      IPoint3D pointFromMid = new Point3D(compressionCenter.X, compressionCenter.Y, compressionCenter.Z);
      // The compression center is expressed in the block's local coordinates.
      commonData.CompressionCenter = crtBlock.LCS.TransformToLCS(pointFromMid);

      // Coordinates below 1E-4 in magnitude are snapped to exactly 0, so 3E-5 becomes 0 while 2E-4
      // is kept.
      commonData.CompressionCenter.X = System.Math.Abs(commonData.CompressionCenter.X) < 1E-4 ? 0 : commonData.CompressionCenter.X;
      commonData.CompressionCenter.Y = System.Math.Abs(commonData.CompressionCenter.Y) < 1E-4 ? 0 : commonData.CompressionCenter.Y;
      commonData.CompressionCenter.Z = System.Math.Abs(commonData.CompressionCenter.Z) < 1E-4 ? 0 : commonData.CompressionCenter.Z;

      IFilterablePryingAreas filterablePryingAreaCalculator = crtBlockSupportAreaCalculator as IFilterablePryingAreas;

      if (filterablePryingAreaCalculator != null)
      {
        // The filter edits commonData.ContactStressBorderRegions in place, which is why the count
        // is checked again afterwards.
        filterablePryingAreaCalculator.FilterCompressedRegionsContainingCompressionCenter(commonData);
      }

      if (commonData.ContactStressBorderRegions.Count == 0)
      {
        return result;
      }

      CrtBlockSupportAreasHelper.CreateFoundationGeometry(defaultBasePlate, crtBlock);

      IList<IRegion2D> supportingRegion = crtBlockSupportAreaCalculator.GetSupportingRegions(commonData);

      ClipperController clipper = new ClipperController();

      clipper.Clear();
      clipper.Add(supportingRegion, PolyType.ptSubject);

      // Overlapping supporting regions are merged first so shared parts are not counted twice in
      // the area.
      IRegion2D[] unionizedSupportingRegions = clipper.Union().ToArray();

      IMatrix44 inversedLCS = defaultBasePlate.LCS;
      // The block outline is brought into 2D with the base plate's LCS, the plane in which the
      // regions are clipped.
      IPolyLine2D crtBlockCrossSection = crtBlock.Geometry.Outline.ConvertTo2D(inversedLCS);

      clipper.Clear();
      clipper.Add(unionizedSupportingRegions, PolyType.ptSubject);
      clipper.Add(crtBlockCrossSection, PolyType.ptClip);
      result.SupportingRegions = clipper.Intersection().ToArray();

      if (result.SupportingRegions == null || result.SupportingRegions.Count == 0)
      {
        // If clipping leaves nothing, the whole block cross-section is used as the supporting
        // region.
        result.SupportingRegions = new List<IRegion2D> { new Region2D(crtBlockCrossSection) };  
      }
      
      Region2DCharacteristics characteristics = new Region2DCharacteristics();

      // SupportingArea is the A characteristic of all resulting regions taken together.
      result.SupportingArea = characteristics.Calculate(result.SupportingRegions).A;

      return result;
    }
  }
}
