namespace AnalysisModel
{
    /// <summary>
    /// A bush (spring) element's property in the analysis model: a preloaded bolt's friction spring,
    /// with its preload, friction coefficient, slip force, stiffness and slip displacement.
    /// </summary>
    public interface IPBush20
    {
        double Mmm { get; set; }

        int Mtype { get; set; }

        bool Fric { get; set; }

        /// <summary>The force at which the joint slips.</summary>
        double FLS { get; set; }

        double Fpre { get; set; }

        double Mu { get; set; }

        double KS { get; set; }

        /// <summary>The slip displacement.</summary>
        double Uls { get; set; }
    }
}
