using Prism.Events;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.WsBase.Controls
{
    /// <summary>
    /// Region names are matched as exact strings when views are registered and looked up, so
    /// changing a value breaks every registration that still uses the old text.
    /// </summary>
    public static class RegionNames
    {
        /// <summary>
        /// For these four the value equals the constant's name; StatusBarRegion below does not,
        /// because its text spells "Statusbar" with a lower-case b.
        /// </summary>
        public const string NavigatorRegion = "NavigatorRegion";
        public const string MainRegion = "MainRegion";
        public const string DataRegion = "DataRegion";
        public const string DetailRegion = "DetailRegion";

        /// <summary>
        /// It is region that is for tool bar
        /// </summary>
        public const string MainToolBarRegion = "MainToolBarRegion";
        /// <summary>
        /// It is region that is for status bar
        /// </summary>
        public const string StatusBarRegion = "StatusbarRegion";

        /// <summary>
        ///  Is used for .cs file and label when region is register
        /// </summary>
        public const string MainRegionController = "MainRegionController" ;

        //---------------------

        /// <summary>
        /// Is used for navigator listbox an label when navigator control is register
        /// </summary>
        public const string NavigatorControl = "NavigatorControl";


        /// <summary>
        /// Is used for name in detail content when tool bar control is register 
        /// </summary>
        public const string ToolBarControl = "ToolBarControl";

        public const string PresentManagerControl = "PresentManagerControl";

        public const string SceneManagerControl = "SceneManagerControl";

    }
}
