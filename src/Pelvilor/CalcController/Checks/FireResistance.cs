/*
 * Holds the settings and results of a fire-resistance check, including a nested ProfileResult for
 * the fire situation; ProfileResult.Check reads the method, resistance type, reached times and
 * that nested result to fold fire into the overall utilisation.
 */
using Pelvilor.DataModel;

namespace Pelvilor.CalcController.Checks
{
    /// <summary>
    /// Fire resistance structure.
    /// </summary>
    public class FireResistance
    {
        public FireResistanceMethod FireResistanceMethod { get; set; }
        public FireResistanceType FireResistanceType { get; set; }
        public double θ_m { get; set; }
        public double ky_θ { get; set; }
        public double kE_θ { get; set; }
        public double θ_g { get; set; }
        public double χLT_fi { get; set; }
        /// <summary>
        /// When null, ProfileResult.Check ignores fire entirely and CritFireResistance returns -1.
        /// </summary>
        public ProfileResult ProfileResult { get; set; }
        public double θ_critDownLoad { get; set; }
        public double θ_critUplift { get; set; }
        public double deltaθ_m { get; set; }
        public double h_net { get; set; }
        public double k_sh { get; set; }
        public double ca { get; set; }
        /// <summary>
        /// ProfileResult.Check adds the uplift ratio only when this is at least 1.0, and divides by
        /// it only above 0.000001.
        /// </summary>
        public double FR_timeUplift { get; set; }
        public double FR_timeDownLoad { get; set; }
        public double CheckCriticalTemperatureDownLoad { get; set; }
        public double CheckCriticalTemperatureUplift { get; set; }
        public double Am { get; set; }
        public double V { get; set; }
        public double AmVb { get; set; }
        public double AmV { get; set; }
        public double hb { get; set; }
        public double bb { get; set; }

        /// <summary>
        /// A memberwise copy shares the same ProfileResult instance with the original.
        /// </summary>
        public FireResistance ShallowCopy()
        {
            return (FireResistance)MemberwiseClone();
        }
    }
}
