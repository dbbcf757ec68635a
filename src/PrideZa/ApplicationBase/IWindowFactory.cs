/*
 * Contract for creating windows, with each factory identified by its WindowType string.
 */
namespace PrideZa.ApplicationBase;

using System.Windows;

public interface IWindowFactory
{
	string WindowType { get; }

	Window CreateWindow();
}
