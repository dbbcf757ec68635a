/*
 * Turns coefficient vectors into load combination descriptions and reads per-section FEM results
 * for them. CreateUlsSlsCombinations and CreateCriticalCombinations walk a fixed order of load
 * situations: UDP and WUPL first, then the ones enabled by flags and country code. For each
 * situation they build DangerousCombinationUlsSls entries, whose CombiDescr comes from
 * BuildCombiDescription. BuildFemResults takes lists of such ULS and SLS combinations and, through
 * FillFemResults, asks the results provider for every section of a member range, keying the output
 * by each combination's IndexOfCombinationCritical. The static resEnv array is shared by every
 * FillFemResults call.
 */
using System.Linq;
using System;
using CI.StructModel.Loading;
using CI;
using CI.DataModel;
using GALVENO.Results;
using CI.StructModel;
using CI.StructModel.Structure;
using Pelvilor.DataModel.Purlins;
using static System.Linq.Enumerable;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using System.Collections.Generic;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using System.Diagnostics;

namespace PurlinChecks
{
    static class CombinationBuilder
    {
        /// <summary>
        /// Receives the result values of each provider call in FillFemResults through an out
        /// argument; being static, it is shared by every call and holds the output of the most
        /// recent one.
        /// </summary>
        static float[] resEnv = new float[6];

        /// <summary>
        /// Vypočte kombinaci zatížení
        /// </summary>
        /// <param name="cc">Coeficients coefficienty kombinace zatížení</param>
        internal static CombiDescription BuildCombiDescription(IList<float> cc, IList<ILoadCase> loadCases)
        {
            // The capacity of 5 is only a starting size; the rule grows to as many entries as
            // pairs are added below.
            var combi = new CombiDescription { CombiRule = new List<CombiCoefficient>(5) };

            // Pairs coefficient i with load case i and also stores the position i. It stops at the
            // shorter list, so with 3 coefficients and 2 load cases only the first 2 coefficients
            // are used.
            for (int i = 0; i < Math.Min(cc.Count, loadCases.Count); i++)
            {
                combi.CombiRule.Add(new CombiCoefficient(cc[i], i, loadCases[i]));
            }

            return combi;
        }

        internal static string FormatSituationLabel(string projectFolder, LoadSituationType loadSituation)
        {
            // Fills the resource template with the upper-cased project folder as argument 0 and
            // the load situation as argument 1, which string.Format renders through its ToString.
            return string.Format(Ressource.FemResultsFileTemplate, projectFolder.ToUpper(), loadSituation);
        }


        /// <summary>
        /// Because of the Conditional attribute, calls to this method are left out of builds where
        /// DEBUG is not defined, and so is the evaluation of their arguments; the name is set only
        /// in debug builds.
        /// </summary>
        [Conditional("DEBUG")]
        internal static void SetDebugName(CI.DataModel.IModelItem modelItem, string name)
        {
            modelItem.Name = name;
        }

        /// <summary>
        /// naplní výsledky MS
        /// </summary>
        internal static IFemResults BuildFemResults(GALVENO.Services.Common.IServiceInputParam strModel, IFemResultsProvider resProvider, int beginMember, int endMember, IAnalysisModelDescriptor structuralModelDescriptor, IResultsSettings resSettings, IList<DangerousCombination> combosUlsAll, IList<DangerousCombination> combosSlsAll)
        {

            // Member indices are positions in the container's enumeration order, and the range
            // beginMember..endMember is inclusive. For example, 2 and 4 take members 2, 3 and 4,
            // and an index past the end throws.
            var membersStorage = strModel.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
            IList<IMember1D> membersForResults = new List<IMember1D>();

            for (int i = beginMember; i <= endMember; i++)
            {
                membersForResults.Add(membersStorage[i]);
            }

            // Forces collects the ULS results and Deformations the SLS results, each keyed by the
            // combination's IndexOfCombinationCritical, so two combinations with the same index
            // make Dictionary.Add throw.
            var femResults = new FemResults();

            femResults.Forces = new Dictionary<int, IFemCombiResults>(combosUlsAll.Count);
            femResults.Deformations = new Dictionary<int, IFemCombiResults>(combosSlsAll.Count);

            //combinations ULS
            foreach (var combination in combosUlsAll)
            {
                // Each combination gets one FemCombiResults holding a single FemBaysResults, whose
                // DataBay list receives one bay per selected member, in member order.
                var femRes = new FemCombiResults();
                var dictBays = new FemBaysResults();

                //z pohledu funkčnosti kódu je TypeResults nezajímavý, zde zadám pouze 'maximum' (FEM.txt)
                          
                FillFemResults(membersForResults, combination.CombiDescr, dictBays.DataBay, TypeResults.maximum, resProvider);
                femRes.Add(dictBays);

                        femResults.Forces.Add(combination.IndexOfCombinationCritical, femRes);

            }

            //combinations SLS
            foreach (var combination in combosSlsAll)
            {
                var femRes = new FemCombiResults();
                var dictBays = new FemBaysResults();

                // SLS values are requested with TypeResults.minimum, while the ULS loop above uses
                // maximum.
                FillFemResults(membersForResults, combination.CombiDescr, dictBays.DataBay, TypeResults.minimum, resProvider);

                femRes.Add(dictBays);

                femResults.Deformations.Add(combination.IndexOfCombinationCritical, femRes);

            }
            return femResults;
        }

        /// <summary>
        /// Jednorázově načte výsledky konstrukci 
        /// </summary>
        private static void FillFemResults(IList<IMember1D> membersForResults, CombiDescription combi, IList<IFemBayResults> bays, TypeResults type, IFemResultsProvider resProvider)
        {
            // Each member becomes one FemBayResults whose Sections array is sized from the
            // provider's section count; the inner loop fills it slot by slot.
            for (int i = 0; i < membersForResults.Count; i++)
            {
                var member = membersForResults[i];
                FemBayResults dict = new FemBayResults { Sections = new FemSectionResults[resProvider.GetNumSection(member)] }; // z jendoho pruttu načte výsledky všech pro daný sloup jedné kombinace

                for (var index = 0; index < resProvider.GetNumSection(member); index++)
                {
                    IIdentSection storageLocationInfo = null;
                    //vždy se načítají [0 ;1] a dopočítavá se poloha "na prutu" na kterém je zadaný materiál a berou se data z rozsahu [0; délkaPrutu]
                    FEMIdent feIdent = new FEMIdent(true, index);
                    // The section position is always read with TypeResults.maximum, whatever type
                    // is. The provider fills storageLocationInfo through the ref argument, and its
                    // GetDx gives the Dx stored with the section.
                    resProvider.GetDx(TypeResults.maximum, member, feIdent, ref storageLocationInfo);

                    // The combination is passed by ref and the values come back in the static
                    // resEnv field, whose current array is then placed in the section's Values
                    // list.
                    resProvider.GetResultsVal(type, member, feIdent, 0d, ref combi, out resEnv);

                    var femSectionResults = new FemSectionResults
                    {
                        Dx = storageLocationInfo.GetDx(),
                        Values = new List<float[]> { resEnv },
                    };
                    dict.Sections[index] = femSectionResults;

                }
                // Appending to the caller's list leaves DataBay with one entry per member, in the
                // order of membersForResults.
                bays.Add(dict);
            }
      }

       

        /// <summary>
        /// Builds ULS/SLS pairs for each enabled load situation. ulsFromCalc and slsFromCalc supply
        /// the coefficient vectors, each holding one float per load case in loadCases order.
        /// </summary>
        internal static List<IDangerousCombinationUlsSls> CreateUlsSlsCombinations(IList<ILoadCase> loadCases,
            bool loadSituation12Enable, bool doSatisfyUls674AAndBFromUls673, bool hasLoadSituation13,
            CountryCode countryCode, Func<LoadSituationType, IList<float[]>> ulsFromCalc, Func<LoadSituationType, IList<float[]>> slsFromCalc)
        {
            var dangerousCombinations = new List<IDangerousCombinationUlsSls>(10);

            Action<LoadSituationType> addFromCalc = loadSituation =>
           {
               var combisUls = ulsFromCalc(loadSituation);
               var combisSls = slsFromCalc(loadSituation);

               // Marks SLS vectors that are already paired, so the first GetDop call hands out
               // each matching SLS vector at most once.
               bool[] hasBeenUsedSls = new bool[combisSls.Count];

               // Runs for the longer of the two lists. When there are more SLS than ULS vectors,
               // the last ULS vector is reused: with 2 ULS and 4 SLS rows, rows 1, 2 and 3 all use
               // ULS vector 1.
               for (int i = 0; i < Math.Max(combisUls.Count, combisSls.Count); i++)
               {
                   var ulsCombi = combisUls[i >= combisUls.Count ? combisUls.Count - 1 : i];
                   var slsCombi = GetDop(ulsCombi, combisSls, hasBeenUsedSls);
                   if (slsCombi == null)
                   {
                       // If every matching SLS vector is already taken, the search repeats without
                       // the used flags, so a matching vector may be paired again; if nothing
                       // matches at all, slsCombi stays null.
                       slsCombi = GetDop(ulsCombi, combisSls, null);
                   }


                   var dangerousCombinationUls673 =
                       new DangerousCombination()
                       {
                           CombiDescr = BuildCombiDescription(ulsCombi, loadCases),
                           CombinationType = CombinationType.ULS,
                           LoadSituation = loadSituation,
                           Coeffs = ulsCombi
                       };


                   // Char stays null when no SLS vector matches, and the pair then holds only the
                   // ULS combination.
                   DangerousCombination dangerousCombinationSls = null;
                   if (slsCombi != null)
                   {
                       dangerousCombinationSls = new DangerousCombination()
                       {
                           CombiDescr = BuildCombiDescription(slsCombi, loadCases),
                           CombinationType = CombinationType.SLS,
                           LoadSituation = loadSituation,
                           Coeffs = slsCombi
                       };
                   }


               
                    var newCombi = new DangerousCombinationUlsSls()
                    {
                        Uls = dangerousCombinationUls673,
                        Char = dangerousCombinationSls,

                    };

                  
                    dangerousCombinations.Add(newCombi);
                }
           };


            // pořadí ve vstupním seznamu zátěžných stavů je dáno pořadím v ENUM
            addFromCalc(LoadSituationType.UDP);
            addFromCalc(LoadSituationType.WUPL);

            // Fire situations are added only when loadSituation12Enable is set, LoadSituation68
            // only for GB and LoadSituation67 only for Cz. ACEXSF and ACEXSD follow under their
            // own flags, and the returned list keeps this order.
            if (loadSituation12Enable)
            {
                addFromCalc(LoadSituationType.FireUDP);
                addFromCalc(LoadSituationType.FireWUPL);
            }

            if (countryCode == CountryCode.GB)
            {
                addFromCalc(LoadSituationType.LoadSituation68);
            }

            // CHU
            if (countryCode == CountryCode.Cz)
            {
                addFromCalc(LoadSituationType.LoadSituation67);
            }

            if (doSatisfyUls674AAndBFromUls673)
            {
                addFromCalc(LoadSituationType.ACEXSF);
            }

            if (hasLoadSituation13)
            {
                addFromCalc(LoadSituationType.ACEXSD);
            }


            return dangerousCombinations;
        }


        /// <summary>
        /// Rebuilds combinations from precomputed critical combinations. Unlike
        /// CreateUlsSlsCombinations, each entry holds either a ULS or an SLS combination, never
        /// both, and carries the critical combination's Index.
        /// </summary>
        internal static List<IDangerousCombinationUlsSls> CreateCriticalCombinations(IList<ILoadCase> loadCases,
          bool loadSituation12Enable, bool doSatisfyUls674AAndBFromUls673, bool hasLoadSituation13,
          CountryCode countryCode, IList<CombinationCritical> criticalCombinationsList, IDictionary<int,TypeOfLoadCase> dic)
        {
            var dangerousCombinations = new List<IDangerousCombinationUlsSls>(10);

            Action<LoadSituationType> addFromCalc = loadSituation =>
            {
             // Within each situation, all ULS entries are added first and then all SLS entries,
             // each group in the order it has in criticalCombinationsList.
             List<CombinationCritical> combinationUlsCritical = criticalCombinationsList.
                    Where(c => c.LoadSituation == loadSituation && c.CombinationType == CombinationType.ULS).ToList();

                foreach (var combUls in combinationUlsCritical)
                {
                    // For example, if the load cases map to types A, B and C and the critical
                    // combination lists A with 1.35 and C with 1.5, the vector becomes [1.35, 0,
                    // 1.5].
                    float[] ulsCombi = new float[loadCases.Count];

                    int index = 0;

                    // Each load case Id is mapped through dic to a TypeOfLoadCase, and the first
                    // LoadCaseCalc of that type gives the coefficient; load cases with no match
                    // keep 0. An Id missing from dic makes the indexer throw KeyNotFoundException.
                    foreach (var load in loadCases)
                    {
                        var adapterLoadCase = dic[load.Id];

                        LoadCaseCalc calcLoadCase = combUls.LoadCase.FirstOrDefault(c => c.TypeOfLoadCase == adapterLoadCase);

                        if (calcLoadCase != null)
                        {
                            ulsCombi[index] = (float)calcLoadCase.Coeff;
                        }
                       index++;
                    }

                    var dangerousCombinationUls673 =
                        new DangerousCombination()
                        {
                            CombiDescr = BuildCombiDescription(ulsCombi, loadCases),
                            LoadSituation = loadSituation,
                            Coeffs = ulsCombi,
                            IndexOfCombinationCritical = combUls.Index,
                            CombinationType = CombinationType.ULS
                        };

                
                   // The Char side is left null, and IndexOfCombinationCriticalUls repeats the
                   // index also set on the ULS combination.
                   DangerousCombinationUlsSls newCombi = new DangerousCombinationUlsSls()
                    {
                        Char = null,
                        Uls = dangerousCombinationUls673,
                        IndexOfCombinationCriticalUls = combUls.Index,
                    };
                    dangerousCombinations.Add(newCombi);
                }
                   

                List<CombinationCritical> combinationSlsCritical = criticalCombinationsList.
                    Where(c => c.LoadSituation == loadSituation && c.CombinationType == CombinationType.SLS).ToList();

                foreach (var combSls in combinationSlsCritical)
                {
                    float[] slsCombi = new float[loadCases.Count];

                    int index = 0;

                    // Same mapping as for ULS: coefficients by TypeOfLoadCase in loadCases order,
                    // with 0 where the critical combination has no entry for a load case.
                    foreach (var load in loadCases)
                    {
                        var adapterLoadCase = dic[load.Id];

                        LoadCaseCalc calcLoadCase = combSls.LoadCase.FirstOrDefault(c => c.TypeOfLoadCase == adapterLoadCase);

                        if (calcLoadCase != null)
                        {
                            slsCombi[index] = (float)calcLoadCase.Coeff;
                        }
                        index++;
                    }

                    var dangerousCombinationSls673 =
                        new DangerousCombination()
                        {
                            CombiDescr = BuildCombiDescription(slsCombi, loadCases),
                            LoadSituation = loadSituation,
                            Coeffs = slsCombi,
                            IndexOfCombinationCritical = combSls.Index,
                            CombinationType = CombinationType.SLS

                        };

                    // SLS entries mirror the ULS ones, with Uls null and the index stored in
                    // IndexOfCombinationCriticalChar.
                    DangerousCombinationUlsSls newCombi = new DangerousCombinationUlsSls()
                    {
                        Uls = null,
                        Char = dangerousCombinationSls673,
                        IndexOfCombinationCriticalChar = combSls.Index,
                    };
                    dangerousCombinations.Add(newCombi);
                }
            };


            // pořadí ve vstupním seznamu zátěžných stavů je dáno pořadím v ENUM
            addFromCalc(LoadSituationType.UDP);
            addFromCalc(LoadSituationType.WUPL);

            if (loadSituation12Enable)
            {
                addFromCalc(LoadSituationType.FireUDP);
                addFromCalc(LoadSituationType.FireWUPL);
            }

            if (countryCode == CountryCode.GB)
            {
                addFromCalc(LoadSituationType.LoadSituation68);
            }

            // CHU
            if (countryCode == CountryCode.Cz)
            {
                addFromCalc(LoadSituationType.LoadSituation67);
            }

            if (doSatisfyUls674AAndBFromUls673)
            {
                addFromCalc(LoadSituationType.ACEXSF);
            }

            if (hasLoadSituation13)
            {
                addFromCalc(LoadSituationType.ACEXSD);
            }


            return dangerousCombinations;
        }
        /// <summary>
        /// Vrací nevhodnější kombinaci pro kombinaci přijímaní
        /// </summary>
        /// <param name="fromCombinationCfh"></param>
        /// <param name="experimental"></param>
        static float[] GetDop(float[] fromCombinationCfh, IList<float[]> experimental, bool[] hasBeenUsedSls)
        {

            // Returns the first SLS vector, in list order, whose nonzero pattern matches the ULS
            // vector: at every checked position both values must exceed 0.001, or both must equal
            // zero within 1e-10. For ULS [1.35, 0, 1.5], SLS [1.0, 0, 1.0] matches, while [1.0,
            // 0.7, 0] fails at position 1. When hasBeenUsedSls is given, used vectors are skipped
            // and the returned one is marked.
            for (int index = 0; index < experimental.Count; index++)
            {
                var expCfs = experimental[index];

                if (hasBeenUsedSls == null || !hasBeenUsedSls[index])
                {
                    bool shouldBeUsed = true;

                    for (int i = 0; i < fromCombinationCfh.Length; i++)
                    {
                        if (expCfs.Count() < i || expCfs.Length < i)
                        {
                            break;
                        }

                        // A value between 1e-10 and 0.001, or any negative value, fails both
                        // tests, so such a position never counts as matching.
                        if (
                            !((expCfs[i] > 0.001 && fromCombinationCfh[i] > 0.001) ||
                              (expCfs[i].IsEqual(0, 1e-10f) && fromCombinationCfh[i].IsEqual(0, 1e-10f))))
                        {
                            shouldBeUsed = false;
                            break;
                        }
                    }

                    // Reaching here with shouldBeUsed still true means no checked position failed
                    // the test.
                    if (shouldBeUsed)
                    {
                        if (hasBeenUsedSls != null)
                        {
                            hasBeenUsedSls[index] = true;
                        }
                        return expCfs;
                    }


                }
            }
            // If no set matches, null is returned.
            return null;
        }
    }
}
