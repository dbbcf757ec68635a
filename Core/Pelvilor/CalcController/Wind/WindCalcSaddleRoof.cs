using System;
using System.Collections.Generic;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Wind load of a duopitch roof by the roof pitch AngleAlpha: across the ridge (theta = 0) zones
    /// F to J, each with the two values of the table (the second under its "minus" name); along the
    /// ridge (theta = 90) zones F to I under their R names.
    /// </summary>
    public class WindCalcSaddleRoof : WindCalcBase
    {
        /// <summary>
        /// Zones of the wind along the ridge, each with its zone of the theta = 90 table.
        /// </summary>
        protected static readonly Dictionary<TypeRegion, TypeRegion> crossRegions = new Dictionary<TypeRegion, TypeRegion>()
        {
            { TypeRegion.FR, TypeRegion.F }, { TypeRegion.GR, TypeRegion.G }, { TypeRegion.HR, TypeRegion.H }, { TypeRegion.IR, TypeRegion.I }
        };

        public WindCalcSaddleRoof()
        {
            types = new List<TypeRegion>()
            {
                TypeRegion.F, TypeRegion.Fminus, TypeRegion.G, TypeRegion.Gminus, TypeRegion.H,
                TypeRegion.Hminus, TypeRegion.I, TypeRegion.Iminus, TypeRegion.J, TypeRegion.Jminus
            };
            types.AddRange(crossRegions.Keys);
        }

        /// <summary>
        /// Cpe10 of each zone, interpolated between the pitches of the table and kept at its
        /// first or last row outside -45 to 75 degrees.
        /// </summary>
        public override void CalulateCpe10(ref WindLoad model)
        {
            var table = new WindLoadTableCoefficientOfExternalPressureForSaddleRoofs();
            foreach (TypeRegion key in types)
                SetCpe10(model, key, crossRegions.TryGetValue(key, out TypeRegion zone)
                    ? table.Phi90.GetValue(zone, model.AngleAlpha)
                    : table.Phi0.GetValue(key, model.AngleAlpha));
        }

        /// <summary>
        /// Strips of the roof along the wind, the edge strip of F for the first zone and G for the
        /// others. Across the ridge along WideD, e from LengthB: the edge strip e/10, H up to the
        /// ridge, J for e/10 behind it and I for the rest. Along the ridge along LengthB, e from
        /// WideD: the edge strip e/10, H up to e/2 and I for the rest. A strip's pressure is the
        /// larger W10 of its zone's two values, its suction the smaller. CalulateW10 must run first.
        /// </summary>
        public override void CalulateEvlatra(ref WindLoad model)
        {
            ZoneTypes zone = model.SelectedZoneLongitudinal;
            double half = model.WideD / 2;
            double edge = Math.Min(ZoneLength(model.LengthB, model.RefHeightRidge) / 10, half);
            bool corner = zone == ZoneTypes.Z1;
            model.Evlatra.LongitudinalWind = new List<EvlatraZoneResult>()
            {
                GetStrip(model, zone, corner ? TypeRegion.F : TypeRegion.G, corner ? TypeRegion.Fminus : TypeRegion.Gminus, edge),
                GetStrip(model, zone, TypeRegion.H, TypeRegion.Hminus, half - edge),
                GetStrip(model, zone, TypeRegion.J, TypeRegion.Jminus, edge),
                GetStrip(model, zone, TypeRegion.I, TypeRegion.Iminus, half - edge)
            };

            zone = model.SelectedZoneCross;
            double e = ZoneLength(model.WideD, model.RefHeightRidge);
            edge = Math.Min(e / 10, model.LengthB);
            half = Math.Min(e / 2, model.LengthB);
            TypeRegion edgeRegion = zone == ZoneTypes.Z1 ? TypeRegion.FR : TypeRegion.GR;
            model.Evlatra.CrossWind = new List<EvlatraZoneResult>()
            {
                GetStrip(model, zone, edgeRegion, edgeRegion, edge),
                GetStrip(model, zone, TypeRegion.HR, TypeRegion.HR, half - edge),
                GetStrip(model, zone, TypeRegion.IR, TypeRegion.IR, model.LengthB - half)
            };
        }

        private static EvlatraZoneResult GetStrip(WindLoad model, ZoneTypes zone, TypeRegion region, TypeRegion second, double length)
        {
            double w10 = model.RegionResults[region].W10, secondW10 = model.RegionResults[second].W10;
            return new EvlatraZoneResult()
            {
                Zone = zone,
                Region = region,
                Length = length,
                Pressure = Math.Max(w10, secondW10),
                Sucction = Math.Min(w10, secondW10)
            };
        }
    }
}
