/*
 * Builds the display geometry of a design member as one polyline made from the span elements of
 * its 1D members. The constructor then gives the drawing an offset at the start when the first
 * connection lies at relative position 0, and at the end when the last one lies at 1, both within
 * 0.005. The connection list must be sorted by position, because only its first and last entries
 * are checked.
 */
using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Structure;
using CI.Common.CheckMember;
using StructuralModelTools;
using GALVENO.Services.Common;
using StructuralModelTools.Creator;
using System.Linq;
using CI;

namespace SyneLin.ConnectionPresenter
{
	public class DesignMemberVM : ModelItemVM
	{
		public DesignMemberVM(IDesignMember designMember, IList<ConnectionPointDescriptor> sortedConnections) : base(designMember)
		{
			//Geometry of DesignMember is created from geometry of every member (we save reference) and
			//are setting offset at begin and end of Point line (OffsetXBegin, OffsetXEnd) if we are in end 
			{
				ISpanElementCreator spanElementCreator = new SpanElementCreator();
				DesignMember = designMember;
				// Members that are not IMember1D contribute no elements.
				Elements = designMember.Members.OfType<IMember1D>().SelectMany(m => spanElementCreator.GetElements(m, true)).ToArray();
				ISegment3D[] segments3D = Elements.Select(e => e.LineSegment).ToArray();
				Geometry = new PolyLine3D(segments3D);
			}

			// A null or empty list leaves both offsets at 0.
			if (sortedConnections != null && sortedConnections.Count > 0)
			{
				if (sortedConnections[0].ConnectionPointPosition.IsZero(0.005))
				{
					OffsetXBegin = CalculateDrawingOffset(designMember, sortedConnections[0].ConnectionPoint);
				}

				if (sortedConnections.Last().ConnectionPointPosition.IsEqual(1, 0.005))
				{
					OffsetXEnd = CalculateDrawingOffset(designMember, sortedConnections.Last().ConnectionPoint);
				}
			}
		}

		private double CalculateDrawingOffset(IDesignMember designMemberToMakeOffset, IConnectionPoint connectionPoint)
		{
			// Candidates are the other design members at this connection point; members without a
			// design member are dropped.
			IEnumerable<IDesignMember> possibleMietMembers = connectionPoint.ConnectedMembers
				.Select(x => x.DesignMember as IDesignMember)
				.Where(x => x != null && x != designMemberToMakeOffset);
			IEnumerable<IDesignMember> bearingMembers = designMemberToMakeOffset
				.GetDesignMembersPossibleToMerge(possibleMietMembers)
				.Where(x => x != designMemberToMakeOffset);

			double offset = 0;

			// Offsets apply only when some other member can merge with this one and the member is
			// longer than 0.05 (length × 2 > 0.1). For example, a member of length 3 gets 0.1,
			// while one of length 0.04 gets 0.
			if (bearingMembers.Any() && new DesignMemberWrapper(designMemberToMakeOffset).Length * 2 > 0.1)
			{
				offset = 100 / 1000d;
			}

			return offset;
		}


		public IPolyLine3D Geometry { get; }

		public IDesignMember DesignMember { get; }

		public IList<IElement1D> Elements { get; }


		public double OffsetXBegin { get; }

		public double OffsetXEnd { get; }

		public class ConnectionPointDescriptor
		{
			public ConnectionPointDescriptor(IConnectionPoint connectionPoint, double connectionPointPosition, double offset1, double offset2)
			{
				ConnectionPoint = connectionPoint;
				ConnectionPointPosition = connectionPointPosition;
				Offset1 = offset1;
				Offset2 = offset2;
			}

			public IConnectionPoint ConnectionPoint { get; }

			public double ConnectionPointPosition { get; }

			public double Offset1 { get; }

			public double Offset2 { get; }
		}
	}
}
