using CI.DataModel;
using CI.EyeshotAdapter;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.Presenter;
using SyneLin.Connections.Model;
using System.Windows.Media.Media3D;
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.ConnectionPresenter.Presenters;
using CI.PresentationStrategy;

namespace SyneLin.ConnectionPresenter.Presenters
{
    /// <summary>
    /// Presenter of solid block
    /// </summary>
    public class SolidBlockPresenter : IPresenter
    {
        private ISolidBlock model;
        private IConnectionPresenterSetup connectionPresentSetup;

        /// <summary>
        /// Initializes a new instance of the <see cref="SolidBlockPresenter"/> class. 
        /// </summary>
        /// <param name="connectionPresentSetup">Setting</param>
        /// <param name="block">Model of the block</param>
        public SolidBlockPresenter(IConnectionPresenterSetup connectionPresentSetup, ISolidBlock block)
        {
            this.connectionPresentSetup = connectionPresentSetup;
            // DataElement is the block's assembly, so selecting the assembly highlights the block.
            this.DataElement = block.Assembly as IModelItem;
            this.model = block;
        }

        #region IPresenter Members

        /// <summary>
        /// Gets or sets user's datas connected with IPresenter
        /// </summary>
        public IModelItem DataElement { get; set; }

        /// <summary>
        /// Gets color of geometry member
        /// </summary>
        public virtual System.Windows.Media.Color Color
        {
            get
            {
                var color = this.connectionPresentSetup.PaletteSetting.Concrete;
                if (this.connectionPresentSetup.SelectedItems.Contains(DataElement))
                {
                    color = this.connectionPresentSetup.PaletteSetting.Current;
                }

                // Transparency only lowers alpha, to at most 45; it is applied after the selection
                // colour, so the selected colour is capped as well.
                if (this.connectionPresentSetup.PaletteSetting.TransparencySetting == WsBase.SharedSettings.Transparency.Enabled)
                {
                    color.A = Math.Min(color.A, (byte)45);
                }
                return color;
            }
        }

        /// <summary>
        /// Gets all associated DrawEntities (like load, nodes in simple cases).
        /// </summary>
        /// <returns>IList DrawEntity</returns>
        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            return null;
        }

        /// <summary>
        /// Prepares computer graphic handle
        /// </summary>
        /// <returns>IDrawEntity</returns>
        public IDrawEntity PrepareDrawEntity()
        {
            // The mesh is built directly from the block geometry, with no strategy; EntityData
            // links the mesh back to its draw entity.
            var drawEntity = new DrawEntity() as IDrawEntity;
            var eyeshotMeshEntity = GraphicModelFactory.CreateMesh();
            eyeshotMeshEntity.LoadSurfaceMesh(model.Geometry);
            eyeshotMeshEntity.Color = this.Color;
            eyeshotMeshEntity.EntityColor = this.Color;
            eyeshotMeshEntity.EntityData = drawEntity;
                       
            drawEntity.Entities.Add(eyeshotMeshEntity);          
            return drawEntity;
        }

        #endregion
    }
}
