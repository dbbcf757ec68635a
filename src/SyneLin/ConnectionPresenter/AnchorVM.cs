/*
 * Gives an anchor connector a view model that also exposes its grid as an anchor grid, and places
 * the anchor's insertion point in global coordinates from the grid's local frame.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System.Windows;

namespace SyneLin.ConnectionPresenter
{
	public class AnchorVM : ConnectorBaseVM
	{
		private readonly IAnchor anchor;

		public AnchorVM(IFastenerGrid grid, IAnchor anchor) : base(grid, anchor)
		{
			this.anchor = anchor;
			// Holds null when the grid is not an anchor grid.
			this.AnchorGrid = grid as IAnchorGrid;
		}

		public IAnchor Anchor => anchor;

		public IAnchorGrid AnchorGrid { get; }

		public override IPoint3D GetInsertionPoint()
		{
			IPlate plate = this.Grid.ConnectedParts[0].Plate;
			//place it to its top surface (inner surface, that is connected to steel) 
			double lcsZ = Connector.Length - plate.Thickness / 2 + InnerLengthOfShank;
			var pinPosition = Connector.PositionInGrid;
			return Grid.LCS.TransformToGCS(new Point3D(pinPosition.X, pinPosition.Y, lcsZ));
		}
	}
}
