using CI.DataModel;
using CI.GraphicModel;

namespace GALVENO.Presenter
{
    /// <summary>
    /// Holds only an Id and a Name.
    /// </summary>
    public class Layer : ILayer
    {
        /// <summary>
        /// Empty constructor for the wpf xaml file
        /// </summary>
        public Layer()
        {
            // A layer created from XAML starts with Id 0 and an empty Name.
            Initialize();
        }

        /// <summary>
        /// This overload skips Initialize, so Name is stored as given and may be null.
        /// </summary>
        public Layer(int id, string layerName)
        {
            this.Id = id;
            this.Name = layerName;
        }

        #region ILayer Members

        /// <summary>
        /// Sets/Gets the ID of the Layer
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Sets/Gets the Layer name
        /// </summary>
        public string Name { get; set; }

        #endregion

        #region Private Method(s)

        /// <summary>
        /// Initializes the Layer object variable
        /// </summary>
        private void Initialize()
        {
            this.Id = 0;
            this.Name = string.Empty;
        }

        #endregion
    }
}
