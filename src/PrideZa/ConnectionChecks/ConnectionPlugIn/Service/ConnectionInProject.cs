/*
 * Hosts one connection outside the editor. The constructor builds a private Unity container
 * holding the MPRL manager, a units provider, an editor context and all connection registrations,
 * then wraps the data contract in persistence and a script context. GetModel has to be called
 * before GetConItemFEM, because the FE item is built from the model that GetModel stores.
 * GetConItemFEM regenerates the calculation cases, picks a fire or ordinary steel design from the
 * header's analysis check, and runs the plastic analysis. Dispose releases only the FE item.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service;
using System;
using System.Threading;
using CI.ApplicationSettings.PreDesign;
using GALVENO.Services.Steel.FireDesign;
using Unity;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.ConnectionBuilder;
using SyneLin.ConnectionService;
using SyneLin.MPRL;
using PrideZa.ConnectionChecks.CBFEM;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
    public class ConnectionInProject : IConnectionInProject
    {
        /// <summary>
        /// Created once in the constructor over Data; GetModel builds its own separate script
        /// context for the model.
        /// </summary>
        private IScriptExecutionContext sriptExecutionContext;
        private IConnectionCommandFactory connectionCommandFactory;

        /// <summary>
        /// Key of this connection in the project's Connections collection, as passed by the
        /// factory.
        /// </summary>
        private int connectionId;

        /// <summary>
        /// To detect redundant calls.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// Set by GetConItemFEM; Dispose disposes it and sets it back to null.
        /// </summary>
        private IConItemFEM ConnectionFEM { get; set; }

        /// <summary>
        /// Gets or sets the connection model.
        /// </summary>
        /// <value>The connection model.</value>
        private IConItemModel ConItemModel { get; set; }


        /// <summary>
        /// Registered in the container as the editor context provider; GetModel later gives it the
        /// model's connection operations.
        /// </summary>
        private readonly MyContext myContext;
        private readonly OwnerImpl owner;

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        private IConnItemPersitence Data { get; set; }

        /// <summary>
        /// Returns myContext itself, whose ConnectionModel stays null until GetModel has run.
        /// </summary>
        public IConnectionEditorContext EditorContext { get { return myContext; } }
        public ConnectionInProject(IMprlManager mprlManager, ConnectionDataContract dataContract, int connectionId)
        {
            this.connectionId = connectionId;
            // Each instance gets its own container, so registrations made here are not shared
            // between connections.
            IUnityContainer container = new UnityContainer();
            container.AddExtension(new Unity.Diagnostic());
            container.RegisterInstance<IMprlManager>(mprlManager);
            container.RegisterInstance<IUnitsProvider>(new UnitsProvider());

            myContext = new MyContext();
            myContext.DataWs = dataContract;
            myContext.Rounding = default(PreferredRounding);
            container.RegisterInstance<IConnectionEditorContextProvider>(myContext);

            ConnectionRegistration.RegisterAll(container);

            // The command factory and the owner both keep this container; the owner also builds a
            // second ConnectionCommandFactory over it for its library command factory.
            connectionCommandFactory = new ConnectionCommandFactory(container);

            owner = new OwnerImpl(container);

            // Persistence wraps the contract and reaches container services through the owner.
            this.Data = new ConnItemPersitence(owner, dataContract);
            
            this.sriptExecutionContext = new ConnEditorScriptContext(this.Data, null);
        }

        /// <summary>
        /// Returns the checks of the connection
        /// </summary>
        /// <returns>Always throws</returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public IConItemChecks GetConItemChecks()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Runs the FE analysis of the model and returns the FEM item
        /// </summary>
        /// <returns>The analysed FEM item</returns>
        public IConItemFEM GetConItemFEM()
        {
            // Builds the FE item from the model stored by GetModel; if GetModel has not run yet,
            // ConItemModel is null here.
            ConnectionFEM = new ConItemFEM(ConItemModel);
            ConnectionFEM.Initialize();
            ConnectionFEM.FullRegenerateCalcCases();

            // run 
            ConModeler.DataProviderService.ConFemSolverService conFemSolverService = new ConModeler.DataProviderService.ConFemSolverService(null);

            IFireDesignService fireService = new FireDesignService(null);

            // Any missing link in the null-conditional chain gives null, which is not equal to
            // eFireResistance, so the ordinary design is chosen.
            bool checkIsFire = this.Data?.DataWs?.HeaderData?.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eFireResistance;

            var steelFireDesign = fireService.GetFireDesignService(checkIsFire);

            PlasticFEAnalysis pl = new PlasticFEAnalysis(conFemSolverService, steelFireDesign);
            // The token source stays local, so nothing outside this method can cancel the run.
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
            CancellationToken cancellationToken = cancellationTokenSource.Token;

            // Callers receive ConnectionFEM, the item the analysis ran on, not the solver result
            // object.
            var result = pl.RunAnalysis(this.ConnectionFEM, cancellationToken, true);
            return ConnectionFEM;
        }
        /// <summary>
        /// Builds the connection model from data
        /// </summary>
        /// <returns>The connection model</returns>
        public IConItemModel GetModel()
        {
            // Combines a new script engine factory with the command factory built in the
            // constructor.
            var connectionBuilder = new SyneLin.ConnectionBuilder.ConnectionBuilder(new ScriptEngineFactory(), this.connectionCommandFactory);
            var scriptContext = new ConnEditorScriptContext(this.Data, null);

            ConItemModel = new ConItemModel(this.Data, connectionBuilder, scriptContext);
            // From here on, EditorContext.ConnectionModel returns this model's connection model.
            this.myContext.Set(ConItemModel.ConnectionOperations);

            // Runs after the context is set, so the context already points at this model's
            // operations during regeneration.
            ConItemModel.FullRegenerateConnection();


            return ConItemModel;
        }

		/// <summary>
		/// Returns persitent data of the connection
		/// </summary>
		/// <returns>IConnItemPersitence</returns>
		public IConnItemPersitence GetPersitentData()
		{
			return this.Data;
		}

		/// <summary>
		/// Serves as both provider and context: ActualContext returns the same object.
		/// </summary>
		private class MyContext : IConnectionEditorContextProvider, IConnectionEditorContext
        {
            private IConnectionOperations ConnectionOperations { get; set; }
            internal MyContext()
            {

            }
            internal void Set(IConnectionOperations connectionOperations)
            {
                this.ConnectionOperations = connectionOperations;
            }

            public IConnectionEditorContext ActualContext
            {
                get
                {
                    return this;
                }
            }

            public ConnectionDataContract DataWs { get; set; }

            public SyneLin.Connections.Model.IConnectionModel ConnectionModel
            {
                get
                {
                    // Null until Set has been called by GetModel.
                    return this.ConnectionOperations?.ConnectionModel;
                }
            }

            public PreferredRounding Rounding { get; set; }
        }

        /// <summary>
        /// Owner passed to the persistence object. It exposes the container, a units provider and a
        /// library command factory; InputOutputManager and PaletteSettings throw
        /// NotSupportedException.
        /// </summary>
        private class OwnerImpl : IConnEditorItemOwner
        {
            internal OwnerImpl(IUnityContainer container)
            {
                this.Container = container;
                this.LibCmdFactory = new LibCommandFactory(this.Container, new ConnectionCommandFactory(this.Container));
            }

            public IUnityContainer Container
            {
                get;
                private set;
            }

            public IUnitsProvider UnitsProvider
            {
                // Creates a new provider on every access, separate from the one registered in the
                // container.
                get { return new UnitsProvider(); }
            }

            public LibCommandFactory LibCmdFactory
            {
                get; 
                private set;
            }

            public IConnectionIO InputOutputManager
            {
                get
                {
                    throw new NotSupportedException();
                }
            }

            public PaletteSettingData PaletteSettings
            {
                get
                {
                    throw new NotSupportedException();
                }
            }
        }


        /// <summary>
        /// disposedValue turns repeat calls into no-ops; with disposing false, nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (ConnectionFEM != null)
                    {
                        ConnectionFEM.Dispose();
                        ConnectionFEM = null;
                    }
                }

               
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
