using CI.DataModel;
using CI.Geometry3D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// Data to be shown in the diagram 3D
    /// </summary>
    public class Diagram3DDataVM: IModelItem, IComparable
    {
        public Diagram3DDataVM() { }

        public IList<ValueOnXPosition> Values
        {
            get;
            set;
        }

		public IPolyLine3D BaseLineGeometry { get; set; }
		public bool PrintLabelForMinExtreme { get; set; }
		public bool PrintLabelForMaxExtreme { get; set; }
		public IValueConverter UnitConverter { get; set; }
		public object UnitConverterParameter { get; set; }
		/// <summary>
		///  Gets or sets the offset multiplier which is used if more diagrams should be drawn to avoid
		///  graphical intersections of printed texts.
		/// </summary>
		public double Offset { get; set; }

        /// <summary>
        /// Data scale multiplier
        /// </summary>
        public double Scale { get; set; }

        /// <summary>
        /// is used for joints, length should start in 0.5 (half of the joint)
        /// </summary>
        public IMatrix44 SingleLCS { get; set; }

        /// <summary>
        /// Angle to rotate around the LCS X axis.
        /// </summary>
        public double Rotation { get; set; }

        /// <summary>
        /// Gets coordinates in LCS for the specified X position.
        /// </summary>
        /// <param name="xRelPosition">Relative x position from 0 to total member lenght</param>
        /// <returns>Coordinates system</returns>
		public IMatrix44 GetLCS(double xRelPosition)
		{

			double positionOnSegment = 0;
			int segmentOrder;
			// Returns null when the position falls on no segment of the base line, so callers must
			// handle a missing LCS.
			var segment = GeomOperation.GetSegmentAtPosition(BaseLineGeometry, xRelPosition, out positionOnSegment, out segmentOrder);
			if (segment == null) {
				return null;				
			}
			IMatrix44 matrix = GeomOperation.GetTransformation(segment, positionOnSegment);
			if (SingleLCS != null)
			{
				// We need to make a copy, because we change the origin and rotate around axis X.
				IMatrix44 singleLcs = new Matrix44(SingleLCS);
				// Only the origin comes from the base line; the axes stay those of SingleLCS, so
				// every position shares one orientation.
				singleLcs.Origin = matrix.Origin; 
				singleLcs.Rotate(Rotation, singleLcs.AxisX);
				return singleLcs;
			}
            // The rotation is applied to the matrix returned by GetTransformation, rotating about
            // its own X axis.
            matrix.Rotate(Rotation, matrix.AxisX);
			return matrix;
		}

		public Double GetMaxValue()
		{
			// Throws on an empty Values list, as Max does on an empty sequence.
			return Values.Max(x => x.Value);
		}

		public Double GetMinValue()
		{
			// Throws on an empty Values list, as Min does on an empty sequence.
			return Values.Min(x => x.Value);
		}


		public Guid ContainerID => Guid.Empty;

		public int Id { get; set; }
		public string Name { get => string.Empty; set { } }

		public void Modify()
		{
			
		}

		public void NotifyAllChanges()
		{
		
		}

		/// <summary>
		/// Every diagram compares equal, so sorting keeps no meaningful order among them.
		/// </summary>
		public int CompareTo(object obj)
		{
			return 0;
		}

		public struct ValueOnXPosition
		{
			public double XPos;
			public double Value;
		}
	}
}
