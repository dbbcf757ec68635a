using System;
using System.Collections.Generic;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind.BR
{
    /// <summary>
    /// BR walls: the wall zones and coefficients of WindCalcWall; each zone is loaded by the dynamic
    /// pressure computed with the same plan side as its coefficient (A to E by LengthWallB: q90 of the
    /// wall; AA to EE by WideWallD: q0 of the wall), W10 in N/m2.
    /// </summary>
    public class WindCalcWallBR : WindCalcWall
    {
        private static readonly List<TypeRegion> lengthRegions = new List<TypeRegion>()
        {
            TypeRegion.A_50_WallButLongitudial, TypeRegion.B_51_WallButLongitudial, TypeRegion.C_52_WallButLongitudial,
            TypeRegion.D_53_WallButCross, TypeRegion.E_54_WallButCross
        };

        private static readonly List<TypeRegion> wideRegions = new List<TypeRegion>()
        {
            TypeRegion.AA_55_WallButLongitudial, TypeRegion.BB_56_WallButLongitudial, TypeRegion.CC_57_WallButLongitudial,
            TypeRegion.DD_58_WallButCross, TypeRegion.EE_59_WallButCross
        };

        public override void CalulateW10(ref WindLoad model)
        {
            CalulateW10BR(model, lengthRegions, model.DynamicWindPressureq90Wall);
            CalulateW10BR(model, wideRegions, model.DynamicWindPressureq0Wall);
        }

        /// <summary>
        /// Pressure distribution with the wind on the other side: the walls swap their parts, so the
        /// zones AA to CC run along WideWallD with the edge length min(LengthWallB, 2h), and the side
        /// wall DD takes its suction from EE.
        /// </summary>
        public void CalulateEvlatraCross(ref WindLoad model)
        {
            model.Evlatra.LongitudinalWallWind = new List<EvlatraZoneResult>();
            model.Evlatra.CrossWallWind = new List<EvlatraZoneResult>();

            double length = model.WideWallD;
            double wide = Math.Min(model.LengthWallB, 2 * Math.Max(model.RefHeightWall, model.RefHeightShiel));
            double pressure = model.RegionResults[TypeRegion.E_54_WallButCross].W10;

            model.Evlatra.LongitudinalWallWind.Add(new EvlatraZoneResult() { Zone = ZoneTypes.To, Region = TypeRegion.AA_55_WallButLongitudial, Length = wide / 5, Pressure = pressure, Sucction = model.RegionResults[TypeRegion.AA_55_WallButLongitudial].W10 });
            model.Evlatra.LongitudinalWallWind.Add(new EvlatraZoneResult() { Zone = ZoneTypes.To, Region = TypeRegion.BB_56_WallButLongitudial, Length = wide > length ? length - wide / 5 : 4 * wide / 5, Pressure = pressure, Sucction = model.RegionResults[TypeRegion.BB_56_WallButLongitudial].W10 });
            if (wide < length)
                model.Evlatra.LongitudinalWallWind.Add(new EvlatraZoneResult() { Zone = ZoneTypes.To, Region = TypeRegion.CC_57_WallButLongitudial, Length = length - wide, Pressure = pressure, Sucction = model.RegionResults[TypeRegion.CC_57_WallButLongitudial].W10 });

            model.Evlatra.CrossWallWind.Add(new EvlatraZoneResult() { Zone = ZoneTypes.Ss, Region = TypeRegion.DD_58_WallButCross, Length = length, Pressure = pressure, Sucction = model.RegionResults[TypeRegion.EE_59_WallButCross].W10 });
        }
    }
}
