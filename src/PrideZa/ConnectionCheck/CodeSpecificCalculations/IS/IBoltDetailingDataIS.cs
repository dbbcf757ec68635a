namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.IS
{
	/// <summary>
	/// Bolt detailing data according to IS.
	/// </summary>
	public interface IBoltDetailingDataIS
	{
		/// <summary>
		/// Gets the grip length which is a distance from half thickness of the head of one bolt to half thickness of the nut of the second as shown in the picture.
		/// </summary>
		double GripLength { get; }
	}
}
