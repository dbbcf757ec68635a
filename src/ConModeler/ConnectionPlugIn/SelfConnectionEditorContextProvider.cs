/*
 * Holds one connection's data contract, model and rounding, and acts as its own editor context,
 * because ActualContext returns the same object. Anyone who got the context through ActualContext
 * therefore sees a new DataWs or ConnectionModel as soon as it is set. Rounding is fixed in the
 * constructor and has no setter.
 */
namespace ConModeler.ConnectionPlugIn
{
    using CI.ApplicationSettings.PreDesign;
    using SyneLin.Connections.Model;

    /// <summary>
    /// Provides current editing model.
    /// </summary>
    public class SelfConnectionEditorContextProvider : IConnectionEditorContextProvider, IConnectionEditorContext
    {
        #region Fields

        /// <summary>
        /// Data.
        /// </summary>
        private ConnectionDataContract myData;

        /// <summary>
        /// Model.
        /// </summary>
        private IConnectionModel myModel;

        /// <summary>
        /// Round.
        /// </summary>
        private PreferredRounding myRounding;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="wsData">WsData.</param>
        /// <param name="model">Model.</param>
        /// <param name="rounding">Rounding.</param>
        public SelfConnectionEditorContextProvider(
            ConnectionDataContract wsData,
            IConnectionModel model,
            PreferredRounding rounding = default(PreferredRounding))
        {
            // The arguments are stored as given, with no null checks. When the caller omits
            // rounding, it is default(PreferredRounding).
            this.myData = wsData;
            this.myModel = model;
            this.myRounding = rounding;
        }

        #endregion

        #region Public properties

        /// <inheritdoc />
        IConnectionEditorContext IConnectionEditorContextProvider.ActualContext => this;

        /// <summary>
        /// Gets or sets Wscomponent.
        /// </summary>
        public ConnectionDataContract DataWs
        {
            get
            {
                return this.myData;
            }

            // Replacing the data here also replaces it for every holder of ActualContext, since
            // that context is this same instance.
            set
            {
                this.myData = value;
            }
        }

        /// <inheritdoc />
        public IConnectionModel ConnectionModel
        {
            get
            {
                return this.myModel;
            }

            // The model is read through both the provider and the context interface, so assigning
            // it here updates what both return.
            set
            {
                this.myModel = value;
            }
        }

        /// <inheritdoc />
        public PreferredRounding Rounding => this.myRounding;

        #endregion
    }
}
