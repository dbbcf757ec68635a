/*
 * Builds the default load combinations and default load cases for a country and structure part by
 * handing off to country-specific factories. InitCombinationsAndLoadCases is the entry point that
 * needs no inputs beyond country and structure. It reads formula, user-combination and altitude
 * settings from the service locator when one is configured, or else uses built-in defaults. It
 * then calls CreateDefault and copies the Slovak flags onto the result. The instance members only
 * forward to static ones, so the interface can be used without state.
 */
using System;
using System.IO;
using System.Collections.Generic;
using CommonServiceLocator;
using Pelvilor.DataModel;
using Pelvilor.Common;
using Pelvilor.Resources;
using PurlinChecks;

namespace Pelvilor.CalcController.Combinations
{    
    public class CombinationGenerator: ICombinationGenerator
    {
        public CombinationGenerator()
        {            
        }

        /// <summary>
        /// Resolves the user-defined combinations file inside the XmlFiles folder under the
        /// application's base directory. It only builds the path and does not check that the file
        /// exists.
        /// </summary>
        public static string GetCombinationFileName()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XmlFiles");
            const string specialFileName = @"UserDefinedCombinations.xml";
            return Path.Combine(folder, specialFileName);
        }

        /// <summary>
        /// Instance wrapper so callers holding an ICombinationGenerator reach the static
        /// CreateDefault.
        /// </summary>
        public CombinationsAndLoadCases CreateDefaultForStructure(CountryCode countryCode, LoadCaseSettings loadCaseSettings, CombinationStructure combinationStructure,
            CombinationsFormula combinationsFormula, bool userCombinations)
        {
            return CombinationGenerator.CreateDefault(countryCode, loadCaseSettings, combinationStructure, combinationsFormula, userCombinations);
        }

        /// <summary>
        /// Creates the default combinations based for a structure parts.
        /// Roof, floor, wall and combination number 
        /// </summary>
        public static CombinationsAndLoadCases CreateDefault(CountryCode countryCode, LoadCaseSettings loadCaseSettings, CombinationStructure combinationStructure,
            CombinationsFormula combinationsFormula, bool userCombinations)
        {
            // The caller's settings object is changed here: its CombinationStructure is
            // overwritten before the country factory builds combinations from it.
            loadCaseSettings.CombinationStructure = combinationStructure;
            CombinationsAndLoadCases result = CombinationFactory.ForCountry(countryCode).BuildCombinations(countryCode, loadCaseSettings, combinationStructure,
                combinationsFormula, userCombinations);
            return result;
        }

        public List<LoadCase> GenerateDefaultLoadCases(CountryCode countryCode, LoadCaseSettings loadCaseSettings)
        {
            return GenerateDefaultLoadCasesP(countryCode, loadCaseSettings);
        }

        public static List<LoadCase> GenerateDefaultLoadCasesP(CountryCode countryCode, LoadCaseSettings loadCaseSettings)
        {
            return LoadCaseGeneratorFabric.GetLoadCaseGenerator(countryCode).GenerateDefaultLoadCases(loadCaseSettings);
        }

        /// <summary>
        /// Does nothing when no service locator is configured or the country already matches the
        /// stored one. Otherwise it resets the default combination formula for the new country.
        /// </summary>
        public static void UpdateCombinationSettings(CountryCode countryCode)
        {
            if (ServiceLocator.IsLocationProviderSet)
            {
                IApplicationSettings settings = ServiceLocator.Current.GetInstance<IApplicationSettings>();
                if (countryCode != settings.CountryCode)
                {
                    settings.SetDefaultCombinationsFormula(countryCode);
                }
            }
        }

        public static CombinationsAndLoadCases InitCombinationsAndLoadCases(CountryCode countryCode, CombinationStructure combinationStructure)
        {
            // These are fallbacks for when no service locator is set: formula EC0 (SK for
            // Slovakia), no user combinations, altitude 400, one-roof building on, psi1-and-psi2
            // off.
            CombinationsFormula combinationsFormula = CombinationsFormula.EC0;

            if (countryCode == CountryCode.SK)
                combinationsFormula = CombinationsFormula.SK;

            bool userCombinations = false;
            double altitude = 400;
            bool bOneRoofBuilding_SK = true;
            bool bPsi1AndPsi2_SK = false;

            if (ServiceLocator.IsLocationProviderSet)
            {
                IApplicationSettings settings = ServiceLocator.Current.GetInstance<IApplicationSettings>();

                altitude = settings.GetAltitude();
                bOneRoofBuilding_SK = settings.OneRoofBuilding_SK;
                bPsi1AndPsi2_SK = settings.Psi1AndPsi2_SK;

                // Only ROOF, WALL and FLOOR read per-part settings. Any other structure keeps the
                // country-default formula and no user combinations, even though altitude and the
                // Slovak flags were taken from settings.
                switch (combinationStructure)
                {
                    case CombinationStructure.ROOF:
                        combinationsFormula = settings.CombinationsFormulaRoof;
                        userCombinations = settings.UserCombinationsRoof;
                        break;

                    case CombinationStructure.WALL:
                        combinationsFormula = settings.CombinationsFormulaWall;
                        userCombinations = settings.UserCombinationsWall;
                        break;

                    case CombinationStructure.FLOOR:
                        combinationsFormula = settings.CombinationsFormulaFloor;
                        userCombinations = settings.UserCombinationsFloor;
                        break;
                }
            }

            LoadCaseSettings loadCaseSettings = new LoadCaseSettings()
            {
                Altitude = altitude,
                OneRoofBuilding_SK = bOneRoofBuilding_SK,
                Psi1AndPsi2_SK = bPsi1AndPsi2_SK,
                CombinationStructure = combinationStructure
            };

            // The freshly built loadCaseSettings is passed in, so the structure assignment inside
            // CreateDefault changes nothing a caller holds.
            CombinationsAndLoadCases res = CombinationGenerator.CreateDefault(countryCode, loadCaseSettings, combinationStructure,
                combinationsFormula, userCombinations);

            // The Slovak flags are copied onto the result so it carries the settings it was built
            // with.
            res.OneRoofBuilding_SK = loadCaseSettings.OneRoofBuilding_SK;
            res.Psi1AndPsi2_SK = loadCaseSettings.Psi1AndPsi2_SK;

            return res;
        }
    }
}
