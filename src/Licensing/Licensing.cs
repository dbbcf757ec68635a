/*
 * Three holder classes each expose one internal static field, so any code in the assembly shares
 * it.
 */
namespace Licensing {
    using Pelvilor.Common.Tabs;
    
    
    internal sealed class SharedHolder17 {
        internal static ModuleTabPage ActiveTab;
    }
    
    internal sealed class SharedHolder115 {
        /// <summary>
        /// Like the other two fields, this stays null until some code assigns it.
        /// </summary>
        internal static LicenseInfo CurrentTab;
    }

    internal sealed class SharedHolder49 {
        internal static Pelvilor.Common.IUserInfo CurrentUserInfo;
    }
}
