/*
 * Checks an eaves beam profile and returns one ProfileResult holding its down, uplift and
 * deflection results. CalculateProfileResults builds up to four sets of section forces: the
 * governing down load, a snow drift case, and two accidental snow cases. Each set goes through
 * section checks and a stability check, and the highest stability ratio is kept. An uplift check
 * and three deflections follow. The constructor writes defaults into the shared EavesData, so it
 * must run before any check. The static helpers fill stability load data from fixed coefficient
 * tables chosen by span count, and getInputParams passes that data to the calculator's biaxial
 * interaction.
 */
namespace PurlinChecks
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CI;
	using Pelvilor.CalcController.Checks;
	using Pelvilor.Common.Helpers;
	using Pelvilor.DataModel;
	using Pelvilor.DataModel.Profiles;
	using Pelvilor.DataModel.Purlins;

	/// <summary>
	/// Eaves check built on ProfileCheckBase. The profile catalogue goes to the base class, and the
	/// eaves input is kept for every method below.
	/// </summary>
	internal sealed class EavesProfileCheck : ProfileCheckBase
	{
		/// <summary>
		/// Input shared by all methods. The constructor changes this object in place, so the caller
		/// that supplied it sees those changes too.
		/// </summary>
		private readonly EavesData talvedexInput;

		public EavesProfileCheck(EavesData talvedexInput, IProfiles profiles) : base(profiles)
		{
			this.talvedexInput = talvedexInput;

			// Later code reads CalculationSettings with no null test: the slenderness limits,
			// Distorsion, SimpleButtBeam and C1i to C3i. A missing settings object is therefore
			// replaced by the default here.
			if (talvedexInput.CalculationSettings == null)
			{
				talvedexInput.CalculationSettings = EavesCalculationSettings.Default;
			}

			// The normal force on the shared input is set to zero. Every SetNormalForce and
			// CalculateCompositeResistance call below reads it, so all checks run with zero axial
			// force whatever the caller supplied.
			talvedexInput.NormalForce = 0;
		}

		/// <summary>
		/// ip supplies the loads used for the extra moment terms and ipLimit supplies the governing
		/// loads. i is passed on as the span count to section force creation, buckling parameters
		/// and the stability tables. When isDisplacementOnly is true, every combination comparison
		/// is bypassed and both gravity and uplift loads are taken from ip.
		/// </summary>
		internal ProfileResult[] CalculateProfileResults(
			ProfileCheckCalculator3 calculator,
			bool isDisplacementOnly,
			InputParamsEaves ip,
			InputParamsEaves ipLimit,
			ProfileChars profile,
			int i)
		{
			// The beam length is the span for every force distribution, the slenderness test and
			// the deflection formula.
			var distance = talvedexInput.BeamLength;
			var limitValue = profile.Values[6];
			var heightValue = profile.Values[15];

			var position = CheckKeys.ComputeSpanFactor(heightValue, distance, 1);
			var res = CreateProfileResult(profile,
				i,
				limitValue,
				heightValue,
				position,
				distance,
				talvedexInput.Centres,
				ip,
				TextResources.GetText(4568));

			// Slenderness gate. If the span against limitValue falls outside the lower and upper
			// limits in the settings, the result is set by SetResultsTo10 and returned before any
			// load is computed.
			if (IsOutOfRange(distance, limitValue,
				    talvedexInput.CalculationSettings.SlendernessLimLower[0],
				    talvedexInput.CalculationSettings.SlendernessLimUpper))
			{
				res.SetResultsTo10();
				return new[] { res };
			}

			// Both moment terms start at zero. Each picks up ip's gravity or uplift load only when
			// ip's combination matches the governing one in ipLimit. MathHelper.MaxAbs of the two
			// then sizes the extra distribution M.
			var MxEd = 0.0;
			var MzEd = 0.0;
			if (isDisplacementOnly || InputParamsFactory.IsSameCombination(ipLimit.CombinationCriticalDownLoad, ip.CombinationCriticalDownLoad))
			{
				MxEd = InputParamsFactory.GetGravityLoad(ip, ProfileChars.Empty);
			}

			if (isDisplacementOnly || InputParamsFactory.IsSameCombination(ipLimit.CombinationCriticalDownLoad, ip.CombinationCriticalUplift))
			{
				MzEd = InputParamsFactory.GetUpliftLoad(ip, ProfileChars.Empty);
			}

			var maxAbsMoment = MathHelper.MaxAbs(MxEd, MzEd);

			// M is zipped with the beam forces below. Zip stops at the shorter sequence, so the
			// combined array is never longer than either input.
			var M = ProfileCheckCalculator3.CreateSectionForces(TalvedexSystem.Eaves, maxAbsMoment, distance, i, 0.0);

			// The ip calls above pass ProfileChars.Empty, but this call passes the real profile,
			// so the profile's own data enters the governing down load.
			var load = InputParamsFactory.GetGravityLoad(ipLimit, profile);

			// Up to four force sets are built: basic, drift, accidental 1 and accidental 2. Any
			// set left null is skipped by the state loop.
			ColumnForceInput forces = null;
			ColumnForceInput forcesDrift = null;
			ColumnForceInput forcesDriftAcc1 = null;
			ColumnForceInput forcesDriftAcc2 = null;

			var forces3D = SectionForces3DHelper.SetNormalForce(
				getBeamForces(load, distance).Zip(M, (s1, s2) => SectionForces3DHelper.Combine(s1, s2)).ToArray(),
				talvedexInput.NormalForce);

			forces = new ColumnForceInput
			{
				Forces = forces3D,
				IsDrift = false,
				Load = load,
				GravityLoad = MxEd,
				UpliftLoad = MzEd
			};

			// Partial loads as (F, F1, F2, Length). The drift branch appends to this list, and
			// each accidental branch clears it first, so entries from an earlier branch never
			// reach a later one.
			var loads = new List<(double F, double F1, double F2, double Length)>();

			if (talvedexInput.IsSnowDrifts)
			{
				IList<SectionForces> driftForces = new List<SectionForces>();
				if (ipLimit.CombiDownloadDesignSpecialNew != null)
				{
					var driftLength = talvedexInput.SnowDrifts.Length;
					var snowLoad = talvedexInput.RoofLoad.SnowLoad;
					// When the drift is longer than the beam, the drift length is clipped to the
					// beam length. snowLoad is then re-derived by MathHelper.Interpolate from the
					// points (0, peak) and (drift length, base snow load), evaluated at the beam
					// length.
					if (talvedexInput.SnowDrifts.Length > talvedexInput.BeamLength)
					{
						driftLength = talvedexInput.BeamLength;
						snowLoad = MathHelper.Interpolate(0.0, talvedexInput.SnowDrifts.Value, talvedexInput.SnowDrifts.Length, snowLoad, driftLength);
					}

					var hasDrifts = false;
					var hasDrifts1 = false;
					var drift1 = ipLimit.CombiDownloadDesignSpecialNew.LoadCase.FirstOrDefault(x => x.TypeOfLoadCase == TypeOfLoadCase.SN1);
					var coefficients = talvedexInput.GetLoadCaseCoefficients(null);
					// A drift case counts only if the governing special combination holds it with
					// a non-zero coefficient (tolerance 1e-10) and the input's coefficient map
					// also contains it. This is what lets the later First calls for SN1 and SN2
					// find their entry.
					if (drift1 != null && !Extension.IsEqual(drift1.Coeff, 0.0, 1e-10) &&
					    coefficients.ContainsKey(TypeOfLoadCase.SN1))
					{
						hasDrifts1 = true;
					}

					var hasDrifts2 = false;
					var drift2 = ipLimit.CombiDownloadDesignSpecialNew.LoadCase.FirstOrDefault(x => x.TypeOfLoadCase == TypeOfLoadCase.SN2);
					if (drift2 != null && !Extension.IsEqual(drift2.Coeff, 0.0, 1e-10) &&
					    coefficients.ContainsKey(TypeOfLoadCase.SN2))
					{
						hasDrifts2 = true;
					}

					hasDrifts = hasDrifts1 | hasDrifts2;
					// Drift forces are built only when some drift case counts and
					// Extension.IsEqual, with tolerance 4.0, does not treat the peak-over-base
					// excess as zero. Otherwise forcesDrift stays null.
					if (!Extension.IsEqual(talvedexInput.SnowDrifts.Value - snowLoad, 0.0, 4.0) && hasDrifts)
					{
						var profileWeight = InputParamsFactory.GetSelfWeight(profile);
						// First throws InvalidOperationException unless the combination holds an
						// SW load case. The self weight is scaled by that case's coefficient.
						var driftLoad = ipLimit.QddSpecial + profileWeight *
							ipLimit.CombiDownloadDesignSpecialNew.LoadCase.First(x => x.TypeOfLoadCase == TypeOfLoadCase.SW).Coeff;
						if (hasDrifts1)
						{
							// Each partial load is half the snow excess times the centres spacing
							// times the case coefficient, spread over the drift length. For
							// example, an excess of 2.0, centres of 1.2 and a coefficient of 1.5
							// give 2.0 × 1.2 × 0.5 × 1.5 = 1.8.
							loads.Add((
								(talvedexInput.SnowDrifts.Value - snowLoad) * talvedexInput.Centres * 0.5 *
								ipLimit.CombiDownloadDesignSpecialNew.LoadCase.First(x => x.TypeOfLoadCase == TypeOfLoadCase.SN1).Coeff,
								0.0, 0.0, driftLength));
						}

						if (hasDrifts2)
						{
							loads.Add((
								(talvedexInput.SnowDrifts.Value - snowLoad) * talvedexInput.Centres * 0.5 *
								ipLimit.CombiDownloadDesignSpecialNew.LoadCase.First(x => x.TypeOfLoadCase == TypeOfLoadCase.SN2).Coeff,
								0.0, 0.0, driftLength));
						}

						// Section forces for the uniform drift load plus the partial loads along
						// the whole beam.
						Extension.AddRange(driftForces,
							ProfileCheckCalculator3.BuildSectionForcesFromLoads(driftLoad, loads, null, talvedexInput.BeamLength, 0));

						// Only the sections with extreme shear and extreme moment are kept. The
						// four candidates are de-duplicated by SectionId and sorted, so one to
						// four remain; for example, max shear and min moment at the same section
						// leave three.
						SectionForces minShear, maxShear;
						Extension.MinMaxByOrDefault(driftForces, x => x.V, out minShear, out maxShear);
						SectionForces minMoment, maxMoment;
						Extension.MinMaxByOrDefault(driftForces, x => x.M, out minMoment, out maxMoment);

						var sortedForces = Extension.Distinct(new[] { minShear, maxShear, minMoment, maxMoment },
								(s1, s2) => s1.SectionId == s2.SectionId)
							.OrderBy(x => x.SectionId)
							.ToArray();
						// The extreme sections are paired with M by position, not by SectionId.
						var driftForces3D = SectionForces3DHelper.SetNormalForce(
							sortedForces.Zip(M, (s1, s2) => SectionForces3DHelper.Combine(s1, s2)).ToArray(),
							talvedexInput.NormalForce);

						forcesDrift = new ColumnForceInput
						{
							Forces = driftForces3D,
							IsDrift = true,
							Load = driftLoad,
							GravityLoad = MxEd,
							UpliftLoad = MzEd
						};
					}
				}
			}

			// The first accidental case needs the eaves data to allow it and its flag to be set.
			// It is skipped entirely for a ProfileFireCalculation.
			if (Pelvilor.CalcController.Purlins.EavesDataTools.CanBeAccidental1(talvedexInput) && talvedexInput.IsSnowLoadAcc1 && !(calculator is ProfileFireCalculation))
			{
				if (ipLimit.CombiDownloadDesignAcc1New != null)
				{
					loads.Clear();
					var driftLength = talvedexInput.SnowDriftsAcc1.Length;
					var snowLoad = talvedexInput.SnowLoadAcc1;
					var profileWeight = InputParamsFactory.GetSelfWeight(profile);
					// The accidental load is QddAcc1 plus self weight times the SW coefficient,
					// and First again needs an SW entry.
					var accLoad = ipLimit.QddAcc1 + profileWeight *
						ipLimit.CombiDownloadDesignAcc1New.LoadCase.First(x => x.TypeOfLoadCase == TypeOfLoadCase.SW).Coeff;
					if (talvedexInput.SnowDriftsAcc1.Length > talvedexInput.BeamLength)
					{
						driftLength = talvedexInput.BeamLength;
						snowLoad = MathHelper.Interpolate(0.0, talvedexInput.SnowDriftsAcc1.Value, talvedexInput.SnowDriftsAcc1.Length, snowLoad, driftLength);
					}

					// If the excess counts as zero or accidental drifts are off, the forces come
					// from the uniform accLoad through getBeamForces. The else branch builds them
					// from the uniform load plus the partial SAd1 load.
					if (Extension.IsEqual(talvedexInput.SnowDriftsAcc1.Value - snowLoad, 0.0, 4.0) || !talvedexInput.IsSnowDriftsAcc1)
					{
						loads.Add((
							(talvedexInput.SnowDriftsAcc1.Value - snowLoad) * talvedexInput.Centres * 0.5 *
							ipLimit.CombiDownloadDesignAcc1New.LoadCase.First(x => x.TypeOfLoadCase == TypeOfLoadCase.SAd1).Coeff,
							0.0, 0.0, driftLength));

						// The moment terms are recomputed from ip's accidental loads, overwriting
						// the basic-case values. The uplift section later resets them itself.
						MxEd = 0.0;
						MzEd = 0.0;
						if (isDisplacementOnly || InputParamsFactory.IsSameCombination(ipLimit.CombiDownloadDesignAcc1New, ip.CombiDownloadDesignAcc1New))
						{
							MxEd = ip.QddAcc1;
						}

						if (isDisplacementOnly || InputParamsFactory.IsSameCombination(ipLimit.CombiUpliftDesignAcc1New, ip.CombiUpliftDesignAcc1New))
						{
							MzEd = ip.QudAcc1;
						}

						maxAbsMoment = MathHelper.MaxAbs(MxEd, MzEd);
						var accForces = ProfileCheckCalculator3.CreateSectionForces(TalvedexSystem.Eaves, maxAbsMoment, distance, i, 0.0);
						var accForces3D = SectionForces3DHelper.SetNormalForce(
							getBeamForces(accLoad, distance).Zip(accForces, (s1, s2) => SectionForces3DHelper.Combine(s1, s2)).ToArray(),
							talvedexInput.NormalForce);

						forcesDriftAcc1 = new ColumnForceInput
						{
							Forces = accForces3D,
							IsDrift = true,
							Load = accLoad,
							GravityLoad = MxEd,
							UpliftLoad = MzEd
						};
					}
					else
					{
						// This mirrors the drift reduction: extreme shear and moment sections are
						// de-duplicated, sorted and zipped with the accidental moment forces.
						var accDriftForces = new List<SectionForces>();
						loads.Add((
							(talvedexInput.SnowDriftsAcc1.Value - snowLoad) * talvedexInput.Centres * 0.5 *
							ipLimit.CombiDownloadDesignAcc1New.LoadCase.First(x => x.TypeOfLoadCase == TypeOfLoadCase.SAd1).Coeff,
							0.0, 0.0, driftLength));
						Extension.AddRange(accDriftForces,
							ProfileCheckCalculator3.BuildSectionForcesFromLoads(accLoad, loads, null, talvedexInput.BeamLength, 0));

						SectionForces minShear, maxShear;
						Extension.MinMaxByOrDefault(accDriftForces, x => x.V, out minShear, out maxShear);
						SectionForces minMoment, maxMoment;
						Extension.MinMaxByOrDefault(accDriftForces, x => x.M, out minMoment, out maxMoment);

						var sortedForces = Extension.Distinct(new[] { minShear, maxShear, minMoment, maxMoment },
								(s1, s2) => s1.SectionId == s2.SectionId)
							.OrderBy(x => x.SectionId)
							.ToArray();

						MxEd = 0.0;
						MzEd = 0.0;
						if (isDisplacementOnly || InputParamsFactory.IsSameCombination(ipLimit.CombiDownloadDesignAcc1New, ip.CombiDownloadDesignAcc1New))
						{
							MxEd = ip.QddAcc1;
						}

						if (isDisplacementOnly || InputParamsFactory.IsSameCombination(ipLimit.CombiUpliftDesignAcc1New, ip.CombiUpliftDesignAcc1New))
						{
							MzEd = ip.QudAcc1;
						}

						maxAbsMoment = MathHelper.MaxAbs(MxEd, MzEd);
						var accForces = ProfileCheckCalculator3.CreateSectionForces(TalvedexSystem.Eaves, maxAbsMoment, distance, i, 0.0);
						var accForces3D = SectionForces3DHelper.SetNormalForce(
							sortedForces.Zip(accForces, (s1, s2) => SectionForces3DHelper.Combine(s1, s2)).ToArray(),
							talvedexInput.NormalForce);

						forcesDriftAcc1 = new ColumnForceInput
						{
							Forces = accForces3D,
							IsDrift = true,
							Load = accLoad,
							GravityLoad = MxEd,
							UpliftLoad = MzEd
						};
					}
				}
			}

			// Accidental case 2 mirrors case 1, with two differences. It also needs SnowData with
			// its own acc2 flag and a non-null acc2 combination in the same test. It has no
			// fire-calculation exclusion.
			if (Pelvilor.CalcController.Purlins.EavesDataTools.CanBeAccidental2(talvedexInput) && talvedexInput.IsSnowLoadAcc2 && talvedexInput.SnowData != null &&
			    talvedexInput.SnowData.IsSnowLoadAcc2 && ipLimit.CombiDownloadDesignAcc2New != null)
			{
				loads.Clear();
				var driftLength = talvedexInput.SnowDriftsAcc2.Length;
				var snowLoad = talvedexInput.SnowLoadAcc2;
				var profileWeight = InputParamsFactory.GetSelfWeight(profile);
				var accLoad = ipLimit.QddAcc2 + profileWeight *
					ipLimit.CombiDownloadDesignAcc2New.LoadCase.First(x => x.TypeOfLoadCase == TypeOfLoadCase.SW).Coeff;
				if (talvedexInput.SnowDriftsAcc2.Length > talvedexInput.BeamLength)
				{
					driftLength = talvedexInput.BeamLength;
					snowLoad = MathHelper.Interpolate(0.0, talvedexInput.SnowDriftsAcc2.Value, talvedexInput.SnowDriftsAcc2.Length, snowLoad, driftLength);
				}

				// As in case 1, the uniform path is used when the excess counts as zero or acc2
				// drifts are off.
				if (Extension.IsEqual(talvedexInput.SnowDriftsAcc2.Value - snowLoad, 0.0, 4.0) || !talvedexInput.IsSnowDriftsAcc2)
				{
					loads.Add((
						(talvedexInput.SnowDriftsAcc2.Value - snowLoad) * talvedexInput.Centres * 0.5 *
						ipLimit.CombiDownloadDesignAcc2New.LoadCase.First(x => x.TypeOfLoadCase == TypeOfLoadCase.SAd2).Coeff,
						0.0, 0.0, driftLength));

					MxEd = 0.0;
					MzEd = 0.0;
					if (isDisplacementOnly || InputParamsFactory.IsSameCombination(ipLimit.CombiDownloadDesignAcc2New, ip.CombiDownloadDesignAcc2New))
					{
						MxEd = ip.QddAcc2;
					}

					if (isDisplacementOnly || InputParamsFactory.IsSameCombination(ipLimit.CombiUpliftDesignAcc2New, ip.CombiUpliftDesignAcc2New))
					{
						MzEd = ip.QudAcc2;
					}

					maxAbsMoment = MathHelper.MaxAbs(MxEd, MzEd);
					var accForces = ProfileCheckCalculator3.CreateSectionForces(TalvedexSystem.Eaves, maxAbsMoment, distance, i, 0.0);
					var accForces3D = SectionForces3DHelper.SetNormalForce(
						getBeamForces(accLoad, distance).Zip(accForces, (s1, s2) => SectionForces3DHelper.Combine(s1, s2)).ToArray(),
						talvedexInput.NormalForce);

					forcesDriftAcc2 = new ColumnForceInput
					{
						Forces = accForces3D,
						IsDrift = true,
						Load = accLoad,
						GravityLoad = MxEd,
						UpliftLoad = MzEd
					};
				}
				else
				{
					// The else path builds acc2 forces from the uniform load plus the partial SAd2
					// load, reduced to the extreme sections.
					var accDriftForces = new List<SectionForces>();
					loads.Add((
						(talvedexInput.SnowDriftsAcc2.Value - snowLoad) * talvedexInput.Centres * 0.5 *
						ipLimit.CombiDownloadDesignAcc2New.LoadCase.First(x => x.TypeOfLoadCase == TypeOfLoadCase.SAd2).Coeff,
						0.0, 0.0, driftLength));
					Extension.AddRange(accDriftForces,
						ProfileCheckCalculator3.BuildSectionForcesFromLoads(accLoad, loads, null, talvedexInput.BeamLength, 0));

					SectionForces minShear, maxShear;
					Extension.MinMaxByOrDefault(accDriftForces, x => x.V, out minShear, out maxShear);
					SectionForces minMoment, maxMoment;
					Extension.MinMaxByOrDefault(accDriftForces, x => x.M, out minMoment, out maxMoment);

					var sortedForces = Extension.Distinct(new[] { minShear, maxShear, minMoment, maxMoment },
							(s1, s2) => s1.SectionId == s2.SectionId)
						.OrderBy(x => x.SectionId)
						.ToArray();

					MxEd = 0.0;
					MzEd = 0.0;
					if (isDisplacementOnly || InputParamsFactory.IsSameCombination(ipLimit.CombiDownloadDesignAcc2New, ip.CombiDownloadDesignAcc2New))
					{
						MxEd = ip.QddAcc2;
					}

					if (isDisplacementOnly || InputParamsFactory.IsSameCombination(ipLimit.CombiUpliftDesignAcc2New, ip.CombiUpliftDesignAcc2New))
					{
						MzEd = ip.QudAcc2;
					}

					maxAbsMoment = MathHelper.MaxAbs(MxEd, MzEd);
					var accForces = ProfileCheckCalculator3.CreateSectionForces(TalvedexSystem.Eaves, maxAbsMoment, distance, i, 0.0);
					var accForces3D = SectionForces3DHelper.SetNormalForce(
						sortedForces.Zip(accForces, (s1, s2) => SectionForces3DHelper.Combine(s1, s2)).ToArray(),
						talvedexInput.NormalForce);

					forcesDriftAcc2 = new ColumnForceInput
					{
						Forces = accForces3D,
						IsDrift = true,
						Load = accLoad,
						GravityLoad = MxEd,
						UpliftLoad = MzEd
					};
				}
			}

			// checks collects the section checks of every force set that ran. maxRatio keeps the
			// largest stability ratio and stays 0 if none ran.
			IList<Calibration> checks = new List<Calibration>();
			var maxRatio = 0.0;
			var stabilityRestriction = talvedexInput.PurlinStability;
			double? restraintTop = null;
			double? restraintBottom = null;
			// ApplySandwichPanel may change stabilityRestriction and fill restraintTop and
			// restraintBottom through ref. Those values decide which stability path runs below and
			// which restraint is passed.
			ApplySandwichPanel(calculator, profile, res, talvedexInput.SandwichPanelDataPUR, talvedexInput.SandwichPanelDataMW,
				talvedexInput.BeamLength, false, false, ref stabilityRestriction, ref restraintTop, ref restraintBottom);

			// States 0 to 3 map to basic, drift, accidental 1 and accidental 2. Every state is
			// skipped when all three governing down combinations are null.
			for (var state = 0; state < 4; state++)
			{
				if (ipLimit.CombinationCriticalDownLoad == null && ipLimit.CombiDownloadDesignAcc1New == null && ipLimit.CombiDownloadDesignAcc2New == null)
				{
					continue;
				}

				ColumnForceInput forceInput = null;
				switch (state)
				{
					case 0:
						forceInput = forces;
						break;
					case 1:
						forceInput = forcesDrift;
						break;
					case 2:
						forceInput = forcesDriftAcc1;
						break;
					case 3:
						forceInput = forcesDriftAcc2;
						break;
				}

				// Null or empty force sets are skipped. Without the Any test, Max below would
				// throw on an empty sequence.
				if (forceInput != null && forceInput.Forces.Any())
				{
					Extension.AddRange(checks, calculator.CalculateSectionChecks3D(forceInput.Forces, profile,
						talvedexInput.CalculationSettings.Distorsion, false, talvedexInput.CladdingType == WallCladdingType.Sheeting));
					var maxMy = forceInput.Forces.Max(x => Math.Abs(x.My));
					var maxMz = forceInput.Forces.Max(x => Math.Abs(x.Mz));
					var buckling = new ProfileCheckCalculator3.BucklingParameters
					{
						SpanCount = i,
						Length = distance,
						Eta = CheckKeys.GetStiffnessCoefficients,
						Distorsion = talvedexInput.CalculationSettings.Distorsion,
						IsMzrdEff = talvedexInput.CladdingType == WallCladdingType.Sheeting
					};

					var ratio = 0.0;
					// With no restriction, the composite resistance is checked for down load using
					// restraintTop. Otherwise the coefficient-table path runs. For drift sets that
					// path receives the largest |My| as top-flange force, which replaces the
					// rafter load data.
					if (stabilityRestriction == StabilityRestriction.None)
					{
						ratio = calculator.CalculateCompositeResistance(profile, buckling, forceInput.Load, talvedexInput.NormalForce,
							maxMy, maxMz, false, restraintTop, true, false, ProfileCheckCalculator3.EndCondition.Reduced);
					}
					else
					{
						double? topFlangeForce = null;
						if (forceInput.IsDrift)
						{
							topFlangeForce = maxMy;
						}

						ratio = getInputParams(calculator, talvedexInput, profile, forceInput.GravityLoad, forceInput.UpliftLoad,
							forceInput.Load, false, i, topFlangeForce);
					}

					if (ratio > maxRatio)
					{
						maxRatio = ratio;
					}
				}
			}

			// Down results are written from all collected checks and the largest ratio.
			FindDownIndex(res, checks, maxRatio, null);

			// The uplift check runs only when ipLimit has a governing uplift combination. It
			// rebuilds M from ip's loads matched against that combination.
			if (ipLimit.CombinationCriticalUplift != null)
			{
				MxEd = 0.0;
				MzEd = 0.0;
				if (isDisplacementOnly || InputParamsFactory.IsSameCombination(ipLimit.CombinationCriticalUplift, ip.CombinationCriticalDownLoad))
				{
					MxEd = InputParamsFactory.GetGravityLoad(ip, ProfileChars.Empty);
				}

				if (isDisplacementOnly || InputParamsFactory.IsSameCombination(ipLimit.CombinationCriticalUplift, ip.CombinationCriticalUplift))
				{
					MzEd = InputParamsFactory.GetUpliftLoad(ip, ProfileChars.Empty);
				}

				maxAbsMoment = MathHelper.MaxAbs(MxEd, MzEd);

				M = ProfileCheckCalculator3.CreateSectionForces(TalvedexSystem.Eaves, maxAbsMoment, distance, i, 0.0);

				var upliftLoad = InputParamsFactory.GetUpliftLoad(ipLimit, profile);
				var upliftForces3D = SectionForces3DHelper.SetNormalForce(
					getBeamForces(upliftLoad, distance).Zip(M, (s1, s2) => SectionForces3DHelper.Combine(s1, s2)).ToArray(),
					talvedexInput.NormalForce);

				var upliftChecks = calculator.CalculateSectionChecks3D(upliftForces3D, profile,
					talvedexInput.CalculationSettings.Distorsion, false, talvedexInput.CladdingType == WallCladdingType.Sheeting);
				var maxMy = upliftForces3D.Max(x => Math.Abs(x.My));
				var maxMz = upliftForces3D.Max(x => Math.Abs(x.Mz));
				// Unlike the down check, uplift buckling uses getEtaCoefficients and adds the
				// reduction-factor, plain-length and load-coefficient delegates.
				var buckling = new ProfileCheckCalculator3.BucklingParameters
				{
					Length = distance,
					SpanCount = i,
					Eta = getEtaCoefficients,
					KappaR = CheckKeys.ComputeReductionFactor,
					L0 = CheckKeys.GetPlainLength,
					M0fz = CheckKeys.ComputeLoadCoefficient,
					Distorsion = talvedexInput.CalculationSettings.Distorsion,
					IsMzrdEff = talvedexInput.CladdingType == WallCladdingType.Sheeting
				};

				var upliftRatio = 0.0;
				if (stabilityRestriction == StabilityRestriction.None)
				{
					upliftRatio = calculator.CalculateCompositeResistance(profile, buckling, upliftLoad, talvedexInput.NormalForce,
						maxMy, maxMz, true, restraintBottom, true, false, ProfileCheckCalculator3.EndCondition.Reduced);
				}
				else
				{
					// isUplift is true and no top-flange force is given, so the rafter data is
					// built from upliftLoad.
					upliftRatio = getInputParams(calculator, talvedexInput, profile, MxEd, MzEd, upliftLoad, true, i, null);
				}

				FindUpIndex(res, upliftChecks, upliftRatio, null);
			}

			var deflectionLoadD = InputParamsFactory.GetDeflectionLoadDown(ipLimit, profile);
			var deflectionLoadU = InputParamsFactory.GetDeflectionLoadUp(ipLimit, profile);
			var deflectionLoad2 = ipLimit.AdditionalDeflectionLoad;
			// The selected stiffness times calculator.SectionDepth is the denominator of every
			// deflection below.
			var stiffness = SelectStiffness(profile, talvedexInput.CalculationSettings.StiffForDefl);

			var deflectionD = deflectionCoefficient(deflectionLoadD);

			// Drift deflection is considered whenever any drift is relevant and the characteristic
			// special combination has load cases.
			if (snowDriftsRelevant(talvedexInput) && ipLimit.CombiDownloadCharSpecialNew != null &&
			    ipLimit.CombiDownloadCharSpecialNew.LoadCase.Any())
			{
				var driftLoads = new List<(double F, double F1, double F2, double Length)>();
				var driftDeflection = 0.0;
				if (ipLimit.CombiDownloadCharSpecialNew != null)
				{
					// The SN1 and SN2 coefficients are summed into one partial load. Here the
					// drift length and base snow load are used as stored, with no clipping to the
					// beam length.
					driftLoads.Add((
						(talvedexInput.SnowDrifts.Value - talvedexInput.RoofLoad.SnowLoad) * talvedexInput.Centres * 0.5 *
						ipLimit.CombiDownloadCharSpecialNew.LoadCase.Where(x => x.TypeOfLoadCase == TypeOfLoadCase.SN1 || x.TypeOfLoadCase == TypeOfLoadCase.SN2).Sum(x => x.Coeff),
						0.0, 0.0, talvedexInput.SnowDrifts.Length));

					driftDeflection = ProfileCheckCalculator3.MaxAbsCombinedLoadGrid(deflectionLoadD, driftLoads, null, talvedexInput.BeamLength,
						calculator.SectionDepth * stiffness,
						calculator.SectionDepthRatio * getSectionProduct(profile));
				}

				// The drift result can only raise the down deflection, never lower it.
				deflectionD = MathHelper.Max(new[] { deflectionD, driftDeflection });
			}

			var deflectionU = deflectionCoefficient(deflectionLoadU);
			var deflection2 = deflectionCoefficient(deflectionLoad2);

			res.DeflectionD = deflectionD;
			res.DeflectionU = deflectionU;
			res.Deflection2 = deflection2;

			return new[] { res };

			// Uniform-load span formula 5·q·L⁴ / (384·k) with k = SectionDepth × stiffness. For q
			// = 2, L = 5 and k = 1000: 5 × 2 × 625 / 384000 ≈ 0.0163.
			double deflectionCoefficient(double deflectionLoad)
			{
				return 5.0 * deflectionLoad * distance * distance * distance * distance /
				       (384.0 * calculator.SectionDepth * stiffness);
			}
		}

		/// <summary>
		/// Product of the H and t characteristics. It is scaled by SectionDepthRatio only in the
		/// drift deflection grid.
		/// </summary>
		private static double getSectionProduct(ProfileChars profile)
			=> profile[ProfileChar.H] * profile[ProfileChar.t];

		/// <summary>
		/// &amp;&amp; binds tighter than ||. So each accidental case needs its load flag, its drift
		/// flag, non-null SnowData and SnowData's matching flag, while plain drifts need only
		/// IsSnowDrifts.
		/// </summary>
		private bool snowDriftsRelevant(EavesData calcInput)
		{
			if (calcInput.IsSnowDrifts || calcInput.IsSnowLoadAcc1 && calcInput.IsSnowDriftsAcc1 && calcInput.SnowData != null &&
				calcInput.SnowData.IsSnowLoadAcc1 ||
				calcInput.IsSnowLoadAcc2 && calcInput.IsSnowDriftsAcc2 && calcInput.SnowData != null &&
				calcInput.SnowData.IsSnowLoadAcc2)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// count must be 0 to 4 or ArgumentOutOfRangeException is thrown. Even counts give
		/// RelLength 0.5 with NxEd equal to MyEd; odd counts give RelLength 0 with NxEd equal to
		/// MzEd.
		/// </summary>
		private static ProfileCheckCalculator3.StabilityLoadData getSnowLoadForces(double L1, double F, int count)
		{
			var dSecCalc = ProfileCheckCalculator3.DivideByCount(L1, count, null);

			double NxEd;
			double MyEd;
			double MzEd;
			double relLength;

			switch (count)
			{
				case 0:
					MyEd = NxEd = -0.011363636363636364 * F * L1 * L1;
					MzEd = 0.11363636363636363 * F * L1 * L1;
					relLength = 0.5;
					break;
				case 1:
					MzEd = 0.11363636363636363 * F * L1 * L1;
					MyEd = -0.011363636363636364 * F * L1 * L1;
					NxEd = MzEd;
					relLength = 0.0;
					break;
				case 2:
					// Cases 2 and 4 add the term F·L1/2·x − F·x²/2 at x = dSecCalc, or x =
					// 2·dSecCalc in case 4. For F = 1, L1 = 6 and x = 2: 6 − 2 − 0.409 ≈ 3.591.
					MyEd = NxEd = F * L1 / 2.0 * dSecCalc - F * dSecCalc * dSecCalc / 2.0 - 0.011363636363636364 * F * L1 * L1;
					MzEd = 0.11363636363636363 * F * L1 * L1;
					relLength = 0.5;
					break;
				case 3:
					MzEd = 0.11363636363636363 * F * L1 * L1;
					MyEd = F * L1 / 2.0 * dSecCalc - F * dSecCalc * dSecCalc / 2.0 - 0.011363636363636364 * F * L1 * L1;
					NxEd = MzEd;
					relLength = 0.0;
					break;
				case 4:
					var v = 2.0 * dSecCalc;
					MyEd = NxEd = F * L1 / 2.0 * v - F * v * v / 2.0 - 0.011363636363636364 * F * L1 * L1;
					MzEd = 0.11363636363636363 * F * L1 * L1;
					relLength = 0.5;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(count));
			}

			return new ProfileCheckCalculator3.StabilityLoadData
			{
				Length = dSecCalc,
				NxEd = NxEd,
				MyEd = MyEd,
				MzEd = MzEd,
				RelLength = relLength
			};
		}

		/// <summary>
		/// NxEd and MyEd are always zero, and the length is the whole span. A simple-butt beam gets
		/// MzEd = −0.125·F·L1²; for F = 2 and L1 = 4 that is −4.0. Otherwise a positive coefficient
		/// applies.
		/// </summary>
		private static ProfileCheckCalculator3.StabilityLoadData getSnowLoadForcesRafter(double L1, double F, bool simpleButtBeam)
		{
			double NxEd = 0.0;
			double MzEd = 0.0;
			if (simpleButtBeam)
			{
				NxEd = 0.0;
				MzEd = -0.125 * F * L1 * L1;
			}
			else
			{
				NxEd = 0.0;
				MzEd = 0.11363636363636363 * F * L1 * L1;
			}

			return new ProfileCheckCalculator3.StabilityLoadData
			{
				Length = L1,
				NxEd = NxEd,
				MyEd = NxEd,
				MzEd = MzEd,
				RelLength = 0.5
			};
		}

		/// <summary>
		/// Each case picks fixed coefficients that are later multiplied by F·L1². For count 0, F =
		/// 1 and L1 = 4, MzEd = 0.125 × 16 = 2.0. Counts outside 0 to 4 throw before DivideByCount
		/// is called.
		/// </summary>
		private static ProfileCheckCalculator3.StabilityLoadData getSnowLoadForcesStraight(double L1, double F, int count)
		{
			double NxEd;
			double MyEd;
			double MzEd;
			double relLength;
			switch (count)
			{
				case 0:
					MyEd = NxEd = 0.0;
					MzEd = 0.125;
					break;
				case 1:
					NxEd = -0.031250;
					MyEd = 0.0;
					MzEd = 1.7575E-2;
					break;
				case 2:
					MyEd = NxEd = -0.011111111111111112;
					MzEd = 0.002777777777777778;
					break;
				case 3:
					NxEd = -6.622516556291391E-3;
					MyEd = -0.0044625;
					MzEd = 2.275E-3;
					break;
				case 4:
					MyEd = NxEd = -0.003164;
					MzEd = 0.001836;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(count));
			}

			var dSecCalc = ProfileCheckCalculator3.DivideByCount(L1, count, null);
			relLength = 0.5;
			return new ProfileCheckCalculator3.StabilityLoadData
			{
				Length = dSecCalc,
				NxEd = NxEd * F * L1 * L1,
				MyEd = MyEd * F * L1 * L1,
				MzEd = MzEd * F * L1 * L1,
				RelLength = relLength
			};
		}

		private IList<SectionForces> getBeamForces(double load, double length)
		{
			// The test is negated: SimpleButtBeam false gives simple-support forces, and true
			// gives simple-butt forces.
			if (!talvedexInput.CalculationSettings.SimpleButtBeam)
			{
				return CheckKeys.CreateSimpleSupportForces(load, length, 0.0);
			}

			return CheckKeys.CreateSimpleButtForces(load, length, 0.0);
		}

		/// <summary>
		/// Both arguments are ignored. The result is the base LimitRatio followed by three fixed
		/// values.
		/// </summary>
		private double[] getEtaCoefficients(int count, bool isUplift)
		{
			return new[] { LimitRatio, 13.1, 1.6, -0.125 };
		}

		/// <summary>
		/// Returns the largest of the two gravity and two uplift interaction values. F0 and F1 feed
		/// the straight-span tables, and F2 feeds the rafter and span-force data.
		/// </summary>
		private double getInputParams(ProfileCheckCalculator3 calculator, EavesData calcInput, ProfileChars profile, double F0, double F1, double F2, bool isUplift, int count, double? topFlangeForceEnd = default)
		{
			var c1i = 1.0;
			var c2i = 0.0;
			var c3i = 1.0;
			var customMcrCoef = false;

			// Custom critical-moment coefficients apply only when at least one of C1i, C2i and C3i
			// is non-zero. Otherwise 1, 0 and 1 are used, and each value fills both its i and e
			// field.
			if (calcInput.CalculationSettings.C1i != 0.0 || calcInput.CalculationSettings.C2i != 0.0 ||
				calcInput.CalculationSettings.C3i != 0.0)
			{
				c1i = calcInput.CalculationSettings.C1i;
				c2i = calcInput.CalculationSettings.C2i;
				c3i = calcInput.CalculationSettings.C3i;
				customMcrCoef = true;
			}

			var calcSettings = new SameSpanDataCalculationSettings()
			{
				AlphaZg = calcInput.CalculationSettings.AlphaZg,
				CheckedConditions = calcInput.CalculationSettings.CheckedConditions,
				Kw = 1.0,
				CustomMcrCoef = customMcrCoef,
				C1i = c1i,
				C1e = c1i,
				C2i = c2i,
				C2e = c2i,
				C3i = c3i,
				C3e = c3i,
				Distorsion = calcInput.CalculationSettings.Distorsion
			};

			var inputParams = PurlinReportBase.ConvertRows(
				CheckKeys.GetMomentCoefficients(count, calcSettings),
				profile,
				calcSettings,
				isUplift,
				null,
				count).ToArray();

			// Every converted row gets the cladding flag, matching the IsMzrdEff used in the
			// section checks.
			foreach (var input in inputParams)
			{
				input.IsMzrdEff = calcInput.CladdingType == WallCladdingType.Sheeting;
			}

			ProfileCheckCalculator3.StabilityLoadData f2;
			// With a top-flange force, NxEd and MyEd are one tenth of it and MzEd is its negative.
			// For example, 50 gives 5, 5 and −50.
			if (topFlangeForceEnd != null)
			{
				f2 = new ProfileCheckCalculator3.StabilityLoadData
				{
					Length = calcInput.BeamLength,
					NxEd = topFlangeForceEnd.Value / 10,
					MyEd = topFlangeForceEnd.Value / 10,
					MzEd = -topFlangeForceEnd.Value,
					RelLength = 0.5
				};
			}
			else
			{
				f2 = getSnowLoadForcesRafter(calcInput.BeamLength, F2, calcInput.CalculationSettings.SimpleButtBeam);
			}

			var f0 = getSnowLoadForcesStraight(calcInput.BeamLength, F0, count);
			var f1 = getSnowLoadForcesStraight(calcInput.BeamLength, F1, count);
			var f3 = getSnowLoadForces(calcInput.BeamLength, F2, count);
			// The gravity and uplift runs differ only in the second load data, f0 against f1.
			var gravityResult = calculator.CalculateMaxBiaxialInteraction(profile, f2, f0, f3, 0.0, inputParams);

			var upliftResult = calculator.CalculateMaxBiaxialInteraction(profile, f2, f1, f3, 0.0, inputParams);
			return MathHelper.Max(new[] { gravityResult.Item1, upliftResult.Item1, gravityResult.Item2, upliftResult.Item2 });
		}

		/// <summary>
		/// Holds two utilisation values that only code in the same assembly can set.
		/// </summary>
		public class UtilizationRatios
		{
			private double _uCy;
			private double _uCyz;

			public double UCy
			{
				get
				{
					return _uCy;
				}
				internal set
				{
					_uCy = value;
				}
			}

			public double UCyz
			{
				get
				{
					return _uCyz;
				}
				internal set
				{
					_uCyz = value;
				}
			}
		}
	}
}
