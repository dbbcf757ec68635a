using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pelvilor.Resources.Properties;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using PurlinChecks;

namespace Pelvilor.CalcController.MezzanineFloors
{
	public partial class Controller : CalculationController
	{
		private GirdersResults CalculateGirders2(MezzanineFloorsData mezzanineFloorsData, double floorBeamHeight,
								  List<LoadForceWrapper> loadForces, ProfileCheckCalculator3 profileCheckCalculator, IList<CombinationCritical> combinationCriticalMLS)
		{
			// Progress -1 marks the model-building phase before the per-profile count is known.
			ReportProgress(-1, Pelvilor.Resources.Properties.Resources.BuildingStructModel);

			var token = CancellationToken;

			if (token.IsCancellationRequested)
			{
				// Checked before the FEM loop so a cancelled run does no profile work.
				token.ThrowIfCancellationRequested();
			}

			var allowedValues = GetRequiredHeights(mezzanineFloorsData.CountryCode, floorBeamHeight);

			var profilesForCalculation = ProfilesM.GetInstance(mezzanineFloorsData.CountryCode)
								  .Concat(ProfilesCp.GetInstance(mezzanineFloorsData.CountryCode)).Where(profile => allowedValues.Contains(profile.Value[ProfileChar.St]))
								  .ToArray();

			// Below this floor beam height the fy6000 steel grade is dropped from the candidates.
			if (floorBeamHeight < 0.2025)
			{
				profilesForCalculation = profilesForCalculation.Where(z => z.Key != UsedSteelStrength.fy6000).ToArray();
			}

			// Shallow copy, so the loop can vary the girder profile name without touching the
			// caller's data, but nested objects such as FireResistanceData stay shared.
			var dataCopy = mezzanineFloorsData.ShallowCopy();
			// Beam profile is fixed to the first allowed profile; an empty list after filtering
			// throws here.
			dataCopy.ProfileBeamName = profilesForCalculation[0].Key;


			// Nejdříve provádím předpočítání podle data beam
			var beamFormLoads = PrepareLoadForces(loadForces, mezzanineFloorsData).OrderBy(z => z.SDistance)
										  .ToList();
			var inputParams = GetInputParams(mezzanineFloorsData, combinationCriticalMLS);
			var girdersResults = new GirdersResults
			{
				ProfileResults = new List<GirderResults>(profilesForCalculation.Length)
			};
			girdersResults.PurlinStability = mezzanineFloorsData.BeamStabRest;
			// první smyčka přes všechny profily
			ReportProgress(profilesForCalculation.Length);
			for (int i = 0; i < profilesForCalculation.Length; i++)
			{
				ReportProgress(i, Pelvilor.Resources.Properties.Resources.CalculatingFEM + " " + profilesForCalculation[i].Key + Pelvilor.Resources.Hard.RoundBracketsRight);
				// Cancellation is checked once per profile; a running CalculateGirder is not
				// interrupted.
				if (token.IsCancellationRequested)
				{
					token.ThrowIfCancellationRequested();
				}

				dataCopy.ProfileGirderStructureName = profilesForCalculation[i].Key;
				GirderResults girderResults = null;
				// A new calculator per profile keeps each FEM run independent and is disposed
				// before the next one.
				using (MezzanineFloorCalculator girderCheck = new MezzanineFloorCalculator(mezzanineFloorsData, mezzanineFloorsData.CountryCode))
				{
					girderResults = girderCheck.CalculateGirder(dataCopy, beamFormLoads, inputParams
						, profileCheckCalculator, profilesForCalculation[i].Value);

					// Provedeme prvně rozhodnutí o předávání kombinace nebo stačí kombinace výpočtové
					if (mezzanineFloorsData.FireResistanceData != null &&
						mezzanineFloorsData.FireResistanceData.FireResistanceType != FireResistanceType.None)
					{
						// Fire check receives only the M profile set for Fy and E, even when the
						// current profile comes from the Cp set.
						ApplyFireResistance(dataCopy, beamFormLoads, ProfilesM.GetInstance(mezzanineFloorsData.CountryCode),
																 profileCheckCalculator, girderCheck, profilesForCalculation[i].Value, girderResults, combinationCriticalMLS);

						var inputParamsTE = GetInputParams(mezzanineFloorsData, combinationCriticalMLS);
						// Fire combinations are set after ApplyFireResistance, because that call
						// replaces FireResistance.ProfileResult.
						girderResults.Extreme.FireResistance.ProfileResult.CombinationCriticalDownLoad = inputParamsTE.CombinationCriticalDown;
						girderResults.Extreme.FireResistance.ProfileResult.CombinationCriticalUplift = inputParamsTE.CombinationCriticalUp;
					}

					// Set for every profile, with or without fire protection.
					girderResults.Extreme.CombinationCriticalDownLoad = inputParams.CombinationCriticalDown;
					girderResults.Extreme.CombinationCriticalUplift = inputParams.CombinationCriticalUp;

					girdersResults.ProfileResults.Add(girderResults);
				}
			}

			// Reactions are built once after the loop, with per-profile self-weight entries for
			// every candidate profile.
			girdersResults.Reactions.ReactionsLoadCase =
				BuildLoadCaseReactions(mezzanineFloorsData, profilesForCalculation.Select(x => x.Value).ToArray(), beamFormLoads);

			return girdersResults;
		}

		#region Calculation for FireResistance

		/// <summary>
		/// Metoda pro určení kombinace kritické kombinace zatížení pro návrh požární odolnosti. Podmínkou pro výpočet je definovaná FireResistance.
		/// Na oba dvě kritické kombinace vlivem mezního stavu požární odolnosti se vypočtou vnitřní síly z STATIKA MODULE a znova se provede posouzení
		/// </summary>
		/// <param name="data">Vstupní data pro girders</param>
		/// <param name="forces">Zatížení působící na girders</param>
		/// <param name="profiles">Profily všechny</param>
		/// <param name="profileCheckCalculator">Výpočet pro posouzení profilu</param>
		/// <param name="girderProfilesBeamStabilityCheck">Objekt pro posouzení</param>
		/// <param name="chars">Charakteristické veličiny</param>
		/// <param name="girderResults">Výstupní objekt za posouzení </param>
		private static void ApplyFireResistance(MezzanineFloorsData data, IList<LoadForceWrapper> forces,
			ProfilesM profiles, ProfileCheckCalculator3 profileCheckCalculator, MezzanineFloorCalculator girderProfilesBeamStabilityCheck,
			ProfileChars chars, GirderResults girderResults, IList<CombinationCritical> combinationCriticalMLS)
		{
			var inputParams = GetInputParams(data, combinationCriticalMLS);
			ProfileFireCalculation fireCalculation = new ProfileFireCalculation(new SteelTemperatureCalculator(), profiles.Fy, profiles.E);


			GirderResults girderResultsFireResistanceMin =
				girderProfilesBeamStabilityCheck.CalculateGirder(data, forces, inputParams, profileCheckCalculator, chars);
			var check = data.GirderType == GirderTypeEnum.Doubled;
			FireResistance[] fireResistances = fireCalculation.CalculateAllResistances(chars, new[] { girderResultsFireResistanceMin.Extreme },
				data.FireResistanceData, check, check);

			FireResistanceMethod fireResistanceMethod = data.FireResistanceData.FireResistanceMethod;

			bool avoidCritic = false;
			//Pokud se jedná o tabulkovou metodu, tak kombinace zatížení určím podle toho jestli má požární odolnoust hlavu.
			if (FireResistanceMethod.CriticalTemperature == data.FireResistanceData.FireResistanceMethod)
			{
				avoidCritic = TryApplyFireResistance(
					data, forces, chars, inputParams, fireCalculation);
			}

			// Second run passes the fire calculation as the checker, so these are the fire-state
			// results; the first run above used the normal profile checker.
			GirderResults girderResultsUsedForFireReg =
				girderProfilesBeamStabilityCheck.CalculateGirder(data, forces, inputParams, fireCalculation, chars);

			// Only the first fire resistance is ever taken, even if CalculateAllResistances
			// returns more.
			for (int i = 0; i < fireResistances.Count() && i < 1; i++)
			{
				girderResults.Extreme.FireResistance = fireResistances[i];
				girderResults.FemFireResistance = girderResultsUsedForFireReg.Fem;
				girderResults.UpdateFireResistanceMethod = avoidCritic;

				if (fireResistanceMethod == FireResistanceMethod.CriticalTemperature)
				{
					// In the critical-temperature method the profile result comes from the normal-checker
					// run, and only C4D/C4U are taken from the fire run.
					girderResults.Extreme.FireResistance.ProfileResult = girderResultsFireResistanceMin.Extreme;
					if (data.BeamStabRest.IsSandwichPanel())
					{
						girderResults.Extreme.FireResistance.ProfileResult.C4D = girderResultsUsedForFireReg.Extreme.C4D;
						girderResults.Extreme.FireResistance.ProfileResult.C4U = girderResultsUsedForFireReg.Extreme.C4U;
					}
					else
					{
						// Without a sandwich panel the downward C4 value is zeroed unless
						// avoidCritic restores it below.
						girderResults.Extreme.FireResistance.ProfileResult.C4D = 0;
						girderResults.Extreme.FireResistance.ProfileResult.C4U = girderResultsUsedForFireReg.Extreme.C4U;
					}

					// Propisuju jen v případě, že platí, že nemám horní přídavek
					if (avoidCritic)
					{
						//podepřená horní pásnice
						girderResults.Extreme.FireResistance.ProfileResult.C4D = girderResultsUsedForFireReg.Extreme.C4D; // horní pasnice je vždy podepřena pokud
																										  //není je to spatná konstrukce
					}
				}
				else
				{
					girderResults.Extreme.FireResistance.ProfileResult = girderResultsUsedForFireReg.Extreme;
				}

			}

			// Writes back the method read before the checks, so any change made to it during
			// TryApplyFireResistance or the calculations is undone.
			data.FireResistanceData.FireResistanceMethod = fireResistanceMethod;
		}
		#endregion

		/// <summary>
		/// Statická metoda obohacující reakce o řešení posouvajících sil a momentů
		/// </summary>
		/// <param name="data">Data pro místní sílu</param>
		/// <param name="forces"> Zatížení na jeden girder</param>
		private static void ApplyLoadReactions(List<Reaction3D> reactions3D, MezzanineFloorsData data, List<LoadForceWrapper> forces)
		{
			double rz1 = 0;
			double rz2 = 0;
			foreach (var w in forces)
			{
				// Simply supported beam: the load's share at support 1 is Fz*(L-a)/L. Example:
				// Fz=-10, L=6, a=2 gives rz1Rec=6.67, and rz2 takes the remaining 3.33.
				double rz1Rec =
					-((w.Value * (data.GirderLength - w.SDistance)) / data.GirderLength);
				rz1 += rz1Rec;
				// Support 2 gets the rest of the force, so rz1+rz2 always equals -Fz. Sign is
				// flipped again when added to Rz, so reactions oppose the applied Fz.
				rz2 += -w.Value - rz1Rec;
			}
			// Index 0 and 1 are assumed to be the two end supports; the list from
			// CalculateUniformReactions must hold at least two entries or this throws.
			reactions3D[0].Rz += -rz1;
			reactions3D[1].Rz += -rz2;
		}

		/// <summary>
		/// Metoda pro výpočet reakcí pro jednotlivé zatěžovací stavy
		/// </summary>
		/// <param name="data">Data pro zadání do kalkulačky profilů</param>
		/// <returns>Vrací seznam reakcí</returns>
		private static IList<LoadCasesReaction3D> BuildLoadCaseReactions(MezzanineFloorsData data, IList<ProfileChars> profiles, List<LoadForceWrapper> forces)
		{
			IList<LoadCasesReaction3D> loadCasesReaction3Ds = new List<LoadCasesReaction3D>();
			// Base MLS model uses zero uniform load, leaving self-weight to the per-profile
			// entries.
			var modelMLS = new LoadCasesReaction3D
			{
				NodeReaction3D = Controller.CalculateUniformReactions(data, TypeOfLoadCase.SW, 0, 1, data.GirderLength),
				TypeOfLoadCase = TypeOfLoadCase.SW
			};

			if (profiles != null)
			{
				foreach (ProfileChars profileChar in profiles)
				{
					Reaction3DCrossSection reactionStepCrossSection = new Reaction3DCrossSection
					{
						CrossSectionName = profileChar.Name,
						ModelId = 1,
					};

					// The profile's self weight per length; a doubled girder doubles it.
					var w = InputParamsFactory.GetSelfWeight(profileChar);
					var girderType = data.GirderType == GirderTypeEnum.Doubled ? 2 : 1;

					//Týká se pouze, ani ne tak profilu jako stratní kotvy
					reactionStepCrossSection.NodeReaction3D = Controller.CalculateUniformReactions(data, TypeOfLoadCase.SW, w * girderType, 1, data.GirderLength);

					if (forces != null)
					{
						List<LoadForceWrapper> forcesWrapper = forces.Where(z => z.TypeOfLoadCase == TypeOfLoadCase.SW).ToList();
						// Where never returns null, so this branch always runs when forces is
						// non-null.
						if (forcesWrapper != null)
						{
							ApplyLoadReactions(reactionStepCrossSection.NodeReaction3D, data, forcesWrapper);
						}
					}

					modelMLS.NodeSWReaction3D.Add(reactionStepCrossSection);
				}
			}

			loadCasesReaction3Ds.Add(modelMLS);
			var basicLoadList = MezzanineFloorsData.CalculateSelfWeightAndPermanentLoad(data, false);
			// These load cases stay in the list but with zero uniform load, so they still get
			// entries carrying only their point loads.
			basicLoadList[TypeOfLoadCase.CRM] = 0;
			basicLoadList[TypeOfLoadCase.ContrW] = 0;
			basicLoadList[TypeOfLoadCase.ExpW] = 0;
			basicLoadList[TypeOfLoadCase.ExpQ] = 0;
			basicLoadList[TypeOfLoadCase.ExpI] = 0;

			foreach (KeyValuePair<TypeOfLoadCase, double> basic in basicLoadList)
			{
				LoadCasesReaction3D loadCaseReaction = new LoadCasesReaction3D
				{
					NodeReaction3D = Controller.CalculateUniformReactions(data, basic.Key, basic.Value, 1, data.GirderLength)
				};
				if (forces != null)
				{
					List<LoadForceWrapper> forcesWrapper = forces.Where(z => z.TypeOfLoadCase == basic.Key).ToList();
					if (forcesWrapper != null)
					{
						ApplyLoadReactions(loadCaseReaction.NodeReaction3D, data, forcesWrapper);
					}
				}

				loadCaseReaction.TypeOfLoadCase = basic.Key;
				loadCasesReaction3Ds.Add(loadCaseReaction);
			}

			return loadCasesReaction3Ds;
		}
	}
}
