using System;
using System.Collections.Generic;
using System.Linq;
using CI.StructModel.Libraries.CrossSection;
using GALVENO.Services.Setup.Steel.American;
using GALVENO.Services.Setup.Steel.ECEN;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The stored side of a connection item (the editor item's, or a project's connection's): its data
    /// contract, its owner, the project folder its files go to, and the setup of its analysis, read
    /// from the contract's code setup. The item changes the contract in place and records each change
    /// here; a changed contract (new data, a recorded change) is read again for the setup.
    /// </summary>
    public class ConnItemPersitence : IConnItemPersitence
    {
        private IConnectionSetup connectionAnalysisSetup;

        /// <summary>
        /// An editor item's persistence: its data come from the owner's store when the item is
        /// initialized. The cross-sections are made by the model from the contract's data, with the
        /// owner's factory, so none is kept here.
        /// </summary>
        public ConnItemPersitence(IConnEditorItemOwner owner, ICssFactory cssFactory)
            : this(owner, new ConnectionDataContract())
        {
        }

        public ConnItemPersitence(IConnEditorItemOwner owner, ConnectionDataContract dataContract)
        {
            Owner = owner;
            DataWs = dataContract;
        }

        public ConnectionDataContract DataWs { get; private set; }

        public IConnEditorItemOwner Owner { get; }

        public IUnityContainer Container => Owner?.Container;

        public string ProjectPathRoot { get; private set; }

        /// <summary>The connection's id, which its header holds.</summary>
        public Guid ConnectionID => DataWs.HeaderData.ConnectionID;

        /// <summary>
        /// The setup of the analysis and checks: the common defaults with the code's steel setup
        /// (AISC's for an AISC connection, EN's for the others), set from the contract's code setup
        /// where it holds one of a known code setup type.
        /// </summary>
        public IConnectionSetup ConnectionAnalysisSetup
        {
            get
            {
                if (connectionAnalysisSetup == null)
                {
                    var setup = new ConnectionAnalysisSetup(DataWs.HeaderData.DesignCode == CodeType.AISC ? new SteelSetupAISC() : new SteelSetupECEN());
                    WsLibData codeSetup = DataWs.CodeSetup?.Values.FirstOrDefault();
                    if (codeSetup?.LibData != null)
                    {
                        try
                        {
                            new CodeSetupFactory(Container).CreateType(codeSetup.TypeId).ToSM(setup, codeSetup.LibData);
                        }
                        catch (ArgumentException)
                        {
                            // A code setup of a type no code setup item has keeps the defaults.
                        }
                    }

                    connectionAnalysisSetup = setup;
                }

                return connectionAnalysisSetup;
            }
        }

        public void SetProjectWorkingDir(string path)
        {
            ProjectPathRoot = path;
        }

        public void SetWsData(ConnectionDataContract data)
        {
            DataWs = data;
            connectionAnalysisSetup = null;
        }

        /// <summary>
        /// Takes the changes the item made to the contract: the setup is read from it again.
        /// </summary>
        public void DataRecorderUpdate(List<WsDataRecord> data)
        {
            connectionAnalysisSetup = null;
        }

        /// <summary>
        /// The item's changes stand in its contract as they are made: a contract to commit is all
        /// that is needed.
        /// </summary>
        public bool Commit()
        {
            return DataWs != null;
        }

        /// <summary>
        /// The cross-sections, connectors and materials are read from the contract at each
        /// regeneration of the model: nothing of them is kept here to drop.
        /// </summary>
        public void ResetCrossSections()
        {
        }

        public void ResetConnectors()
        {
        }

        public void ResetMaterials()
        {
        }
    }
}
