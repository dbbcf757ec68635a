using CI.Analysis;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The internal forces of a connector in one shear plane, or summed over several.
    /// </summary>
    public class InternalForce : IInternalForce
    {
        public InternalForce()
        {
        }

        public InternalForce(double n, double qy, double qz, double mx, double my, double mz)
        {
            N = n;
            Qy = qy;
            Qz = qz;
            Mx = mx;
            My = my;
            Mz = mz;
        }

        public double N { get; set; }

        public double Qy { get; set; }

        public double Qz { get; set; }

        public double Mx { get; set; }

        public double My { get; set; }

        public double Mz { get; set; }
    }
}
