namespace Pelvilor.CalcController.ConnectionBuilder
{
    /// <summary>The steel of a joint's members: modulus, yield and ultimate strength (Pa).</summary>
    internal class ConnectionContext
    {
        public ConnectionContext(double e, double fy, double fu)
        {
            E = e;
            Fy = fy;
            Fu = fu;
        }

        public double E { get; }

        public double Fy { get; }

        public double Fu { get; }
    }
}
