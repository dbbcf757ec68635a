using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Tools of the connection editor's items.
    /// </summary>
    public static class ConnEditorItemsTools
    {
        /// <summary>
        /// Whether the licence grants the advanced analyses (stiffness, total and maximum capacity,
        /// horizontal tying). Stand-in: no licence in the build grants that module, so it answers no.
        /// </summary>
        public static bool IsAdvancedModuleAvailable()
        {
            return false;
        }

        /// <summary>
        /// The model's parts that a library command's selections name, in their order: a beam by its
        /// operation id, a plate of a beam by the beam's and the plate's index composite id (the beam
        /// itself where it holds no plate index), any other part by its part identifier. Selections
        /// naming no part of the model are left out.
        /// </summary>
        public static IEnumerable<IModelItem> ParseSelectionList(IEnumerable<SelectOpCmdWithFilterSwitchProp> selection, IConnectionModel model)
        {
            var items = new List<IModelItem>();
            foreach (SelectOpCmdWithFilterSwitchProp prop in selection)
            {
                IConnectionPart part;
                switch (prop.PartType)
                {
                    case RequiredPartType.Beam:
                        part = model.BeamByOperationId(prop.ActualId);
                        break;
                    case RequiredPartType.PlateOfBeam:
                        LibCmdTools.ExtractBeamAndPlateOfBeamID(prop.ActualId, out int beamId, out int plateIndex);
                        IConnectedBeam beam = model.BeamByOperationId(beamId);
                        part = plateIndex < 0 ? beam : beam?.Plates.Values.ElementAtOrDefault(plateIndex);
                        break;
                    default:
                        part = model.PartByOperationId(prop.ActualId);
                        break;
                }

                if (part is IModelItem item)
                {
                    items.Add(item);
                }
            }

            return items;
        }
    }
}
