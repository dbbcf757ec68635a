/*
 * Holds a weld node that got no RBE3 weights, together with its plate, that plate's uncoiled parts
 * and the link type to create, so AddRbe3Links can link it afterwards through LinkArcs.
 */
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace AnalysisModelCreator
{
	public class LinkArcSegnent
	{
		public IPoint3D SegPoint { get; set; }

		public IList<IPlate> UncoiledPlates { get; set; }

		public IPlate PlateArea { get; set; }

		public LinkTypeEnum LinkType { get; set; }

		public LinkArcSegnent(IPoint3D segPoint,IList<IPlate> uncoiledPlates, IPlate plateArea, LinkTypeEnum linkType)
		{
			SegPoint = segPoint;
			UncoiledPlates = uncoiledPlates;
			PlateArea = plateArea;
			LinkType = linkType;
		}

		public enum LinkTypeEnum
		{
			Mpc,
			Rbe3,
			rigidLink
		}
	}
}
