using CI.Geometry3D;
using SyneLin.Connections.Model;
using SyneLin.ConnectionPresenter.Connection.Interfaces;
using System.Windows;

namespace SyneLin.ConnectionPresenter
{
	public class BoltVM : ConnectorBaseVM, IBoltVM
	{
		private IBolt bolt;

		public BoltVM(IFastenerGrid grid, IBolt bolt) : base(grid, bolt)
		{
			this.bolt = bolt;
		}

		public IBolt Bolt
		{
			get => bolt;
			private set => bolt = value;
		}

		public override IPoint3D GetInsertionPoint()
		{
			// Uses the first connected part's plate; the point sits half a thickness below the
			// grid plane, e.g. -0.01 for a 0.02 plate.
			IPlate plate = this.Grid.ConnectedParts[0].Plate;
			//Let the sketch lie on the face which is closer to the centre of the connection
			double lcsZ = -plate.Thickness * 0.5;
			var pinPosition = Connector.PositionInGrid;
			return Grid.LCS.TransformToGCS(new Point3D(pinPosition.X, pinPosition.Y, lcsZ));
		}
	}
}
