/*
 * Holds a width, a length, a roof angle and the position and member lists, and converts to and
 * from a Geometry object. Width and Length take a value only when it is inside a range that
 * depends on a command-line switch, and they raise GeometryChangedEvent when they take it. A
 * rejected value leaves the old size in place. GetGeometry packs the current state into a new
 * Geometry that shares the same list instances.
 */
using System;
using System.Collections.Generic;
using Pelvilor.Common;
using Pelvilor.DataModel.Universal;

namespace Pelvilor.Universal.ViewModels
{
    public class GeometryViewModel
    {
        /// <summary>
        /// Both start at 0 and change only through the range-checked setters.
        /// </summary>
        private double _width;
        private double _length;

        public List<Positions> PositionsX { get; set; }
        
        public List<Positions> PositionsY { get; set; }
        
        public List<MemberData> Members { get; set; }

        /// <summary>
        /// The defaults go through the setters, so 3 and 6 are range-checked and raise
        /// GeometryChangedEvent, which has no subscribers yet during construction.
        /// </summary>
        public GeometryViewModel()
        {
            PositionsX = new List<Positions>();
            PositionsY = new List<Positions>();
            Members = new List<MemberData>();
            Length = 3;
            Width = 6;
            RoofAngle = 0.26179938779914941;
        }

        /// <summary>
        /// The three lists are shared with the geometry, not copied. A width or length outside the
        /// accepted range is dropped and that field stays 0; for example, a width of 20 without the
        /// switch leaves Width at 0.
        /// </summary>
        public GeometryViewModel(Geometry geometry)
        {
            PositionsX = geometry.PositionsX;
            PositionsY = geometry.PositionsY;
            Members = geometry.Members;
            Width = geometry.Width;
            Length = geometry.Length;
            RoofAngle = geometry.RoofAngle;
        }

        public double Width
        {
            get { return _width; }
            set
            {
                // With the "talvedex" command-line switch the accepted range is 0.05 to 30;
                // otherwise it is 1.5 to 16. A value outside the range is dropped without any
                // error and the old width is kept.
                if (Common.CommandLineArgs.Contains("talvedex"))
                {
                    if (ValidateSize(0.05d, 30, value))
                    {
                        _width = value;
                        InvokeGeometryChangedEvent();
                    }
                }
                else if (ValidateSize(1.5d, 16, value))
                {
                    _width = value;
                    InvokeGeometryChangedEvent();
                }
            }
        }

        /// <summary>
        /// Unlike Width and Length, this setter neither validates nor raises GeometryChangedEvent.
        /// </summary>
        public double RoofAngle { get; set; }

        public double Length
        {
            get { return _length; }
            // Same ranges and silent rejection as Width. There is no equality check, so assigning
            // the current length again still raises the event.
            set
            {
                if (Common.CommandLineArgs.Contains("talvedex"))
                {
                    if (ValidateSize(0.05d, 30, value))
                    {
                        _length = value;
                        InvokeGeometryChangedEvent();
                    }
                }
                else if (ValidateSize(1.5d, 16, value))
                {
                    _length = value;
                    InvokeGeometryChangedEvent();
                }
            }
        }

        /// <summary>
        /// Both bounds are inclusive, so 1.5 and 16 pass; NaN fails both comparisons and is
        /// rejected.
        /// </summary>
        private bool ValidateSize(double v1, int v2, double value)
        {
            if (value >= v1 && value <= v2)
                return true;
            return false;
        }
            
        public event Action GeometryChangedEvent;

        #region Methods

        public Geometry Geometry { get; }

        /// <summary>
        /// The new Geometry holds the same list objects as this view model, so later edits to a
        /// list show up in both.
        /// </summary>
        public Geometry GetGeometry()
        {
            return new Geometry
            {
                PositionsX = PositionsX,
                PositionsY = PositionsY,
                Members = Members,
                Width = Width,
                Length = Length,
                RoofAngle = RoofAngle
            };
        }

        internal void InvokeGeometryChangedEvent()
        {
            if (GeometryChangedEvent != null)
            {
                GeometryChangedEvent();
            }
        }

        #endregion
    }
}
