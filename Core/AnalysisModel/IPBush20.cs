namespace AnalysisModel
{
    /// <summary>
    /// A nonlinear spring property of a bolt or anchor (PBUSH20): stiffnesses in tension, compression
    /// and shear, their limit forces and deformations, the preload and friction.
    /// </summary>
    public interface IPBush20 : IAnalysisElemBase
    {
        int Mtype { get; set; }

        bool Fric { get; set; }

        double Fpre { get; set; }

        double Mu { get; set; }

        double FLS { get; set; }

        double KS { get; set; }

        double Uls { get; set; }

        double Mmm { get; set; }

        double KT { get; set; }

        double KTN { get; set; }

        double KTC { get; set; }

        double KSN { get; set; }

        double FLT { get; set; }

        double FLC { get; set; }

        double Ult { get; set; }

        double Alpha { get; set; }

        double Beta { get; set; }

        bool Prestr { get; set; }

        double Rft { get; set; }

        bool Ucrit { get; set; }
    }
}
