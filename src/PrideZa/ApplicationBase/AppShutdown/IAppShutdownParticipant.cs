/*
 * Implemented by services needing awaited cleanup when the application exits.
 */
namespace PrideZa.ApplicationBase.AppShutdown;

using System.Threading.Tasks;
using System.Windows;

public interface IAppShutdownParticipant
{
	Task OnAppExitAsync(Application application);
}
