namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    /// <summary>
    /// Data of the bay-positions settings dialog of the snow module: the factors of the drift
    /// heights h1 and h2 that the positions are recalculated with.
    /// </summary>
    public class ReCalaculateBayPossitionsViewModel
    {
        public double Drifts_h2_Factor { get; set; }

        public double Drifts_h_1_Factor { get; set; }
    }
}
