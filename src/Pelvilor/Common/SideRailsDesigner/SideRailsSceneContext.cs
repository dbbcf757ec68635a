using System.Linq;

namespace Pelvilor.Common.SideRailsDesigner
{
    /// <summary>
    /// Context that is passed from external diagram to rails scene and enable to add additional information from external items.
    /// For exmaple there is information if stiffener was mouse over on external diagram.
    /// </summary>
    internal class SideRailsSceneContext
    {
        /// <summary>
        /// Gets or sets if stiffener was mouse leave or enter
        /// </summary>
        public bool StiffenerMouseOver { get; set; }
    }
}
