/*
 * Edits a negative volume in a connection library item either as an added member or as a general
 * plate, delegating all real work to one inner command per kind. Both inner commands register
 * their fields into the same item definition, with the general plate ones offset by shiftId. The
 * selected type enum decides which inner command validates and converts data, and the other
 * command's fields are hidden. Initialization and default cleanup run on both inner commands
 * whatever the type.
 */
using System;
using ConModeler.Properties;
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections.Data;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    [System.Runtime.InteropServices.Guid("953eb411-4423-4ad1-ad63-e14d742ece0f")]
    public class NegativeVolumeLibCmd : LibCommandItem<NegativeVolumeData>
    {
        /// <summary>
        /// Item ids for the header group and the type selector; both sit just below shiftId.
        /// </summary>
        public enum myIdNvol
        {
            MainGroup = 9998,
            NvolType = 9999
        }

        AddedMemberCmd addedMemberCmd;

        GeneralPlateLibCmd generalPlateLibCmd;

        /// <summary>
        /// Offset given to the general plate command and used again in MyValidate when hiding its
        /// ids.
        /// </summary>
        private const int shiftId = 10000;

        /// <summary>
        /// Default selection for the type enum, taken from the constructor and written into the
        /// definition.
        /// </summary>
        NvolType initNvolType;

        public NegativeVolumeLibCmd(IConnectionEditorContextProvider contextProvider, NvolType nvolType = NvolType.Member) : base(contextProvider)
        {
            this.initNvolType = nvolType;
            addedMemberCmd = new AddedMemberCmd(contextProvider, AddedMemberType.AM);
            generalPlateLibCmd = new GeneralPlateLibCmd(contextProvider, shiftId);
        }

        /// <summary>
        /// Adds the group and type selector first, then appends the fields of both inner commands,
        /// so the definition holds every field for either type.
        /// </summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            def.AddGroupe((int)myIdNvol.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_SolidMemberHeader, string.Empty);
            def.AddEnum((int)myIdNvol.NvolType, Resources.Type, SyneLin.Connections.Properties.Resources.CmdType_Solid, this.initNvolType,
                LibCmdDefines.NegativeVolumeTypeDefine);

            addedMemberCmd.CreateMyDefine(def);
            generalPlateLibCmd.CreateMyDefine(def);
        }

        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            // Any stored value other than GeneralPlate takes the added member branch here.
            var nvolType = data.ReadEnum<NvolType>((int)myIdNvol.NvolType);
            if (nvolType == NvolType.GeneralPlate)
            {
                // Hides all added member ids at offset 0, leaving the plate fields visible.
                LibCmdTools.SetVisibilityForAll<AddedMemberCmd.myID>(true, ret.UnVisibility, 0);
                ret.SetUnVisibility(150, true);
                ret.Result = generalPlateLibCmd.MyValidate(initialize, data, context, ret);
            }
            else //AddedMember
            {
                // Hides the general plate ids at their shiftId offset, plus the plate sub-library
                // ids at offset 0, leaving only added member fields.
                LibCmdTools.SetVisibilityForAll<GeneralPlateLibCmd.myID>(true, ret.UnVisibility, shiftId);
                LibCmdTools.SetVisibilityForAll<PlateDataSubLib.myID>(true, ret.UnVisibility, 0);
                ret.Result = addedMemberCmd.MyValidate(initialize, data, context, ret);
            }
            return ret.Result;
        }

        /// <summary>
        /// Copies model data into the library item through the inner command for the current type;
        /// any other type throws NotImplementedException.
        /// </summary>
        public override void FromCM(LibItemData libData, NegativeVolumeData cmdData, IConnectionEditorContext context)
        {
            var type = cmdData.NvolType;
            switch (type)
            {
                case NvolType.Member:
                    {
                        AddedMemberData abData = cmdData.AddedMemberData;
                        addedMemberCmd.FromCM(libData, abData, context);
                        break;
                    }
                case NvolType.GeneralPlate:
                    {
                        GeneralPlateData gpData = cmdData.GeneralPlateData;
                        // The model's plate type is overwritten with Cut before conversion, so the
                        // library item always receives a cutting plate.
                        gpData.PlateType = PlateType.Cut;
                        generalPlateLibCmd.FromCM(libData, gpData, context);
                        break;
                    }
                default:
                    throw new NotImplementedException();
            }

        }

        public override void ToCM(NegativeVolumeData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            // The type is read from the library item before branching, so the model data switches
            // kind to match the selection.
            cmdData.NvolType = libData.ReadEnum<NvolType>((int)myIdNvol.NvolType);
            var type = cmdData.NvolType;
            switch (type)
            {
                case NvolType.Member:
                    {
                        AddedMemberData abData = cmdData.AddedMemberData;
                        addedMemberCmd.ToCM(abData, libData, context);
                        break;
                    }
                case NvolType.GeneralPlate:
                    {
                        GeneralPlateData gpData = cmdData.GeneralPlateData;
                        generalPlateLibCmd.ToCM(gpData, libData, context);
                        break;
                    }
                default:
                    throw new NotImplementedException();
            }
        }

        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            // Both inner commands are initialized whatever the selected type.
            addedMemberCmd.InitializeOperation(libData, cmdData, context, pDSettings);
            generalPlateLibCmd.InitializeOperation(libData, cmdData, context, pDSettings);
        }

        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            // Cleanup likewise runs for both inner commands, passing the same cleanup flag to
            // each.
            addedMemberCmd.CleanUpDefaultValues(libData, context, pDSettings, cleanup);
            generalPlateLibCmd.CleanUpDefaultValues(libData, context, pDSettings, cleanup);
        }
    }
}
