using CI.DataModel;
using CI.EyeshotAdapter;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.GraphicEntities;
using CI.GraphicModel.Strategy;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.PresentationStrategy;
using GALVENO.Presenter;
using SyneLin.ConnectionPresenter.Presenters;
using SyneLin.ConnectionPresenter.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace SyneLin.ConnectionPresenter.Presenters
{
    /// <summary>
    /// Shared font sizes, label colours and local axis colours used by the connection presenters.
    /// </summary>
    public static class PresentersHelper
    {
        #region PresentersHelper members

        public const string FontFamilyName = "Tahoma";
        public const float FontSize = 10;
        public const float SmallFontSize = 8.25f;
        public const float BigFontSizeReport = 15;
        public const float NormalFontSizeReport = 13;
        public static readonly System.Windows.Media.Color LabelBackgroundColor = System.Windows.Media.Colors.White;
        public static readonly System.Windows.Media.Color LabelColor = System.Windows.Media.Colors.Black;
        public static readonly System.Windows.Media.Color LCSAxisXColor = System.Windows.Media.Colors.Red;
        public static readonly System.Windows.Media.Color LCSAxisYColor = System.Windows.Media.Colors.Green;
        public static readonly System.Windows.Media.Color LCSAxisZColor = System.Windows.Media.Colors.Blue;

        /// <summary>
        /// Extension that caps the colour's alpha when the setup's palette turns transparency on; a
        /// null palette counts as transparency off.
        /// </summary>
        public static System.Windows.Media.Color SetAccToSetup(this System.Windows.Media.Color color, IStructMemberPresenterSetup setup)
        {
            // With no setup the colour is returned unchanged.
            if (setup != null)
            {
                if (setup.PaletteSetting?.TransparencySetting == WsBase.SharedSettings.Transparency.Enabled)
                {
                    // Transparency only lowers alpha, never raises it: an opaque colour (A=255)
                    // becomes 45, while a colour already at A=20 stays 20.
                    color.A = Math.Min(color.A, (byte)45);
                }
            }
            return color;
        }

        #endregion
    }

    /// <summary>
    /// Presenter of MemberSection
    /// </summary>
    public class MemberSectionPresenter : IPresenter, IRegionDrawStrategyData, IInternalNodesDrawStrategyData
    {
        private MemberSectionVM mySection;
        private IConnectionPresenterSetup mySmpSetup;

        /// <summary>
        /// Initializes a new instance of the <see cref="MemberSectionPresenter"/> class. 
        /// </summary>
        /// <param name="section"><see cref="MemberSectionVM"/></param>
        public MemberSectionPresenter(MemberSectionVM section, IConnectionPresenterSetup smpSetup)
        {
            mySection = section;
            mySmpSetup = smpSetup;
            this.DataElement = mySection;
        }

        /// <summary>
        /// Gets triangle region of section for Draw
        /// </summary>
        public IRegion3D Region
        {
            get
            {
                // Translation to global coordinate system
                var regio = new Region3D(mySection.SectionShape);
                // The section shape is stored in the member's local system, so it is moved to
                // global coordinates before drawing. A new region is built on every read, so
                // callers never change the stored shape.
                GeomOperation.TransformToGCS(new Matrix44(mySection.LCS), regio);
                return regio;
            }
        }

        /// <summary>
        /// Gets offset in x direction
        /// </summary>
        public double OffsetX
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets offset in y direction
        /// </summary>
        public double OffsetY
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets offset in z direction
        /// </summary>
        public double OffsetZ
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets scale from original size
        /// </summary>
        public double ScaleXYZ
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Gets general color of entity
        /// </summary>
        public virtual System.Windows.Media.Color Color
        {
            get
            {
                // Selection is matched by Id and not by reference, so a different view model
                // instance of the same section still counts as selected.
                if (mySmpSetup.SelectedItems.Any(item => (item is MemberSectionVM) && (item as MemberSectionVM).Id == mySection.Id))
                {
                    return mySmpSetup.PaletteSetting.Current;
                }
                // Unselected sections are drawn almost fully transparent grey (alpha 20 of 255),
                // so they stay in the background of the connection parts.
                return System.Windows.Media.Color.FromArgb(20, 80, 80, 80);
            }
        }

        /// <summary>
        /// Gets type of basic strategy to create 3D object from Region3D
        /// </summary>
        public Enum TypeStrategy
        {
            get
            {
                return RegionStrategyTypes.Framed;
            }
        }

        /// <summary>
        /// Gets name of font family name, for Label in Draw
        /// </summary>
        public string FontFamilyName
        {
            get
            {
                return PresentersHelper.FontFamilyName;
            }
        }

        /// <summary>
        /// Gets size of font for Label in Draw
        /// </summary>
        public float FontSize
        {
            get
            {
                // Reports use the larger normal report font; the screen uses the small font.
                return mySmpSetup.Report
                    ? PresentersHelper.NormalFontSizeReport
                    : PresentersHelper.SmallFontSize;
            }
        }

        /// <summary>
        /// Gets  users data for spatial point
        /// </summary>
        public string Label
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets flag if is required draw background of label 
        /// </summary>
        public bool FillLabelBackGround => true;

        /// <summary>
        /// Gets color of label text
        /// </summary>
        public System.Windows.Media.Color LabelColor
        {
            get
            {
                return PresentersHelper.LabelColor;
            }
        }

        /// <summary>
        /// Gets color of label text's background
        /// </summary>
        public System.Windows.Media.Color LabelBackgroundColor
        {
            get
            {
                return System.Windows.Media.Color.FromArgb(255, 125, 125, 125);
            }
        }

        /// <summary>
        /// Gets unic ID of presenter, for entity. 
        /// </summary>
        public int UniqueID => this.GetHashCode();
        /// <summary>
        /// Gets or sets flag is geometry member is selected
        /// </summary>
        public bool IsSelected { get; set; }

        #region IInternalNodesDrawStrategyData Members

        /// <summary>
        /// Gets a value indicating whether draw node labels
        /// </summary>
        public bool DrawNodeLabels => false;

        /// <summary>
        /// Gets nodes count 
        /// </summary>
        public int NodesCount => 0;

        /// <summary>
        /// Gets node GCS
        /// </summary>
        /// <param name="nodeIndex">node index</param>
        /// <returns>node GCS</returns>
        public IPoint3D GetNode(int nodeIndex)
        {
            return null;
        }

        /// <summary>
        /// Gets node label
        /// </summary>
        /// <param name="nodeIndex">node Index</param>
        /// <returns>node label</returns>
        public string GetNodeLabel(int nodeIndex)
        {
            return string.Empty;
        }
        #endregion

        #region IPresenter Members

        /// <summary>
        /// Gets or sets user's datas connected with presenter
        /// </summary>
        public IModelItem DataElement { get; set; }

        /// <summary>
        /// Gets all associated DrawEntities (like load, nodes in simple cases)
        /// </summary>
        /// <returns>IList DrawEntity</returns>
        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // There are no associated entities; null is returned, not an empty list.
            return null;
        }

        /// <summary>
        /// Prepares computer graphic handle
        /// </summary>
        /// <returns>IDrawEntity</returns>
        public IDrawEntity PrepareDrawEntity()
        {
            // Returns null when the factory has no strategy for the framed type; callers must
            // handle a missing entity.
            var strategy = StrategyFactory.GetRegionStrategy(TypeStrategy);
            if (strategy != null)
            {
                var drawEntity = strategy.BuildDrawElement(this);
                // Every built entity is made selectable so the section can be picked in the view.
                foreach (CI.GraphicModel.GraphicEntities.IEntity en in drawEntity.Entities)
                {
                    en.Selectable = true;
                }

                drawEntity.EntitySelectable = true;

                return drawEntity;
            }

            return null;
        }
        #endregion
    }
}
