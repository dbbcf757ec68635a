namespace PrideZa.ConnectionCheck.Detailing
{
	/// <summary>
	/// Interface for detaling calculator
	/// </summary>
	public interface IDetailingCalculator
	{
		/// <summary>
		/// Executes detailing checks
		/// </summary>
		void ExecuteChecks();
	}
}
