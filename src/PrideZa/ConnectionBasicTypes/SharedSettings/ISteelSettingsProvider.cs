using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.SharedSettings;

namespace PrideZa.ConnectionBasicTypes.SharedSettings
{
	/// <summary>
	/// Provaider to access the settings
	/// </summary>
	public interface ISteelSettingsProvider
	{
		/// <summary>
		/// Get data of settings
		/// </summary>
		public T Get<T>() where T : Models.Steel;
	}
}
