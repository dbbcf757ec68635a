/*
 * Subclass of InMemoryProvider that adds no behavior and takes no constructor arguments.
 */
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers;

public class WindowUnsavedChangesProvider : InMemoryProvider
{
    public WindowUnsavedChangesProvider() {}
}
