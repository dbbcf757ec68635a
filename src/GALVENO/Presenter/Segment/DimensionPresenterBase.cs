/*
 * Adapts a dimension line model item into both the presenter contract and the dimension
 * draw-strategy data, so a strategy can read its offsets, text height and strategy type.
 * PrepareDrawEntity looks up a segment strategy from the line's TypeStrategy and hands the
 * presenter itself to it as the data source. Label, font and selection values are fixed constants
 * here, and only the geometry-related values come from the wrapped line. Derived presenters add
 * the geometry specific to their dimension kind.
 */
using System.Windows.Media;
using CI.GADrawingEntities;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.SegmentStrategy;
using CI.PresentationStrategy;
using System;
using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.Presenter.Segment
{
    public abstract class DimensionPresenterBase : IPresenter, IDimensionDrawStrategyData
    {
        #region Constructor

        public DimensionPresenterBase(DimensionLineBase dimensionLineBase)
        {
            DimensionLine = dimensionLineBase;
        }

        #endregion

        #region IDimensionDrawStrategyData Members

        public virtual Color Color
        {
            // Fixed opaque black; virtual so a derived presenter can give its dimensions another
            // color.
            get { return Color.FromRgb(0, 0, 0); }
        }

        public Enum TypeStrategy
        {
            get { return DimensionLine.TypeStrategy; }
        }

        public string FontFamilyName
        {
            get { return string.Empty; }
        }

        public float FontSize
        {
            get { return 0; }
        }

        public string Label
        {
            get { return string.Empty; }
        }

        public bool FillLabelBackGround
        {
            get { return false; }
        }

        public Color LabelColor
        {
            get { return Color.FromArgb(255, 0, 0, 0); }
        }

        public Color LabelBackgroundColor
        {
            get { return Color.FromArgb(255, 125, 125, 125); }
        }

        public int UniqueID
        {
            // Based on GetHashCode, so two presenters wrapping the same line usually get different
            // IDs unless the hash is overridden.
            get { return GetHashCode(); }
        }

        public bool IsSelected
        {
            get { return false; }
        }

        public double TextHeight
        {
            get { return DimensionLine.TextHeight; }
        }

        public double DimensionOffset
        {
            get { return DimensionLine.DimensionPosition; }
        }

        public double ExtensionLineOffset
        {
            get { return DimensionLine.ExtensionLineOffset; }
        }

        public IModelItem DataElement
        {
            get { return DimensionLine; }
            // The as-cast stores null for any item that is not a DimensionLineBase, after which
            // the getters that read DimensionLine throw.
            set { DimensionLine = value as DimensionLineBase; }
        }

        #endregion

        #region data member(s)

        protected DimensionLineBase DimensionLine { get; set; }

        #endregion

        #region IPresenter Members

        public IDrawEntity PrepareDrawEntity()
        {
            // The presenter passes itself as the strategy data, so the strategy reads the values
            // above through this object.
            IDrawStrategy drawStrategy = StrategyFactory.GetSegmentStrategy(this.TypeStrategy);
            if (drawStrategy != null)
            {
                return drawStrategy.BuildDrawElement(this);
            }
            // Null when no strategy matches the type; PresenterBase.PrepareDrawEntities then skips
            // this element.
            return null;
        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // Always empty, so PresenterBase records no associated entities for dimension
            // elements.
            return new List<IDrawEntity>();
        }

        #endregion
    }
}
