/*
 * Maps a temperature operation between TemperatureCmdData and its stored properties, which are one
 * temperature value and a list of selected parts. FromCM splits the comma-separated path string
 * into selection entries: either a plate of a beam, identified by the beam's operation id and the
 * plate's position within that beam, or a plate identified by a composite of operation id and part
 * id. ToCM turns each entry back into a path and joins the paths with commas. Defaults,
 * initialization and validation have nothing to do.
 */
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using valUnit = SyneLin.Common.TypeUnit;
using resource = PrideZa.Translation.Resources;
using SyneLin.Connections.Data;
using System.Linq;
using SyneLin.Connections;
using System.Runtime.InteropServices;
using ConModeler.Properties;
using Resources = ConModeler.Properties.Resources;

namespace ConModeler.ConnectionPlugIn
{
    [Guid("52946361-e9c7-4220-a5f2-089ca56b6287")]
    public class TemperatureLibCmd : LibCommandItem<TemperatureCmdData>
    {
        public enum myID
        {
            MainGroup = 0,
            Temperature = 1,
            SelectedPlates = 2,
        }

        public TemperatureLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public override void CreateMyDefine(LibItemDefine def)
        {
            def.AddGroupe((int)myID.MainGroup, Resources.PropertiesCaption, string.Empty);
            // The temperature is shown through the named unit converter, and its stored default is
            // 273.15.
            def.AddDouble((int)myID.Temperature, resource.Temperature, resource.SteelFireTemperature_itemsTT, 273.15, valUnit.Temperature, "CI.Common.UnitConverters.TemperatureConverter");

            // Holds the selection entries that FromCM builds and ToCM turns back into paths.
            def.AddObject((int)myID.SelectedPlates, Resources.Items, Resources.ItemsTT, new SelectPlatesProp(), true, valUnit.Number);
        }

        /// <summary>
        /// There are no derived defaults for this operation, so nothing is reset.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings, bool cleanup = true)
        {
        }
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings)
        {
        }
        /// <summary>
        /// Every property combination is accepted.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            return true;
        }

        #region Read/Write properties

        public override void FromCM(LibItemData libData, TemperatureCmdData cmdData, IConnectionEditorContext context)
        {
            libData.WriteDouble((int)myID.Temperature, cmdData.Temperature);

            SelectPlatesProp selPlt = new SelectPlatesProp();
            // A null or empty path string leaves the selection empty, and the empty selection is
            // still written.
            if (!string.IsNullOrEmpty(cmdData.TemperaturePartPaths))
            {
                string[] path = cmdData.TemperaturePartPaths.Split(',');
                foreach (string addPlt in path)
                {
                    int opId, plateId;
                    uint plateOpId, partId;
                    // The plate-of-beam format is tried first; a path that matches neither format
                    // is skipped.
                    if (TemplatesTools.ParsePlateOfBeam(addPlt, out opId, out plateId))
                    {
                        IConnectedBeam bm = context.ConnectionModel.BeamByOperationId(opId);
                        IPlate plt = bm.GetPlate(plateId);

                        // The plate is stored by its position among the beam's plates rather than
                        // by its id, so ToCM must see the Plates values in the same order to find
                        // it again.
                        int pltIndex = bm.Plates.Values.ToList().IndexOf(plt);


                        SelectOpCmdWithFilterSwitchProp plate = new SelectOpCmdWithFilterSwitchProp
                        {
                            ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(opId, pltIndex),
                            PartType = RequiredPartType.PlateOfBeam
                        };
                        selPlt.Add(plate);
                    }
                    else if (TemplatesTools.ParsePartOperationId(addPlt, out plateOpId, out partId))
                    {
                        // adding of a plate from selected operation and part id
                        int activePlateId = (int)ConnectionModelTools.GetIdentifier(plateOpId, partId);
                        SelectOpCmdWithFilterSwitchProp plate = new SelectOpCmdWithFilterSwitchProp
                        {
                            ActualId = activePlateId,
                            PartType = RequiredPartType.Plate,
                        };
                        selPlt.Add(plate);
                    }
                }
            }

            libData.WriteObject((int)myID.SelectedPlates, selPlt);
        }
        /// <summary>
        /// Rebuilds the comma-separated path string from the stored selection entries.
        /// </summary>
        public override void ToCM(TemperatureCmdData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            cmdData.Temperature = libData.ReadDouble((int)myID.Temperature);

            // ADD SELECTED PLATES
            SelectPlatesProp selPlatesProp = libData.ReadObject<SelectPlatesProp>((int)TemperatureLibCmd.myID.SelectedPlates);
            string addModelPlates = string.Join(",", selPlatesProp.Select(selPltProp =>
            {
                if (selPltProp.PartType == RequiredPartType.PlateOfBeam)
                {
                    int opId = -1;
                    int plateIndexInBeam = -1;
                    // Splits the composite id back into the beam operation id and the plate index
                    // that FromCM packed into it.
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(selPltProp.ActualId, out opId, out plateIndexInBeam);

                    IConnectedBeam bm = context.ConnectionModel.BeamByOperationId(opId);
                    // Uses the stored index into the beam's plates in their current order, then
                    // converts the plate to a path through its real id.
                    IPlate plt = bm.Plates.Values.ToList()[plateIndexInBeam];
                    return LibCmdTools.GetPlateOfBeamPath(bm.OperationId, plt.Id, context);
                }
                else if (selPltProp.PartType == RequiredPartType.Plate)
                {
                    return LibCmdTools.GetPlatePath(selPltProp.ActualId, context);
                }
                else if (selPltProp.PartType == RequiredPartType.Beam)
                {
                    return LibCmdTools.GetBeamPath(selPltProp.ActualId, context);
                }
                // Any other part type yields null, and the Where below removes it from the joined
                // string.
                return null;
            })
                .Where(i => i != null));
            // For example, two entries give "pathA,pathB", and no entries give an empty string.
            cmdData.TemperaturePartPaths = addModelPlates;
        }
        #endregion
    }
}
