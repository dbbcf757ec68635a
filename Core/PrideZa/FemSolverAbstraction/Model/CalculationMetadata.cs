namespace PrideZa.FemSolverAbstraction.Model
{
    /// <summary>
    /// The calculated item and the load case a calculation's output belongs to.
    /// </summary>
    public class CalculationMetadata
    {
        public int CalcItemId { get; set; }

        public string LoadCaseId { get; set; }
    }
}
