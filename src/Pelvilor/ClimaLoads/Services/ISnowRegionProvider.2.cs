namespace Pelvilor.ClimaLoads.Services
{
    /// <summary>
    /// Interface for working with Snow Map data.
    /// </summary>
    public interface ISnowRegionProvider
    {
        /// <summary>
        /// Gets Cesl for the region
        /// </summary>
        /// <param name="region">The region.</param>
        double GetCesl(int region);
        /// <summary>
        /// Gets Sk for the region. Unlike GetCesl, it also depends on A.
        /// </summary>
        double GetSk(int region, double A);

    }
}
