/*
 * User-level application settings: report and UI languages, user info, country code, project
 * directory and steel material. It also holds a combination formula and a user-combinations switch
 * for each of roof, floor and wall, and several stored altitude values reached through GetAltitude
 * and SetAltitude.
 */
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;

namespace Pelvilor.Common
{
	/// <summary>
	/// Member names are lower-case two-letter language codes, so ToString() yields the culture name
	/// itself, for example "cs".
	/// </summary>
	public enum UICultures
	{
		en,
		cs,
		pl,
		de,
		pt,
		es
	}

	public interface IApplicationSettings
	{
		UICultures ReportCulture { get; set; } // BASE language

		UICultures UICulture { get; set; } // app language

		IUserInfo UserInfo { get; }

		CountryCode CountryCode { get; set; }

		bool PrintEmail { get; }

		// current working directory where the project document is
		// will be saved
		string ProjectDir { get; set; }


		SteelMaterial BrMaterial { get; }

		// Test file stuff
		string SameSpanExcelTestFile { get; }

		string MezzanineExcelTestFile { get; }

		string SideRailsExcelTestFile { get; }

		string CantileverExcelTestFile { get; }

		string UniversalModulExcelTestFile { get; }

		string FacadeUMExcelTestFile { get; }

		string ColumnUMExcelTestFile { get; }

		/// <summary>
		/// Each surface kind keeps its own formula; SetDefaultCombinationsFormula takes a country
		/// code to supply defaults for them.
		/// </summary>
		CombinationsFormula CombinationsFormulaRoof { get; set; }
		CombinationsFormula CombinationsFormulaFloor { get; set; }
		CombinationsFormula CombinationsFormulaWall { get; set; }

		/// <summary>
		/// Same roof, floor and wall split as the formulas; a value of this kind fits the
		/// userCombinations argument of ICombinationGenerator.CreateDefaultForStructure.
		/// </summary>
		bool UserCombinationsRoof { get; set; }
		bool UserCombinationsFloor { get; set; }
		bool UserCombinationsWall { get; set; }

		double AltitudeCEN { get; set; }

		double AltitudeSK { get; set; }

		double AltitudeCZ { get; set; }

		double AltitudePl { get; set; }

		double GetAltitude();

		void SetAltitude(double altitude);

		void SetDefaultCombinationsFormula(CountryCode countryCode);

		// For SK only
		bool OneRoofBuilding_SK { get; set; }

		bool Psi1AndPsi2_SK { get; set; }
	}
}
