/*
 * Groups one settings object per operation kind, thirteen in all, from end plates to stiffeners.
 * Each slot is set separately; nothing is assigned when the object is created.
 */
namespace PrideZa.ConDesignProposer.Common.Impl
{
	public class OperationsInfo
	{
		public EndPlate EndPlate { get; set; }

		public ShiftedEndPlate ShiftedEndPlate { get; set; }

		public Stub Stub { get; set; }

		public PlateToPlate PlateToPlate { get; set; }

		public SplicePlate SplicePlate { get; set; }

		public GussetPlate GussetPlate { get; set; }

		public ConnectingPlate ConnectingPlate { get; set; }

		public FinPlate FinPlate { get; set; }

		public Cleat Cleat { get; set; }

		public Anchoring Anchoring { get; set; }

		public Opening Opening { get; set; }

		public GeneralPlate GeneralPlate { get; set; }

		public Stiffener Stiffener { get; set; }
	}
}
