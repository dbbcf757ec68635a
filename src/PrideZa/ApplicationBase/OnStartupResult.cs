/*
 * Holds an optional process exit code that stays null unless a caller sets it.
 */
namespace PrideZa.ApplicationBase
{
	public class OnStartupResult
	{
		public int? OverridenExitCode { get; set; }
	}
}
