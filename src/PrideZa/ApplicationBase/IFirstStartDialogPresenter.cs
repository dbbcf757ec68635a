/*
 * Contract for showing a first-start dialog over an owner window when required, cancellable by
 * token.
 */
namespace PrideZa.ApplicationBase
{
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows;

	public interface IFirstStartDialogPresenter
	{
		Task ShowDialogIfRequiredAsync(Window owner, CancellationToken cancellationToken);
	}
}
