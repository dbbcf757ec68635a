namespace PrideZa.ConnectionCheck
{
	/// <summary>
	/// Plane point with X and Y coordinates.
	/// </summary>
	public interface IPoint
	{
		/// <summary>
		/// X.
		/// </summary>
		double X { get; set; }

		/// <summary>
		/// Y.
		/// </summary>
		double Y { get; set; }
	}
}
