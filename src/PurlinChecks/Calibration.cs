/*
 * Bundles six numbers and an enable flag into one mutable value type.
 */
namespace PurlinChecks
{
    internal struct Calibration
    {
        public double Weight;
        public double Offset;
        public double Scale;
        public double Bias;
        public double Tolerance;
        public double Limit;
        /// <summary>
        /// Defaults to false, so default(Calibration) starts disabled.
        /// </summary>
        public bool IsEnabled;
    }
}
