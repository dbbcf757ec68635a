using System.Collections.Generic;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Wind load of a flat roof with sharp eaves: zones F, G, H and I (I with its pressure and
    /// suction value) of width e = min(b, 2h).
    /// </summary>
    public class WindCalcFlatRoof : WindCalcBase
    {
        public WindCalcFlatRoof()
        {
            types = new List<TypeRegion>() { TypeRegion.F, TypeRegion.G, TypeRegion.H, TypeRegion.I, TypeRegion.Iminus };
        }

        /// <summary>
        /// Cpe10 of each zone from the sharp-edge table; the Slovak table for SK projects.
        /// </summary>
        public override void CalulateCpe10(ref WindLoad model)
        {
            WindLoadTableCoefficientOfExternalPressureForFlatRoofsBase table = model.CountryCode == CountryCode.Sk
                ? new WindLoadTableCoefficientOfExternalPressureForFlatRoofsSk()
                : new WindLoadTableCoefficientOfExternalPressureForFlatRoofs();
            foreach (TypeRegion key in types)
                SetCpe10(model, key, table.SharpEdges.GetValue(key, 1));
        }

        /// <summary>
        /// Strips of the roof along the wind: the edge strip e/10 (F for the first zone, G for the
        /// others), H up to e/2 and I for the rest. Cross wind runs along LengthB with e from
        /// WideD, longitudinal wind along WideD with e from LengthB. CalulateW10 must run first.
        /// </summary>
        public override void CalulateEvlatra(ref WindLoad model)
        {
            model.Evlatra.LongitudinalWind = GetStrips(model, model.SelectedZoneLongitudinal, model.LengthB, model.WideD);
            model.Evlatra.CrossWind = GetStrips(model, model.SelectedZoneCross, model.WideD, model.LengthB);
        }

        private List<EvlatraZoneResult> GetStrips(WindLoad model, ZoneTypes zone, double crossWidth, double depth)
        {
            double e = ZoneLength(crossWidth, model.RefHeightRidge);
            TypeRegion edge = zone == ZoneTypes.Z1 ? TypeRegion.F : TypeRegion.G;
            return new List<EvlatraZoneResult>()
            {
                GetStrip(model, zone, edge, edge, e / 10),
                GetStrip(model, zone, TypeRegion.H, TypeRegion.H, e / 2 - e / 10),
                GetStrip(model, zone, TypeRegion.I, TypeRegion.Iminus, System.Math.Max(depth - e / 2, 0d)),
            };
        }

        private static EvlatraZoneResult GetStrip(WindLoad model, ZoneTypes zone, TypeRegion pressure, TypeRegion suction, double length)
        {
            return new EvlatraZoneResult()
            {
                Zone = zone,
                Region = pressure,
                Length = length,
                Pressure = model.RegionResults[pressure].W10,
                Sucction = model.RegionResults[suction].W10
            };
        }
    }
}
