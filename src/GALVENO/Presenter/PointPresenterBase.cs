using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.Presenter
{
    /// <summary>
    /// Represents the base class for all the Point3D presenter
    /// </summary>
    public abstract class PointPresenterBase
    {
        #region Public Property

        /// <summary>
        /// Gets the base point as IPoint3D
        /// </summary>
        public abstract IPoint3D BasePoint { get; }

        /// <summary>
        /// Gets or sets the actual data element
        /// </summary>
        public abstract IModelItem ActualDataElement { get; set; }

        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public PointPresenterBase() : this(null)
        {

        }

        /// <summary>
        /// Initializes a new instance of the BasePointPresenter class
        /// </summary>
        /// <param name="containerStorage"></param>
        public PointPresenterBase(IContainerStorage containerStorage)
        {
            // The parameterless constructor passes null here, so ContainerStorage can be null in
            // derived presenters. Its setter is private, so this is the only place it is assigned.
            ContainerStorage = containerStorage;
        }

        #endregion

        #region Protected Property

        /// <summary>
        /// Holds the container for storage where the any related storage is stored from the file
        /// </summary>
        protected IContainerStorage ContainerStorage { get; private set; }

        #endregion
    }
}
