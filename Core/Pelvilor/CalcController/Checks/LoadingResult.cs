namespace Pelvilor.CalcController.Checks
{
    /// <summary>
    /// Loading summary of one member for the results and reports, taken from its InputParams: the
    /// governing loads per square metre (the design loads divided by the load width) and, as the
    /// "coefficients", the design loads per metre that the checks were run with. FireResistance
    /// holds the same summary of the fire input, or null.
    /// </summary>
    public class LoadingResult
    {
        public LoadingResult()
        {
        }

        public LoadingResult(InputParams input)
        {
            double width = input.WidthOfLoading;
            UlsDownload = width == 0 ? 0 : input.Qdd / width;
            UlsUplift = width == 0 ? 0 : input.Qud / width;
            Sls = width == 0 ? 0 : input.AdditionalDeflectionLoad / width;
            DownloadCoefficient = input.Qdd;
            UpliftCoefficient = input.Qud;
            DeflectionCoefficient = input.AdditionalDeflectionLoad;
        }

        /// <summary>
        /// The summary of input with that of fireInput (none when null) as its FireResistance.
        /// </summary>
        public static LoadingResult LoadingResults(InputParams input, InputParams fireInput)
        {
            var result = new LoadingResult(input);
            if (fireInput != null)
            {
                result.FireResistance = new LoadingResult(fireInput);
                result.FireDownloadCoefficient = result.FireResistance.DownloadCoefficient;
                result.FireUpliftCoefficient = result.FireResistance.UpliftCoefficient;
            }
            return result;
        }

        /// <summary>Fixed identifier that tells one loading result from another (eaves Z and Y).</summary>
        public string Id { get; set; }

        /// <summary>Governing ULS down load (per m², positive).</summary>
        public double UlsDownload { get; set; }

        /// <summary>Governing ULS uplift (per m², negative).</summary>
        public double UlsUplift { get; set; }

        /// <summary>Governing SLS load (per m²).</summary>
        public double Sls { get; set; }

        /// <summary>Down load of the fire input (per m²); 0 without one.</summary>
        public double UlsDownloadFR => FireResistance?.UlsDownload ?? 0;

        /// <summary>Design down load (N/m).</summary>
        public double DownloadCoefficient { get; set; }

        public double Coefficient => DownloadCoefficient;

        /// <summary>Design uplift (N/m).</summary>
        public double UpliftCoefficient { get; set; }

        public double U_Coefficient => UpliftCoefficient;

        /// <summary>Serviceability load (N/m).</summary>
        public double DeflectionCoefficient { get; set; }

        public double Def_Coefficient => DeflectionCoefficient;

        /// <summary>Design down load and uplift of the fire input (N/m).</summary>
        public double FireDownloadCoefficient { get; set; }

        public double FireUpliftCoefficient { get; set; }

        public LoadingResult FireResistance { get; set; }
    }
}
