namespace CI.Analysis
{
    /// <summary>
    /// Internal forces in a section: the axial force N, the shears Qy and Qz, the torque Mx and the
    /// bending moments My and Mz.
    /// </summary>
    public interface IInternalForce
    {
        double N { get; set; }

        double Qy { get; set; }

        double Qz { get; set; }

        double Mx { get; set; }

        double My { get; set; }

        double Mz { get; set; }
    }
}
