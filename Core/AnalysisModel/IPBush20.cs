namespace AnalysisModel
{
    /// <summary>
    /// A bush (spring) element's property in the analysis model. Its members come with the parts that
    /// build the analysis model (003).
    /// </summary>
    public interface IPBush20
    {
        /// <summary>The kind of the bush's stiffness (ePbushType).</summary>
        int Mtype { get; set; }

        /// <summary>Whether the bush transfers load by friction.</summary>
        bool Fric { get; set; }

        /// <summary>The preload force (N).</summary>
        double Fpre { get; set; }

        /// <summary>The friction coefficient.</summary>
        double Mu { get; set; }

        /// <summary>The force at which the bush slips (N).</summary>
        double FLS { get; set; }

        /// <summary>The bush's shear stiffness (N/m).</summary>
        double KS { get; set; }

        /// <summary>The slip at the ultimate limit state (m).</summary>
        double Uls { get; set; }

        /// <summary>The factor of the stiffness after slip.</summary>
        double Mmm { get; set; }
    }
}
