/*
 * Settable sandwich panel values referenced from ProfileResult.SandwichPanel; no defaults or logic
 * are defined here.
 */
namespace Pelvilor.CalcController.Checks
{
    /// <summary>
    /// Sandwich panel data structure.
    /// </summary>
    public class SandwichPanel
    {
        public bool Use_ForCalculation { get; set; }
        public double Si { get; set; }
        public double S { get; set; }
        public double CD { get; set; }
        public double C_k { get; set; }
        public double K { get; set; }
    }
}
