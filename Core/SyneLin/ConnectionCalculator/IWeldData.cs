using System.Collections.Generic;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// A weld's data in the analysis model, as the code bridges read it (Pa, m).
    /// </summary>
    public interface IWeldData
    {
        /// <summary>The weld metal's ultimate strength (Pa).</summary>
        double Fuw { get; set; }

        IOpenWeld Weld { get; set; }

        double Size { get; set; }

        string MaterialName { get; set; }

        /// <summary>The ultimate strength of the joined steel (Pa).</summary>
        double ConnectedMatFu { get; set; }

        double Length { get; set; }

        IList<IWeldable> ConnectedParts { get; set; }

        /// <summary>How the weld is loaded under the Chinese code: its welding consumable's loading (static where none is given).</summary>
        SyneLin.MprlModel.Material.CHN.WeldLoadTypeCHN WeldLoadTypeCHN { get; }
    }
}
