/*
 * Holds shared drawing data for node presenters. It keeps one PointObjectViewSetup and answers the
 * point, sphere and cube strategy interfaces from it, while subclasses supply the base point, the
 * data element and, where needed, local axes. PrepareDrawEntity looks up the point strategy named
 * by the view setup's TypeStrategy and hands this object to it. Subclasses therefore choose the
 * drawn shape by setting ViewSetup.TypeStrategy in their constructors.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;

using CI.BasicTypes.BaseEnums;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.PointStrategy;
using CI.PresentationStrategy;

namespace GALVENO.Presenter.Point {
    public abstract class NodePresenterBase : PointPresenterBase, IPresenter, IPointDrawStrategyData, ISphereDrawStrategyData, ICubeDrawStrategyData {
        private PointObjectViewSetup viewSetup;

        public NodePresenterBase()
            : this(null) {

        }

        /// <summary>
        /// The view setup is created here, before any subclass constructor body runs, so subclasses
        /// can set its properties. Replacing it through ViewSetup changes every value read below.
        /// </summary>
        public NodePresenterBase(IContainerStorage containerStorage) : base(containerStorage) {
            this.viewSetup = new PointObjectViewSetup();
        }

        #region IModelItemPresenter Members

        /// <summary>
        /// Forwards to ActualDataElement, which each node subclass overrides to store its own typed
        /// node.
        /// </summary>
        public IModelItem DataElement {
            get => this.ActualDataElement;
            set => this.ActualDataElement = value;
        }

        #endregion

        #region IPointDrawStrategyData Members

        public virtual Color Color => this.viewSetup.Color;
        public Enum TypeStrategy => this.viewSetup.TypeStrategy;
        public string FontFamilyName => string.Empty;
        public float FontSize => 0;
        public string Label => string.Empty;
        public bool FillLabelBackGround => false;
        public Color LabelColor => Color.FromArgb(255, 0, 0, 0);
        public Color LabelBackgroundColor => Color.FromArgb(255, 125, 125, 125);
        /// <summary>
        /// The ID is the object's hash code, so it follows this presenter instance rather than the
        /// data element.
        /// </summary>
        public int UniqueID => this.GetHashCode();
        public bool IsSelected => false;
        #endregion

        #region IPolylineDrawStrategyData Members

        public IPoint3D Point => this.BasePoint;
        #endregion

        #region ISphereDrawStrategyData Members

        public virtual Vector3D LocalX => new Vector3D(1, 0, 0);
        public virtual Vector3D LocalY => new Vector3D(0, 1, 0);

        public virtual double OffsetX => this.viewSetup.OffsetX;
        public virtual double OffsetY => this.viewSetup.OffsetY;
        public virtual double OffsetZ => this.viewSetup.OffsetZ;

        /// <summary>
        /// The view setup keeps rotations in degrees and these convert them to radians, e.g. 90
        /// becomes 90 × π / 180 ≈ 1.5708.
        /// </summary>
        public double RotationX => this.viewSetup.RotationX * Math.PI / 180;
        public double RotationY => this.viewSetup.RotationY * Math.PI / 180;
        public double RotationZ => this.viewSetup.RotationZ * Math.PI / 180;
        public virtual double ScaleXYZ => this.viewSetup.ScaleXYZ;

        /// <summary>
        /// Radius for spheres and Size for cubes both read the same view setup size, so one value
        /// sizes either shape.
        /// </summary>
        public double Radius => this.viewSetup.Size;
        #endregion

        #region ICubeDrawStrategyData Members

        public double Size => this.viewSetup.Size;
        #endregion
        #region Public Properties

        /// <summary>
        /// Follows Color, so a subclass overriding Color also changes the mesh colour.
        /// </summary>
        public Color MeshColor => this.Color;
        public bool Hollow => false;
        public string GroupLabel => null;
        #endregion

        #region IDrawEntityPresenter Members

        public float LineWeight => 1;

        public IDrawEntity PrepareDrawEntity() {
            // When no strategy is found for the type, the null-conditional call makes this return
            // null rather than throw.
            IDrawStrategy drawStrategy = StrategyFactory.GetPointStrategy(this.TypeStrategy, true);
            return drawStrategy?.BuildDrawElement(this);
        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities() {
            return new List<IDrawEntity>();
        }

        #endregion

        #region Protected Properties
        protected PointObjectViewSetup ViewSetup {
            get => this.viewSetup;
            set => this.viewSetup = value;
        }
        #endregion




    }
}
