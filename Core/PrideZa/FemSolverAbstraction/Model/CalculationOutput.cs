using System.IO;

namespace PrideZa.FemSolverAbstraction.Model
{
    /// <summary>
    /// What a finite-element calculation hands back for one calculated item and load case: which
    /// they are, and the zipped output files (none when the calculation gave no file).
    /// </summary>
    public class CalculationOutput
    {
        public CalculationMetadata CalcMetadata { get; set; }

        public Stream OutputFile { get; set; }
    }
}
