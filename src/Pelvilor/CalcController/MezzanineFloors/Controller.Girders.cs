/*
 * Sizes mezzanine floor beams and girders and lays out where floor beams connect to a girder.
 * CalculateGirders first ensures the working directory exists, then takes the beam reactions from
 * the floor beam results and adds distortion loads from the side A beams, plus side B when beams
 * sit on both sides. It hands the reactions, the material and the selected beam height to
 * CalculateGirders2. BuildConnectionPoints and BuildConnectionPointsFromData wrap each side's
 * beams and merge beams that meet the girder at about the same point into one shared connection.
 * CalculateFloorBeams checks every candidate profile against the critical combinations.
 */
using CI;
using PrideZa.Diagnostics;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Common;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources;
using PurlinChecks;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SyneLin.ConnectionService.Model;

namespace Pelvilor.CalcController.MezzanineFloors
{
	/// <summary>
	/// Controller for mezzanine floors
	/// </summary>
	public partial class Controller : CalculationController
	{
		/// <summary>
		/// Takes the widest end gap, less 1.25 profile heights, in units of profile height, clamped
		/// to 1..4; e.g. gap 1.0 and Hp 0.2 give (1.0-0.25)/0.2 = 3.75, while gap 0.3 gives 0.25,
		/// raised to 1.
		/// </summary>
		private double CalculateSpanRatio(MezzanineFloorsData data, string selectedBeamName)
		{
			ProfileChars beam = selectedBeamName.GetProfileChars(data.CountryCode);
			return Math.Min(Math.Max((GetMaxBeamSpacing(data) - 1.25 * beam[ProfileChar.Hp]) / beam[ProfileChar.Hp], 1), 4);
		}

		/// <summary>
		/// A is the gap from the girder start to the first beam and C is the gap left after the
		/// last beam. With both sides in use, each gap takes the smaller of the two sides. Example:
		/// girder 6 with distances 0.5, 2, 2 gives A = 0.5 and C = 6 - 4.5 = 1.5, so 1.5 is
		/// returned. BeamsA must not be empty, nor BeamsB when both sides are used.
		/// </summary>
		private static double GetMaxBeamSpacing(MezzanineFloorsData data)
		{
			var firstBeam = data.BeamsA[0];
			var A = firstBeam.DistanceToPrevious;
			double lastB = 0;
			for (int i = 0; i < data.BeamsA.Count; i++)
			{
				var b = data.BeamsA[i];
				lastB += b.DistanceToPrevious;
			}
			double C = data.GirderLength - lastB;

			if (data.FloorStructureType == FloorStructureTypeEnum.BothSides)
			{
				A = Math.Min(A, data.BeamsB[0].DistanceToPrevious);
				lastB = 0;
				for (int i = 0; i < data.BeamsB.Count; i++)
				{
					var b = data.BeamsB[i];
					lastB += b.DistanceToPrevious;
				}
				C = Math.Min(C, data.GirderLength - lastB);
                
            }

			return Math.Max(A, C);
		}

		/// <summary>
		/// Computes the same end gaps as GetMaxBeamSpacing and is valid only when neither gap
		/// exceeds 1.
		/// </summary>
		private static bool HasValidBeamSpacing(MezzanineFloorsData data)
		{
			var A = data.BeamsA[0].DistanceToPrevious;
			double lastB = 0;
			for (int i = 0; i < data.BeamsA.Count; i++)
			{
				var beam = data.BeamsA[i];
				lastB += beam.DistanceToPrevious;
			}
			double C = data.GirderLength - lastB;

			if (data.FloorStructureType == FloorStructureTypeEnum.BothSides)
			{
				A = Math.Min(A, data.BeamsB[0].DistanceToPrevious);
				lastB = 0;
				for (int i = 0; i < data.BeamsB.Count; i++)
				{
					var beam = data.BeamsB[i];
					lastB += beam.DistanceToPrevious;
				}
				C = Math.Min(C, data.GirderLength - lastB);
			}

			if (A > 1 || C > 1)
			{
				return false;
			}

			return true;
		}

		private string GetProfilePillowName(MezzanineFloorsData data)
		{
			return data.ProfilePillowName;
		}

		/// <summary>
		/// A web load acts at the full distance to the main axis; otherwise GirderLoadPosition
		/// scales that distance, e.g. 0.5 with distance 0.1 gives 0.05.
		/// </summary>
		private static double GetGirderLoadPosition(MezzanineFloorsData data, BoltGaugeCalculator.ConnectionBuildInput connectionInput)
		{
			double position;
			if (data.IsGirderLoadPositionWeb)
			{
				position = Calc.GetDistToMainAxis(connectionInput);
			}
			else
			{
				position = data.GirderLoadPosition * Calc.GetDistToMainAxis(connectionInput);
			}

			return position;
		}

		/// <summary>
		/// Connections with a notch use their own maximum mesh size.
		/// </summary>
		private static void ApplyConnectionMeshSize(MezzanineFloorsData data, ConnectionSetup connectionSetup, bool isNotch)
		{
			var maxMeshSize = isNotch ? data.ConnWithNotchMeshMaxSize : data.ConnMeshMaxSize;
			// Sizes below 0.005 are raised to 0.005, e.g. 0.002 becomes 0.005.
			if (maxMeshSize < 0.005)
			{
				maxMeshSize = 0.005;
			}
			connectionSetup.MaxSize = maxMeshSize;

			// Keeps the mesh range valid by lowering MinSize to MaxSize when it is larger.
			if (connectionSetup.MinSize > connectionSetup.MaxSize)
			{
				connectionSetup.MinSize = connectionSetup.MaxSize;
			}
		}

		#region Connection events

		/// <summary>
		/// Sestaví body přípojů stropnic k průvlaku pro stropnice na jedné nebo obou stranách průvlaku
		/// </summary>
		public static List<ConnectionPoint> BuildConnectionPoints(BeamCollection BeamsA, BeamCollection BeamsB, double girderLength, FloorStructureTypeEnum type, List<bool> walls = null)
		{
			// The walls at the girder's ends, two per side (start, end), default none.
			walls = walls ?? new List<bool>();
			// A list passed in with fewer than four entries is padded in place, so the caller's
			// list grows too. Index 0 and 1 serve side A, index 2 and 3 serve side B.
			while (walls.Count < 4)
			{
				walls.Add(false);
			}

			var beams = new List<BeamWrapper>(BeamsA.Count);
			InitializeBeamWrappers(BeamsA.Beams, BeamsA.BeamsGroups, beams, Constants.TOP_FLANGE, girderLength, BeamsA.LoadWidthOfFirstBeam, BeamsA.LoadWidthOfLastBeam, walls[0], walls[1]);

			var sideBBeams = new List<BeamWrapper>(BeamsB.Count);
			// With beams on one side only, side B stays an empty list and the merge sees only side
			// A.
			if (type == FloorStructureTypeEnum.BothSides)
			{
				InitializeBeamWrappers(BeamsB.Beams, BeamsB.BeamsGroups, sideBBeams, Constants.BOTTOM_FLANGE, girderLength, BeamsB.LoadWidthOfFirstBeam, BeamsB.LoadWidthOfLastBeam, walls[2], walls[3]);
			}

			return MergeConnectionPoints(beams, sideBBeams);
		}

		/// <summary>
		/// Does the same as BuildConnectionPoints but reads beams, groups and load widths from the
		/// data model and passes no wall flags.
		/// </summary>
		private static List<ConnectionPoint> BuildConnectionPointsFromData(MezzanineFloorsData data)
		{
			var beams = new List<BeamWrapper>(data.BeamsA.Count);
			InitializeBeamWrappers(data.BeamsA, data.BeamsGroupsA, beams, Constants.TOP_FLANGE, data.GirderLength, data.LoadWidthOfFirstBeamA, data.LoadWidthOfLastBeamA);

			var sideBBeams = new List<BeamWrapper>(data.BeamsB.Count);
			if (data.FloorStructureType == FloorStructureTypeEnum.BothSides)
			{
				InitializeBeamWrappers(data.BeamsB, data.BeamsGroupsB, sideBBeams, Constants.BOTTOM_FLANGE, data.GirderLength, data.LoadWidthOfFirstBeamB, data.LoadWidthOfLastBeamB);
			}

			return MergeConnectionPoints(beams, sideBBeams);
		}

		private static List<ConnectionPoint> MergeConnectionPoints(List<BeamWrapper> beamsA, List<BeamWrapper> beamsB)
		{
			var connectionPoints = new List<ConnectionPoint>();
			// Both sides are sorted together by position. At exactly equal positions the stable
			// OrderBy keeps the side A beam first.
			var allBeams = beamsA.Concat(beamsB).OrderBy(x => x.DistanceToTheFirstBeamFromOrigin).ToArray();
			for (int i = 0; i < allBeams.Length; i++)
			{
				if (i < allBeams.Length - 1)
				{
					var first = allBeams[i].DistanceToTheFirstBeamFromOrigin;
					var next = allBeams[i + 1].DistanceToTheFirstBeamFromOrigin;
					// Two neighbours within SameConnectionTolerance share one connection point,
					// and i++ skips the partner. Only pairs are formed, so a third coincident beam
					// gets its own point. Example: A at 1.0 and 3.0, B at 1.0 and 2.0 gives a pair
					// at 1.0 and singles at 2.0 and 3.0.
					if (first.IsEqual(next, SameConnectionTolerance))
					{
						connectionPoints.Add(new ConnectionPoint(allBeams[i], allBeams[i + 1]));
						i++;
						continue;
					}
				}

				connectionPoints.Add(new ConnectionPoint(allBeams[i]));
			}

			return connectionPoints;
		}

		#endregion

		#region Calculation

		/// <summary>
		/// Calculate the mezzanine floor girders
		/// </summary>
		/// <returns>Girder results</returns>
		public GirdersResults CalculateGirders(MezzanineFloorsData data, ICheckResults beamResults)
		{
			try
			{
				// Any failure to create the directory is rethrown as a localized message naming
				// the path.
				new DirectoryInfo(ProjectWorkingDir).Create();
			}
			catch
			{
				throw new Exception(string.Format(Localization.get_string(5608), ProjectWorkingDir));
			}

			var sw = new Stopwatch();
			sw.Start();

			// beamResults must be a FloorStructureResults. Otherwise the as cast yields null and
			// reading BeamsReactions throws.
			var floorStructureResult = beamResults as FloorStructureResults;

			// Yield strength and modulus come from the M profile table for the country and set the
			// check material.
			DataTools.ReadYieldAndModulus(ProfilesM.GetInstance(data.CountryCode), out double c, out double m);
			var beamMaterial = new ProfileCheckCalculator3(c, m);
			var loadCases = GetCriticalCombinations(data);
			/// bere seznam profulu
			ProfileChars[] profiles = ProfilesM.GetInstance(data.CountryCode).Values.Concat(ProfilesCp.GetInstance(data.CountryCode).Values).ToArray();

			// Copies the reactions into a new list, which the distortion load steps receive for
			// both sides.
			var forceWrappers = floorStructureResult.BeamsReactions.ToList();

			//vypocet reakci zatezujicich jouzy
			CalculateDistortionLoadFromBeam(data.BeamsA, floorStructureResult.BeamsA, profiles, data.FloorBeamLengthA, forceWrappers);

			if (data.FloorStructureType == FloorStructureTypeEnum.BothSides)
			{
				CalculateDistortionLoadFromBeam(data.BeamsB, floorStructureResult.BeamsB, profiles, data.FloorBeamLengthB, forceWrappers);
			}

			// The girder calculation uses the height of the profile selected for the first side A
			// beam.
			var profile = floorStructureResult.BeamsA[0].ProfileResults[floorStructureResult.BeamsA[0].SelectedResultIndex].ProfileResult.ProfileHeight;

			var results = CalculateGirders2(data, profile, forceWrappers, beamMaterial, loadCases);

			sw.Stop();
			return results;
		}

		/// <summary>
		/// Provede výpočet stropnic pro všechny posuzované průřezy
		/// </summary>
		/// <param name="data">Vstupní data</param>
		/// <param name="ideaMaterial">Materiálové charakteristiky pro posouzení</param>
		/// <param name="selectedBeamName">Jméno vybrané stropnice</param>
		/// <param name="distorsionBeamLength"></param>
		/// <param name="criticalComb">Kritické kombinace</param>
		/// <param name="checkSlu"></param>
		/// <returns>Výsledky stropnic</returns>
		private static FloorBeamResults CalculateFloorBeams(MezzanineFloorsData data, ProfileCheckCalculator3 ideaMaterial, string selectedBeamName, double distorsionBeamLength, IList<CombinationCritical> criticalComb, bool checkSlu = true)
		{
			// Builds the combination wrapper once. Every profile shares it, and it also feeds the
			// loading results at the end.
			var criticalCombDownLoad = GetInputParams(data, criticalComb);
			if (data.SelectedModule == MezzanineFloorModule.Support)
			{
				criticalCombDownLoad.MaxSumResultantVertical = 0;
			}

			IEnumerable<KeyValuePair<string, ProfileChars>> beamProfiles;
			// The F and FU profiles join only when the program runs with -extraprofiles and the
			// Floor module is selected. Every other case uses M and Cp.
			if (CommandLineArgs.Contains("-extraprofiles"))
			{
				if (data.SelectedModule == MezzanineFloorModule.Floor)
				{
					beamProfiles = ProfilesM.GetInstance(data.CountryCode)
												  .Concat(ProfilesCp.GetInstance(data.CountryCode))
												  .Concat(ProfilesF.GetInstance(data.CountryCode))
												  .Concat(ProfilesFU.GetInstance(data.CountryCode));
				}
				else
				{
					beamProfiles = ProfilesM.GetInstance(data.CountryCode)
												  .Concat(ProfilesCp.GetInstance(data.CountryCode));
				}
			}
			else
			{
				beamProfiles = ProfilesM.GetInstance(data.CountryCode)
												.Concat(ProfilesCp.GetInstance(data.CountryCode));
			}

			if (data.Notch)
			{

				// A notched beam is checked only in its chosen profile. If no key matches, no
				// profile results are produced. The query stays lazy, so the reactions step at the
				// end enumerates it again with the same filter.
				beamProfiles = beamProfiles.Where(x => x.Key == data.ProfileBeamName);
			}

			var floorBeamResultList = new List<FloorBeamResult>(100);

			double notchedHeight = data.FloorBeamLength;
			double fullHeight = data.FloorBeamLength;
			// Without the ULS check, the full height is 0.14 shorter than the notched height, e.g.
			// 5.0 becomes 4.86.
			if (!checkSlu)
			{
				fullHeight = data.FloorBeamLength - 0.14 /*const compare profiles*/;
			}

			ProfileCheckCalculator3.ShearCheckParameters param = new ProfileCheckCalculator3.ShearCheckParameters();
			// Selected beam names that start with the top flange prefix take side A distortion;
			// any other name takes side B.
			if (selectedBeamName.StartsWith(Constants.TOP_FLANGE))
			{
				param.Distorsion = data.DistorsionBeamA;
			}
			else
			{
				param.Distorsion = data.DistorsionBeamB;
			}

			param.SupportShearCheckProfileHeightOffset = data.Notch ? NotchDistance : 0;

			InputParams criticalCombFireResistanceWrapper = null;
			foreach (var beamProfile in beamProfiles)
			{
				// Each profile gets a fresh calculator, which is disposed after that profile.
				using (var calcController = new MezzanineFloorCalculator(data, data.CountryCode))
				{
					var floorBeamResult = calcController.CalculateFloorBeam(data, ideaMaterial, selectedBeamName, checkSlu, criticalCombDownLoad, notchedHeight, fullHeight, distorsionBeamLength,
																			 param, beamProfile, data.NumberOfStruts);

					floorBeamResultList.Add(floorBeamResult);

					if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
					{
						// The fire check runs on the result just added for this profile, and that
						// result then gets the fire combinations.
						CheckFloorBeam(data, selectedBeamName, checkSlu, ProfilesM.GetInstance(data.CountryCode), ideaMaterial, calcController, beamProfile, floorBeamResultList.LastOrDefault(), distorsionBeamLength, param, data.NumberOfStruts, criticalComb);
						criticalCombFireResistanceWrapper = GetInputParamsFR(data, criticalComb);

						floorBeamResult.ProfileResult.FireResistance.ProfileResult.CombinationCriticalDownLoad = criticalCombFireResistanceWrapper.CombinationCriticalDown;
						floorBeamResult.ProfileResult.FireResistance.ProfileResult.CombinationCriticalUplift = criticalCombFireResistanceWrapper.CombinationCriticalUp;
					}
					floorBeamResult.ProfileResult.CombinationCriticalDownLoad = criticalCombDownLoad.CombinationCriticalDown;
					floorBeamResult.ProfileResult.CombinationCriticalUplift = criticalCombDownLoad.CombinationCriticalUp;
					floorBeamResult.ProfileResult.CombinationCriticalSLS = criticalCombDownLoad.CombinationCriticalSLS;
				}
			}

			// Computes the fire wrapper again after the loop, so it is set even when no profile
			// was checked.
			if (data.FireResistanceData != null)
			{
				if (data.FireResistanceData.FireResistanceType != FireResistanceType.None)
				{
					criticalCombFireResistanceWrapper = GetInputParamsFR(data, criticalComb);
				}
			}

			FloorBeamResults result = new FloorBeamResults();
			result.ProfileResults = floorBeamResultList;
			result.LoadingResults = InputParamsFactory.CreateLoadingResults(criticalCombDownLoad, criticalCombFireResistanceWrapper);
			// Local effects count only when load forces are enabled and at least one acts on the
			// top flange.
			result.LocalEffects = data.LoadForcesEnabled && data.LoadForces.Any(p => p.LocalEffect == LocalEffectPosition.TopFlange);
			result.PurlinStability = data.BeamStabRest;
			result.Reactions.ReactionsLoadCase = BuildLoadCaseReactions(data, beamProfiles.Select(x => x.Value).ToArray(), modelNodeId: null);
			return result;
		}
		#endregion
	}
}
