using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.PresentationStrategy;
using GALVENO.Presenter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.ConnectionPresenter.Presenters
{
    /// <summary>
    /// Presenter for StructuralPoint3D
    /// </summary>
    internal class StructuralPoint3DPresenter : IPresenter, CI.GraphicModel.Strategy.PointStrategy.ISphereDrawStrategyData // real Node
    {
        /// <summary>
        /// Instance argument in ctor
        /// </summary>
        private IPoint3D node;

        /// <summary>
        /// Application setting
        /// </summary>
        private IConnectionPresenterSetup smpSetup;

        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralPoint3DPresenter"/> class.
        /// </summary>
        /// <param name="node">IPoint3D</param>
        /// <param name="smpSetup">IConnectionPresenterSetup</param>
        internal StructuralPoint3DPresenter(IPoint3D node, IConnectionPresenterSetup smpSetup)
        {
            this.node = node;
            this.smpSetup = smpSetup;
        }

        /// <summary>
        /// Gets the radius of the generated sphere
        /// </summary>
        public double Radius
        {
            get
            {
                // A highlighted node is drawn at 0.40, four times the normal radius of 0.10.
                if (this.IsHighLighted)
                {
                    return 0.40;
                }

                return 0.10;
            }
        }

        /// <summary>
        /// Gets the geometry of sphere
        /// </summary>
        public IPoint3D Point
        {
            get { return node; }
        }

        /// <summary>
        /// Gets LocalX
        /// </summary>
        public Vector3D LocalX
        {
            get { return new Vector3D(1, 0, 0); }
        }

        /// <summary>
        /// Gets LocalY
        /// </summary>
        public Vector3D LocalY
        {
            get { return new Vector3D(0, 1, 0); }
        }

        /// <summary>
        /// Gets offset in x direction
        /// </summary>
        public double OffsetX => 0.0;

        /// <summary>
        /// Gets offset in y direction
        /// </summary>
        public double OffsetY => 0.0;

        /// <summary>
        /// Gets offset in z direction
        /// </summary>
        public double OffsetZ => 0.0;

        /// <summary>
        /// Gets rotation around local axis x
        /// </summary>
        public double RotationX => 0.0;

        /// <summary>
        /// Gets rotation around local axis y
        /// </summary>
        public double RotationY => 0.0;

        /// <summary>
        /// Gets rotation around local axis z
        /// </summary>
        public double RotationZ => 0.0;

        /// <summary>
        /// Gets scale from original size
        /// </summary>
        public double ScaleXYZ => 1.0;

        /// <summary>
        /// Gets the conversion of Color to Material directly for GCM - real color of point
        /// </summary>
        public System.Windows.Media.Color Color
        {
            get
            {
                // A null palette falls back to brown even when the node is highlighted.
                if (this.smpSetup.PaletteSetting != null && this.IsHighLighted)
                {
                    return this.smpSetup.PaletteSetting.Current;
                }

                return System.Windows.Media.Color.FromRgb(165, 42, 42); // brown
            }
        }

        public System.Windows.Media.Color ColorR => System.Windows.Media.Color.FromRgb(165, 42, 42);

        /// <summary>
        /// Gets type of basic strategy to create 3D object from Point
        /// </summary>
        public Enum TypeStrategy => CI.GraphicModel.Strategy.PointStrategy.PointStrategyTypes.Sphere;

        /// <summary>
        /// Gets name of font family name, for Label in Draw
        /// </summary>
        public string FontFamilyName => string.Empty;

        /// <summary>
        /// Gets size of font for Label in Draw
        /// </summary>
        public float FontSize => 0.0f;

        /// <summary>
        /// Gets  users data for spatial point
        /// </summary>
        public string Label => string.Empty;

        /// <summary>
        /// Gets flag if is required draw background of label 
        /// </summary>
        public bool FillLabelBackGround => false;

        /// <summary>
        /// Gets color of label text
        /// </summary>
        public System.Windows.Media.Color LabelColor => System.Windows.Media.Color.FromArgb(255, 0, 0, 0);

        /// <summary>
        /// Gets color of label text's background
        /// </summary>
        public System.Windows.Media.Color LabelBackgroundColor => System.Windows.Media.Color.FromArgb(255, 125, 125, 125);

        /// <summary>
        /// Gets unic ID of presenter, for entity. 
        /// </summary>
        public int UniqueID => this.GetHashCode();

        /// <summary>
        /// Gets a value indicating whether flag is geometry member is selected
        /// </summary>
        public bool IsSelected { get; private set; }

        /// <summary>
        /// Gets a value indicating whether flag is geometry member is highlighted
        /// </summary>
        public bool IsHighLighted { get; private set; }

        /// <summary>
        /// Gets or sets user's datas connected with IPresenter
        /// </summary>
        public IModelItem DataElement
        {
            get { return node; }
            // A value that is not an IPoint3D sets the node to null.
            set { this.node = value as IPoint3D; }
        }

        /// <summary>
        /// Initializes properties with for prepareDrawEntity
        /// </summary>
        private void InitializePropertiesAccToSetup()
        {
            // Selection is reset from the setup on every draw, so it follows changes made since
            // the last draw.
            this.IsSelected = false;
            if (this.smpSetup.SelectedItems.Contains(this.DataElement))
            {
                this.IsSelected = true;
            }
        }

        /// <summary>
        /// Prepares computer graphic handle
        /// </summary>
        /// <returns>IDrawEntity</returns>
        public IDrawEntity PrepareDrawEntity()
        {
            this.InitializePropertiesAccToSetup();
            var strategy = StrategyFactory.GetPointStrategy(this.TypeStrategy);
            if (strategy != null)
            {
                var entity = strategy.BuildDrawElement(this);
                // The selection flag is copied to the entity after building it; it is not passed
                // through the strategy.
                entity.EntitySelected = this.IsSelected;
                return entity;
            }

            return null;
        }

        /// <summary>
        /// Gets all associated DrawEntities (like load, nodes in simple cases)
        /// </summary>
        /// <returns>IList DrawEntity</returns>
        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            return null;
        }
    }
}
