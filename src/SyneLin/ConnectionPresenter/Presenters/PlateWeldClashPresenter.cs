using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.PresentationStrategy;
using GALVENO.Presenter;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using CI.GraphicModel.Strategy.PolylineStrategy;

namespace SyneLin.ConnectionPresenter.Presenters
{
    /// <summary>
    /// Presenter of plate weld clash
    /// </summary>
    public class PlateWeldClashPresenter : IPresenter, ICompleteDrawStrategyData, ISolidDrawStrategyData
    {
        private IConnectionPresenterSetup connectionPresentSetup;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlateWeldClashPresenter"/> class. 
        /// </summary>
        /// <param name="connectionPresentSetup">Setting</param>
        /// <param name="plateWeldClash">Model of the clash</param>
        public PlateWeldClashPresenter(IConnectionPresenterSetup connectionPresentSetup, IPlateWeldClash plateWeldClash)
        {
            this.connectionPresentSetup = connectionPresentSetup;
            this.PlateWeldClash = plateWeldClash;
            // The clash is read once here; setting DataElement later replaces it, and a value that
            // is not an IClash sets it to null.
            this.Clash = plateWeldClash.Clash;
        }

        /// <summary>
        /// Gets or sets a Clash
        /// </summary>
        public IClash Clash { get; set; }

        /// <summary>
        /// Gets a PlateWeldClash
        /// </summary>
        public IPlateWeldClash PlateWeldClash { get; }

        #region IPresenter Members

        /// <summary>
        /// Gets or sets user's datas connected with IPresenter
        /// </summary>
        public IModelItem DataElement
        {
            get { return this.Clash as IModelItem; }
            set { this.Clash = value as IClash; }
        }

        /// <summary>
        /// Gets color of geometry member
        /// </summary>
        public virtual System.Windows.Media.Color Color
        {
            get
            {
                var color = this.connectionPresentSetup.PaletteSetting.SteelSupport;
                // Half transparency (alpha 128 of 255) lets the plates and welds under the clash
                // show through.
                color.A = 128;
                return color;
            }
        }

        /// <summary>
        /// Gets type of basic strategy to create 3D object from Region3D
        /// </summary>
        public Enum TypeStrategy
        {
            get
            {
                // Triangle-hole clashes are extruded as solids; every other clash type is drawn as
                // a cylinder along a polyline.
                return PlateWeldClash.ClashType == ClashType.TriangleHole
                    ? RegionStrategyTypes.Solid
                    : PolylineStrategyTypes.Cylindric;
            }
        }

        /// <summary>
        /// Gets name of font family name, for Label in Draw
        /// </summary>
        public string FontFamilyName => PresentersHelper.FontFamilyName;

        /// <summary>
        /// Gets size of font for Label in Draw
        /// </summary>
        public float FontSize
        {
            get
            {
                return this.connectionPresentSetup.Report
                    ? PresentersHelper.NormalFontSizeReport
                    : PresentersHelper.SmallFontSize;
            }
        }

        /// <summary>
        /// Gets  users data for spatial point
        /// </summary>
        public string Label => string.Empty;

        /// <summary>
        /// Gets flag if is required draw background of label 
        /// </summary>
        public bool FillLabelBackGround => true;

        /// <summary>
        /// Gets unic ID of presenter, for entity. 
        /// </summary>
        public int UniqueID => this.GetHashCode();

        /// <summary>
        /// Gets flag is geometry member is selected
        /// </summary>
        public bool IsSelected { get; private set; }

        #endregion

        #region ISolidDrawStrategyData members

        public CI.GraphicModel.Alignment Alignment
        {
            get
            {
                return Alignment.LCS;
            }
        }

        /// <summary>
        /// Gets thickness of plates to generate solid
        /// </summary>
        public double Thickness
        {
            // Extrusion depth of the solid; it is read from the clash each time, so it follows
            // changes to the clash.
            get { return this.Clash.Thickness; }
        }

        /// <summary>
        /// get normal of plate to generate solid
        /// </summary>
        public Vector3D? Normal
        {
            get
            {
                // No normal is given, so the strategy decides the extrusion direction itself, with
                // the local alignment above.
                return null;
            }
        }

        /// <summary>
        /// gets region of presenter
        /// </summary>
        public IRegion3D Region
        {
            get
            {
                // Handed to the strategy as stored, with no copy or transform, so the geometry
                // must already be in the system that the strategy expects.
                return Clash.Geometry;
            }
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
        /// Gets scale from original size
        /// </summary>
        public double ScaleXYZ => 1.0;
        #endregion

        #region ICompleteDrawStrategyData members

        /// <summary>
        /// Gets color of label text
        /// </summary>
        public System.Windows.Media.Color LabelColor => this.Color;

        /// <summary>
        /// Gets color of label text's background
        /// </summary>
        public System.Windows.Media.Color LabelBackgroundColor => this.Color;

        /// <summary>
        /// Gets a value indicating whether draw node labels
        /// </summary>
        public bool DrawNodeLabels => false;

        /// <summary>
        /// Gets nodes count 
        /// </summary>
        public int NodesCount => 0;

        /// <summary>
        /// Prepares computer graphic handle
        /// </summary>
        /// <returns>IDrawEntity</returns>
        public IDrawEntity PrepareDrawEntity()
        {
            // A clash is always drawn as selected; IsSelected is set here rather than in the
            // constructor, so it holds before the strategy reads it.
            this.InitializePropertiesAccToSetup();
            // The factory is asked for a region strategy even for the cylinder type; if it returns
            // null, null is returned.
            var strategy = StrategyFactory.GetRegionStrategy(this.TypeStrategy);
            if (strategy != null)
            {
                var drawEntity = strategy.BuildDrawElement(this);
                drawEntity.EntitySelectable = true;

                return drawEntity;
            }

            return null;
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
        /// initializ pres properties Acc. To connectionPresentSetup
        /// </summary>
        private void InitializePropertiesAccToSetup()
        {
            this.IsSelected = true;
        }

        public string GetNodeLabel(int nodeIndex)
        {
            return string.Empty;
        }

        public IPoint3D GetNode(int nodeIndex)
        {
            return null;
        }

        #endregion
    }
}
