/*
 * Declares per-region snow value lookups, one also taking A, plus an altitude.
 */
namespace Pelvilor.ClimaLoads.Services
{
  public interface ISnowRegionProvider
	{
		double GetCesl(int region);
		double GetSk(int region, double A);
		double GetAltitude();
	}
}
