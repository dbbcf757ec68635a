/*
 * Fills in the W10 value of each monopitch roof region in the wind load model as a dynamic
 * pressure times that region's Cp10, then multiplies the listed regions by 1000. Most regions use
 * the q90 roof pressure, while twelve fixed G regions use the q0 roof pressure instead.
 */
using System.Collections.Generic;
using Pelvilor.DataModel.Wind;
using Pelvilor.Common;
namespace Pelvilor.CalcController.Wind.BR
{
    public partial class WindCalcMonopitch : WindCalcBase
    {
        public override void CalulateW10(ref WindLoad model)
        {
            // The second-region set is added before the first, and this same combined list later
            // drives the 1000 scaling, so any region in both sets would be scaled twice.
            List<TypeRegion> allListTypeRegion = new List<TypeRegion>();
            allListTypeRegion.AddRange(MonopitchRegionsSecond);
            allListTypeRegion.AddRange(MonopitchRegionsFirst);
            // Example: with q90Roof 0.5 and Cp10 -1.2, W10 becomes -0.6 here and -600 after the
            // final loop.
            foreach (var selectedRegionType in allListTypeRegion)
            { model.RegionResults[selectedRegionType].W10 = model.DynamicWindPressureq90Roof * model.RegionResults[selectedRegionType].Cp10; }

            // These assignments run after the q90 loop, so a region that is also in the combined
            // list has its q90 result replaced by the q0 product.
            model.RegionResults[TypeRegion.Roof_BrCanadaG_Region3301].W10 = model.DynamicWindPressureq0Roof * model.RegionResults[TypeRegion.Roof_BrCanadaG_Region3301].Cp10;
            model.RegionResults[TypeRegion.Roof_BrCanadaG_Region3302].W10 = model.DynamicWindPressureq0Roof * model.RegionResults[TypeRegion.Roof_BrCanadaG_Region3302].Cp10;
            model.RegionResults[TypeRegion.Roof_BrCanadaG_Region3303].W10 = model.DynamicWindPressureq0Roof * model.RegionResults[TypeRegion.Roof_BrCanadaG_Region3303].Cp10;

            model.RegionResults[TypeRegion.Roof_BrCanadaG_Region5301].W10 = model.DynamicWindPressureq0Roof * model.RegionResults[TypeRegion.Roof_BrCanadaG_Region5301].Cp10;
            model.RegionResults[TypeRegion.Roof_BrCanadaG_Region5302].W10 = model.DynamicWindPressureq0Roof * model.RegionResults[TypeRegion.Roof_BrCanadaG_Region5302].Cp10;
            model.RegionResults[TypeRegion.Roof_BrCanadaG_Region5303].W10 = model.DynamicWindPressureq0Roof * model.RegionResults[TypeRegion.Roof_BrCanadaG_Region5303].Cp10;

            model.RegionResults[TypeRegion.Roof_BrCanadaG_Region6301].W10 = model.DynamicWindPressureq0Roof * model.RegionResults[TypeRegion.Roof_BrCanadaG_Region6301].Cp10;
            model.RegionResults[TypeRegion.Roof_BrCanadaG_Region6302].W10 = model.DynamicWindPressureq0Roof * model.RegionResults[TypeRegion.Roof_BrCanadaG_Region6302].Cp10;
            model.RegionResults[TypeRegion.Roof_BrCanadaG_Region6303].W10 = model.DynamicWindPressureq0Roof * model.RegionResults[TypeRegion.Roof_BrCanadaG_Region6303].Cp10;

            model.RegionResults[TypeRegion.Roof_BrCanadaG_Region7301].W10 = model.DynamicWindPressureq0Roof * model.RegionResults[TypeRegion.Roof_BrCanadaG_Region7301].Cp10;
            model.RegionResults[TypeRegion.Roof_BrCanadaG_Region7302].W10 = model.DynamicWindPressureq0Roof * model.RegionResults[TypeRegion.Roof_BrCanadaG_Region7302].Cp10;
            model.RegionResults[TypeRegion.Roof_BrCanadaG_Region7303].W10 = model.DynamicWindPressureq0Roof * model.RegionResults[TypeRegion.Roof_BrCanadaG_Region7303].Cp10;

            // Scaling comes last so that q0 products of listed regions are scaled too, while any
            // of the twelve regions outside the list keeps its unscaled product.
            foreach (var selectedRegionType in allListTypeRegion)
            { model.RegionResults[selectedRegionType].W10 *= 1000; }
        }
    }
}
