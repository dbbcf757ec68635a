using System;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using Resources = ConModeler.Properties.Resources;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The library command of a dissipative item of a seismic design: the member or plate that is
    /// dissipative, chosen in the editor and written to the command's data as its path, with the
    /// items each code adds for its setting of the zone.
    /// </summary>
    public abstract class DissipativeItemLibCmd : LibCommandItem<DissipativeItemCommandData>
    {
        public enum myID
        {
            MainGroup = 0,
            SelectedItem = 1,
            ApplyStrainHardening = 2,
            Cpr = 3,
        }

        protected DissipativeItemLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        /// <summary>The item's choice of a part, then the items the code adds.</summary>
        protected void CreateMyDefine(LibItemDefine def, Action addCodeItems)
        {
            def.AddGroupe((int)myID.MainGroup, Resources.PropertiesCaption, string.Empty);
            def.AddObject((int)myID.SelectedItem, Resources.Items, Resources.ItemsTT, new SelectOpCmdWithFilterSwitchProp(), true, TypeUnit.Number);
            addCodeItems();
        }

        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings, bool cleanup = true)
        {
        }

        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, CI.ApplicationSettings.PreDesign.IPDSettings pDSettings)
        {
        }

        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            return true;
        }

        /// <summary>
        /// The user's strain-hardening factor raises the material's strength: one below 1 is refused,
        /// with the factor's name in the message.
        /// </summary>
        protected bool ValidateStrainHardening(LibItemData data, ValidateResult ret, string name)
        {
            if (data.ReadDouble((int)myID.Cpr) < 1.0)
            {
                ret.Message = string.Format("{0} {1} 1", name, Resources.NotGreaterOrEqualTo);
                return false;
            }

            return true;
        }

        public override void FromCM(LibItemData libData, DissipativeItemCommandData cmdData, IConnectionEditorContext context)
        {
            LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.DissipativeItemPath, (int)myID.SelectedItem, new SelectOpCmdWithFilterSwitchProp());
        }

        public override void ToCM(DissipativeItemCommandData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            var item = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SelectedItem);
            cmdData.DissipativeItemPath = LibCmdTools.GetObjectPath(context, item.ActualId, item.ActualId, item.PartType);
        }
    }
}
