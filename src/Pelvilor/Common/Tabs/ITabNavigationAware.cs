using Pelvilor.CalcController;

namespace Pelvilor.Common.Tabs
{
    /// <summary>
    /// Lets a page refuse or handle navigation away from it.
    /// </summary>
    public interface ITabNavigationAware
    {
        /// <summary>
        /// If you have unsaved changes, present user with modal dialog and return true if save succeded.
        /// Return false if user canceled navigation.
        /// </summary>
        /// <returns>True if you handled save.</returns>
        bool OnNavigatingAway();
    }
}
