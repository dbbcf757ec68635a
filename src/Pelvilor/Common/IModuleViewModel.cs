/*
 * Contract for a module screen's view model covering project item open and close, save variants,
 * options, notes, country code and combination settings. The generic form adds typed model get and
 * set and the check results. Options and CombinationSettings each come with a Can method to query
 * first.
 */
using CommonServiceLocator;
using Pelvilor.DataModel;

namespace Pelvilor.Common {
	public interface IModuleViewModel {
		IProjectItem ProjectItem { get; }
		bool CanOptions();
		void Close();
		IProjectItem GetProjectItem();
		void Initialize(IServiceLocator serviceLocator);
		void Open(IProjectItem ProjectItem);
		void Options();
		void OnProjectNote();
		bool Save(bool saveAs);
		bool SaveProjectOrFile();
		bool SaveToProject();
		void SetCountryCode(CountryCode countryCode);
		void InitializeViewModel(CountryCode countryCode);
		CountryCode GetCountryCode();

		void CombinationSettings();
		bool CanCombinationSettings();
	}

	public interface IModuleViewModel<T> : IModuleViewModel {
		T GetModel();
		Pelvilor.CalcController.ICheckResults GetResults();
		void SetModel(T value);
	}
}
