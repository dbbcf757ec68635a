using System.Collections.Generic;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Wind load of a duopitch roof, wind across the ridge: zones F to J, each with its suction
    /// and its pressure ("minus") value, by the roof pitch AngleAlpha.
    /// </summary>
    public class WindCalcSaddleRoof : WindCalcBase
    {
        public WindCalcSaddleRoof()
        {
            types = new List<TypeRegion>()
            {
                TypeRegion.F, TypeRegion.Fminus, TypeRegion.G, TypeRegion.Gminus, TypeRegion.H,
                TypeRegion.Hminus, TypeRegion.I, TypeRegion.Iminus, TypeRegion.J, TypeRegion.Jminus
            };
        }

        /// <summary>
        /// Cpe10 of each zone, interpolated between the pitches of the table and kept at its
        /// first or last row outside -45 to 75 degrees.
        /// </summary>
        public override void CalulateCpe10(ref WindLoad model)
        {
            var table = new WindLoadTableCoefficientOfExternalPressureForSaddleRoofs();
            foreach (TypeRegion key in types)
                SetCpe10(model, key, table.Phi0.GetValue(key, model.AngleAlpha));
        }
    }
}
