namespace CI.Connections.Data.AutoDesign
{
    /// <summary>
    /// A bolt's shear in one shear plane, in the bolt's system.
    /// </summary>
    public class InternalShearForces
    {
        public InternalShearForces(double qy, double qz)
        {
            Qy = qy;
            Qz = qz;
        }

        public double Qy { get; }

        public double Qz { get; }
    }
}
