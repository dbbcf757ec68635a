using System.Collections.Generic;
using System.Linq;
using CI.ApplicationSettings.PreDesign;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A library command of the connection editor: the item's properties (its definition), their
    /// validation against the connection, and the copy of their values from and to the command's data
    /// (FromCM, ToCM), each in the context its provider hands over.
    /// </summary>
    public abstract class LibCommandItem<T> : ILibCmdItem where T : ConnectionCmdData, new()
    {
        /// <summary>The property under which an item's data keep their operation's id.</summary>
        private const int OperationIdPropId = -1;

        protected IConnectionEditorContextProvider myContextProvider;

        protected UnitsProvider myUnitsProvider;

        protected LibCommandItem(IConnectionEditorContextProvider contextProvider, UnitsProvider unitsProvider = null)
        {
            this.myContextProvider = contextProvider;
            this.myUnitsProvider = unitsProvider;
        }

        public abstract void CreateMyDefine(LibItemDefine def);

        public abstract void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true);

        public abstract void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings);

        public abstract bool MyValidate(bool initialize, LibItemData libData, IConnectionEditorContext context, ValidateResult ret);

        public abstract void FromCM(LibItemData libData, T cmdData, IConnectionEditorContext context);

        public abstract void ToCM(T cmdData, LibItemData libData, IConnectionEditorContext context);

        /// <summary>The library data of a command's data: the item's defaults with the command's values.</summary>
        public LibItemData FromCM(ConnectionCmdData cmdData, IConnectionEditorContext context)
        {
            var def = new LibItemDefine();
            this.CreateMyDefine(def);
            this.FromCM(def.InitData, (T)cmdData, context);
            return def.InitData;
        }

        public ConnectionCmdData ToCM(LibItemData libData, IConnectionEditorContext context)
        {
            var cmdData = new T();
            this.ToCM(cmdData, libData, context);
            return cmdData;
        }

        /// <summary>The command's data its library data gives, in the actual context.</summary>
        public ConnectionCmdData ToCM(LibItemData libData)
        {
            return this.ToCM(libData, this.myContextProvider?.ActualContext);
        }

        /// <summary>Brings data stored by an older version of the program (its global version) up to this one.</summary>
        public virtual void VersionUpdate(LibItemData libData, int globalVersion)
        {
        }

        /// <summary>
        /// Sets the choices of a plate of a member: each plate by its place in the list plus the offset (with 1, the
        /// first plate is 1). A selection among none of them takes the first.
        /// </summary>
        protected static void SetPlateOfBeamFiltering(LibItemData data, ValidateResult ret, int propId, List<IPlate> plates, int offset)
        {
            FilterSelectOpCmdProp filter = FilterSelectOpCmdProp.Default;
            filter.List.AddRange(plates.Select((p, i) => new FilterSelectOpCmdProp.Rec { Id = i + offset, Name = p.Name, EntityType = EntityType.Plate, BeamPlateIndex = i }));
            ret.SetFiltering(propId, filter);
            SelectOpCmdProp selected = data.ReadObject<SelectOpCmdProp>(propId);
            if (filter.List.Count > 0 && !filter.List.Any(r => r.Id == selected.ActualId))
            {
                selected.ActualId = filter.List[0].Id;
                data.WriteObject(propId, selected);
            }
        }

        /// <summary>Stamps the id of the operation whose data they are into the data (under a property id no item defines).</summary>
        public void SetOperationID(int operationId, LibItemData libData)
        {
            libData.Data[OperationIdPropId] = new DataWrapper<IntParam>(OperationIdPropId, new IntParam { Value = operationId }).Data;
        }

        /// <summary>
        /// The id of the operation whose data it is: the id stamped into them, else the operation of the
        /// connection that holds them (0 for data of no operation of the connection yet).
        /// </summary>
        protected int GetOperationID(LibItemData libData)
        {
            if (libData.ContainsId(OperationIdPropId))
            {
                return libData.ReadInt(OperationIdPropId);
            }

            Dictionary<int, OpCommandData> commands = this.myContextProvider.ActualContext?.DataWs?.OpCommands;
            return commands?.Values.FirstOrDefault(c => c.Data == libData)?.Id ?? 0;
        }
    }
}
