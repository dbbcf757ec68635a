using System;
using System.Collections.Generic;
using System.Linq;

using CI.StructModel.Loading;

using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;

namespace PurlinChecks
{
  /// <summary>
  /// Base class for cantilever member calculator
  /// </summary>
  /// <seealso cref="ProfileCheckBase" />
  internal abstract class CantileverCalculatorBase : ProfileCheckBase
  {
    // Constants
    // --------------------------------
    
    /// <summary>
    /// Flag indication what kind of results will be printed on console.
    /// </summary>
    protected readonly bool HasCommandLineFlag = CommandLineArgs.Contains("-console");

    // Fields
    // --------------------------------
    
    /// <summary>
    /// The cantilever data
    /// </summary>
    protected readonly CantileverData Cantilever;

    // Properties
    // --------------------------------
    
    /// <summary>
    /// Gets the profile system.
    /// </summary>
    /// <value>The profile system.</value>
    protected abstract TalvedexSystem Section { get; }

    // Constructors
    // --------------------------------
    
    /// <summary>
    /// Initializes a new instance of the <see cref="CantileverCalculatorBase"/> class.
    /// </summary>
    /// <param name="cantileverData">The cantilever data.</param>
    /// <param name="variableSpans">Variable of spans.</param>
    protected CantileverCalculatorBase(CantileverData cantileverData, IList<VariableSpan> variableSpans)
      : base(ProfilesZ.GetInstance(cantileverData.CountryCode))
    {
      // Only the cantilever data is kept; the spans are supplied again to Calculate.
      Cantilever = cantileverData;
    }

    // Methods
    // --------------------------------

    /// <summary>
    /// Checks the profile and evaluates the negative deflection.
    /// </summary>
    /// <param name="calculator">The profile check calculator.</param>
    /// <param name="positionData">The position data.</param>
    /// <param name="favourableNetUplift">The favourable net uplift.</param>
    /// <param name="profileChar">The profile character.</param>
    /// <param name="variableSpan">The variable span.</param>
    /// <param name="numberStruts">The number struts.</param>
    /// <param name="deflectionInformation">The deflection information.</param>
    /// <returns>Result of members.</returns>
    protected abstract ProfileResult CheckWithNegativeDeflection(ProfileCheckCalculator3 calculator,
      IList<SectionForces> positionData, double favourableNetUplift,
      ProfileChars profileChar, VariableSpan variableSpan, int numberStruts,
      NegativeDeflectionInfo deflectionInformation);

    /// <summary>
    /// Checks the profile.
    /// </summary>
    /// <param name="calculator">The profile check calculator.</param>
    /// <param name="positionData">The position data.</param>
    /// <param name="favourableNetUplift">The favourable net uplift.</param>
    /// <param name="profileChar">The profile character.</param>
    /// <param name="variableSpan">The variable span.</param>
    /// <param name="numberStruts">The number struts.</param>
    /// <returns>Result of members.</returns>
    protected abstract ProfileResult CheckProfile(ProfileCheckCalculator3 calculator,
      IList<SectionForces> positionData, double favourableNetUplift,
      ProfileChars profileChar, VariableSpan variableSpan, int numberStruts);

    /// <summary>
    /// Calculates the weight of the profile.
    /// </summary>
    /// <param name="profileChar">The profile character.</param>
    /// <returns>Weight of the profile.</returns>
    protected abstract double CalculateWeight(ProfileChars profileChar);

    /// <summary>
    /// Calculates the specified bar list.
    /// </summary>
    /// <param name="resultsService">The femResultsService service.</param>
    /// <param name="variableSpans">Variable of spans.</param>
    /// <param name="combinationsCritical">The combinations critical.</param>
    /// <param name="combinationChoices">Information about combination choices.</param>
    /// <returns>Results for cantilever beam.</returns>
    internal CantileverBeamResults Calculate(IFemResultsService resultsService,
      (IList<VariableSpan>, int, int) variableSpans, IList<CombinationCritical> combinationsCritical,
      Dictionary<int, TypeOfLoadCase> combinationChoices)
    {
      var profileData = new ProfileCheckCalculator3(ProfilesZ.GetInstance(Cantilever.CountryCode).Fy,
        ProfilesZ.GetInstance(Cantilever.CountryCode).E);

      // ProfileResults is assigned here, while the other result lists are expected to exist
      // already on a new CantileverBeamResults.
      CantileverBeamResults canBeamResults = new CantileverBeamResults();
      canBeamResults.Bays = new List<ProfileResult>();
      IList<IDangerousCombinationUlsSls> combinationsForSection = resultsService.GetDangerousCombinationsNew(
        combinationsCritical, combinationChoices);

      // At most three spans are checked: the cantilever (0), the first internal span (1) and the
      // second internal span (2), matching the names returned by GetSpanName.
      for (int i = 0; i < Math.Min(3, variableSpans.Item1.Count); i++)
      {
        List<(ProfileResult profileResult, NegativeDeflectionInfo
          negativeDeflectionInformation, double? favourableNetUpliftForLD,
          double? favourableNetUpliftForLater, CombinationCritical combinationCritical)> calcResults =
          new List<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)>();
        VariableSpan variableSpan = variableSpans.Item1[i];
        IList<SectionForces> sectionForcesUlsDown = null;
        IList<SectionForces> sectionForcesUlsUplift = null;
        ProfileChars profile = variableSpan.Profile.GetProfileChars(Cantilever.CountryCode);
        foreach (var combinationForSection in combinationsForSection)
        {
          CombinationCritical combinationCritical = null;
          // An ULS combination is matched by its ULS critical index. Otherwise a characteristic
          // combination is matched by its characteristic index, and if neither is set, this stays
          // null.
          if (combinationForSection.Uls != null)
            combinationCritical =
              combinationsCritical.FirstOrDefault(x => x.Index == combinationForSection.IndexOfCombinationCriticalUls);
          else if (combinationForSection.Char != null)
            combinationCritical =
              combinationsCritical.FirstOrDefault(x => x.Index == combinationForSection.IndexOfCombinationCriticalChar);
          double deflectionU = 0d;
          IList<SectionForces> stAndManResults = GetSectionForces(combinationForSection,
            resultsService, variableSpan, i, variableSpans.Item2, variableSpans.Item3,
            ref deflectionU);
          // This overwrites the deflection set through the ref argument of GetSectionForces, so
          // the stored value always comes from the span's deflection point for this combination.
          deflectionU = GetDeflection(combinationForSection,
            resultsService, i, variableSpans.Item2, variableSpans.Item3);
          // The ULSLDd, SLSWUOd and SLSLDd situations are checked with negative deflection. ULSUPd
          // is checked as uplift, and the remaining characteristic combinations get deflection
          // checks only.
          if (combinationForSection.Uls?.LoadSituation == LoadSituationType.UDP ||
              combinationForSection.Uls?.LoadSituation == LoadSituationType.SLSWUOd ||
              combinationForSection.Uls?.LoadSituation == LoadSituationType.SLSLDd)
          {
            double favourableNetUplift = GetFavourableNetUplift(
            combinationForSection, combinationCritical, variableSpan, profile);
            NegativeDeflectionInfo negativeDeflectionInformation = GetNegativeDeflectionInformation(
              combinationForSection, resultsService, i, variableSpans.Item2, variableSpans.Item3);
            double? favourableNetUpliftLD = GetFavourableNetUpliftForLD(
              combinationForSection, resultsService, i, variableSpans.Item2, variableSpans.Item3);
            ProfileResult profileResult = CheckWithNegativeDeflection(profileData, stAndManResults,
            favourableNetUplift, profile, variableSpan, variableSpan.Struts,
            negativeDeflectionInformation);

            calcResults.Add((profileResult, negativeDeflectionInformation, favourableNetUpliftLD, null,
              combinationCritical));
            // Only the first downward combination's forces are kept here. If the critical result
            // names a downward combination, the later block at line 224 replaces them.
            if (sectionForcesUlsDown == null)
              sectionForcesUlsDown = stAndManResults;
          }
          else if (combinationForSection.Uls?.LoadSituation == LoadSituationType.WUPL)
          {
            double favourableNetUplift = GetFavourableNetUpliftForLD(
              combinationForSection, combinationCritical, variableSpan, profile);
            double? favourableNetUpliftLater = GetFavourableNetUpliftForLD(
              combinationForSection, resultsService, i, variableSpans.Item2, variableSpans.Item3);
            ProfileResult memPropertiesResult = CheckProfile(profileData, stAndManResults,
              favourableNetUplift, profile, variableSpan, variableSpan.Struts);

            calcResults.Add((memPropertiesResult, null, null, favourableNetUpliftLater, combinationCritical));
            if (sectionForcesUlsUplift == null)
              sectionForcesUlsUplift = stAndManResults;
          }
          else if (combinationForSection.Char != null)
          {
            ProfileResult ufData = CreateProfileResult(profile, variableSpan.Struts);
            ufData.DeflectionU = deflectionU;
            // The downward deflection is stored as a magnitude, while DeflectionU keeps the sign
            // from the results.
            ufData.DeflectionD = Math.Abs(deflectionU);
            ufData.LimitDeflectionU = GetDeflectionLimit(i);
            ufData.LimitDeflectionD = GetDeflectionLimit(i);

            // Only the quasi-permanent characteristic situations also fill the second deflection
            // and its limit.
            if (combinationForSection.Char?.LoadSituation == LoadSituationType.SLSCHQPD ||
                combinationForSection.Char?.LoadSituation == LoadSituationType.SLSCHQPLD)
            {
              ufData.Deflection2 = Math.Abs(deflectionU);
              ufData.LimitDeflection2 = GetDeflectionLimit2(i);
              calcResults.Add((ufData, null, null, null, combinationCritical));
            }

            calcResults.Add((ufData, null, null, null, combinationCritical));
          }
        }

        (ProfileResult profileResult, NegativeDeflectionInfo negativeDeflectionInformation,
          double? favourableNetUpliftForLD, double? favourableNetUpliftForLater, CombinationCritical combinationCritical) calcResult =
          PurlinHelpers.GetCriticalResult(calcResults);
        // Weight and name are set after the critical result is chosen, because only that result is
        // reported.
        calcResult.profileResult.TotalWeight = CalculateWeight(profile);
        calcResult.profileResult.Name = GetSpanName(i);

        // ProfileResults, NegativeDeflections, the support moments and SectionForces each get one
        // entry per span, in the same order.
        canBeamResults.Bays.Add(calcResult.profileResult);
        canBeamResults.NegativeDeflections.Add(calcResult.negativeDeflectionInformation);
        // Both moments start at zero, and they stay at zero unless the purlin system is the
        // Aachener splice and the governing result carries the matching value.
        MomentInSeccondSupport momentInSeccondSupport = new MomentInSeccondSupport();
        momentInSeccondSupport.MyD = 0.0;
        momentInSeccondSupport.MyU = 0.0;
        var sl = momentInSeccondSupport;
        // Only the Aachener splice reports the support values taken from the results.
        if (Cantilever.PurlinSystem == TalvedexSystem.AachenerSplice)
        {
          if (calcResult.favourableNetUpliftForLD != null)
            sl.MyD = calcResult.favourableNetUpliftForLD.Value;
          if (calcResult.favourableNetUpliftForLater != null)
            sl.MyU = calcResult.favourableNetUpliftForLater.Value;
        }

        // The reported forces are re-read for the governing combination, so the bay forces match
        // the result that governs rather than the first combination checked.
        if (calcResult.profileResult.CombinationCriticalDownLoad != null)
        {
          IDangerousCombinationUlsSls combination = combinationsForSection.FirstOrDefault(c =>
            c.IndexOfCombination() == calcResult.profileResult.CombinationCriticalDownLoad.Index);
          double deflectionU = 0d;
          sectionForcesUlsDown = GetSectionForces(combination,
            resultsService,
            variableSpan, i, variableSpans.Item2, variableSpans.Item3,
            ref deflectionU);
        }

        if (calcResult.profileResult.CombinationCriticalUplift != null)
        {
          IDangerousCombinationUlsSls combination = combinationsForSection.FirstOrDefault(c =>
            c.IndexOfCombination() == calcResult.profileResult.CombinationCriticalUplift.Index);
          double deflectionU = 0d;
          sectionForcesUlsUplift = GetSectionForces(combination,
            resultsService,
            variableSpan, i, variableSpans.Item2, variableSpans.Item3, ref deflectionU);
        }

        canBeamResults.MomentInSeccondSupport.Add(sl);
        canBeamResults.Forces.Add(new BayForces
        {
          ForcesDownload = sectionForcesUlsDown?.Cast<ISectionForces2D>().ToArray(),
          ForcesUplift = sectionForcesUlsUplift?.Cast<ISectionForces2D>().ToArray()
        });
      }

      return canBeamResults;
    }

    /// <summary>
    /// Gets the favourable net uplift.
    /// </summary>
    /// <param name="combination">The combination.</param>
    /// <param name="combinationCritical">The combination critical.</param>
    /// <param name="variableSpan">The variable span.</param>
    /// <param name="profileChar">The profile character.</param>
    /// <returns>Favourable net uplift.</returns>
    private double GetFavourableNetUplift(IDangerousCombinationUlsSls combination,
      CombinationCritical combinationCritical, VariableSpan variableSpan, ProfileChars profileChar)
    {
      if (combination?.Uls == null)
        return 0.0;

      double favourableNetUplift = GetLoadCase(Cantilever, profileChar, combinationCritical);

      if (Cantilever.IsWindExtended || Cantilever.IsSnowExtended)
      {
        // Only span index 1 receives the extended-zone additions; indices 0 and 2 keep the plain
        // combined load.
        switch (variableSpan.Index)
        {
          case 1:
          {
            if (Cantilever.IsWindExtended)
            {
              // If the end zone does not reach past the cantilever, the span gets no extra wind
              // pressure, and the min below never lets the overlap exceed one full span.
              if (Cantilever.WindPressureEndLength > Cantilever.Lcant)
              {
                // The span beyond the cantilever gets the part of the end-zone wind increase that
                // reaches into it. For example, WindPressureEnd 1.2, WindPressure 0.8,
                // WindPressureEndLength 5, Lcant 2 and Lspan 6 give 0.4 * min(3, 6) / 6 = 0.2,
                // before it is multiplied by centres and the combination coefficient.
                var windPressurePrelimModel = (Cantilever.WindPressureEnd - Cantilever.WindPressure) *
                  Math.Min(Cantilever.WindPressureEndLength - Cantilever.Lcant, Cantilever.Lspan) / Cantilever.Lspan;
                // The extra load is added only when the combination rule contains a load case
                // named "W_1p", and it is scaled by that case's coefficient.
                int windPressureIndex = combination.Uls.CombiDescr.CombiRule.FindIndex(cc => cc.Lc.Name == "W_1p");
                if (windPressureIndex >= 0)
                  favourableNetUplift += windPressurePrelimModel * Cantilever.Centres *
                    combination.Uls.CombiDescr.CombiRule[windPressureIndex].LcCoeff;
              }
            }

            if (Cantilever.IsSnowExtended)
            {
              if (Cantilever.SnowAccuLength > Cantilever.Lcant)
              {
                var snowAccumulationPrelimModel =
                  MathHelper.Interpolate(0, Cantilever.SnowAccu - Cantilever.SnowLoad, Cantilever.SnowAccuLength,
                    0, Cantilever.Lcant) / 2d * Math.Min(
                    Cantilever.SnowAccuLength - Cantilever.Lcant, Cantilever.Lspan) / Cantilever.Lspan;
                // The snow accumulation share is added only when the rule contains the "S_ext"
                // load case.
                int snowExtIndex = combination.Uls.CombiDescr.CombiRule.FindIndex(cc => cc.Lc.Name == "S_ext");
                if (snowExtIndex >= 0)
                  favourableNetUplift += snowAccumulationPrelimModel * Cantilever.Centres *
                    combination.Uls.CombiDescr.CombiRule[snowExtIndex].LcCoeff;
              }
            }

            break;
          }
          case 2:
            break;
          case 0:
            break;
        }
      }

      return favourableNetUplift;
    }

    /// <summary>
    /// Gets the favourable net uplift for uplift combinations.
    /// </summary>
    /// <param name="combination">The combination.</param>
    /// <param name="combinationCritical">The combination critical.</param>
    /// <param name="variableSpan">The variable span.</param>
    /// <param name="profileChar">The profile character.</param>
    /// <returns>Favourable net uplift.</returns>
    private double GetFavourableNetUpliftForLD(
      IDangerousCombinationUlsSls combination, CombinationCritical combinationCritical,
      VariableSpan variableSpan, ProfileChars profileChar)
    {
      if (combination?.Uls == null)
        return 0.0;

      double favourableNetUplift = GetLoadCase(Cantilever, profileChar, combinationCritical);

      if (Cantilever.IsWindExtended)
      {
        switch (variableSpan.Index)
        {
          case 1:
          {
            if (Cantilever.WindUpliftEndLength > Cantilever.Lcant)
            {
              // This uses the same overlap rule as the wind pressure, but it is subtracted,
              // because uplift acts against the favourable downward load.
              var windUpliftPrelimModel = (Cantilever.WindUpliftEnd - Cantilever.WindUplift) * Math.Min(
              Cantilever.WindUpliftEndLength - Cantilever.Lcant, Cantilever.Lspan) / Cantilever.Lspan;
              int windUpliftIndex = combination.Uls.CombiDescr.CombiRule.FindIndex(x => x.Lc.Name == "W_1u");
              if (windUpliftIndex >= 0)
                favourableNetUplift -= windUpliftPrelimModel *
                  Cantilever.Centres * combination.Uls.CombiDescr.CombiRule[windUpliftIndex].LcCoeff;
            }

            break;
          }
          case 2:
            break;
          case 0:
            break;
        }
      }

      return favourableNetUplift;
    }

    /// <summary>
    /// Gets the load case.
    /// </summary>
    /// <param name="cantData">The cantilever data.</param>
    /// <param name="profileChar">The profile character.</param>
    /// <param name="combinationCritical">The combination critical.</param>
    /// <returns>Load case.</returns>
    private static double GetLoadCase(CantileverData cantData, ProfileChars profileChar,
      CombinationCritical combinationCritical)
    {
      IDictionary<TypeOfLoadCase, double> mapOfLoadsScaledbyLength = BuildLoadCaseMap(cantData);
      // Own weight is already per unit length, so it is excluded from the multiplication by purlin
      // centres below.
      mapOfLoadsScaledbyLength[TypeOfLoadCase.SW] = InputParamsFactory.GetSelfWeight(profileChar);

      // The keys are copied with ToList because the dictionary values are written inside the loop.
      foreach (var typeOfCase in mapOfLoadsScaledbyLength.Keys.ToList())
      {
        // The other loads are area loads, and multiplying them by the centres turns them into line
        // loads. For example, 0.5 with centres of 2 gives 1.0 per unit length.
        if (typeOfCase != TypeOfLoadCase.SW)
          mapOfLoadsScaledbyLength[typeOfCase] = mapOfLoadsScaledbyLength[typeOfCase] * cantData.Centres;
      }

      double intLoad = 0.0;
      for (int j = 0; j < combinationCritical.LoadCase.Count; j++)
      {
        double coef = combinationCritical.LoadCase[j].Coeff;
        // Load case types that have no entry in the map add nothing to the combined load.
        if (mapOfLoadsScaledbyLength.ContainsKey(combinationCritical.LoadCase[j].TypeOfLoadCase))
        {
          intLoad += mapOfLoadsScaledbyLength[combinationCritical.LoadCase[j].TypeOfLoadCase] * coef;
        }
      }

      return intLoad;
    }

    /// <summary>
    /// Gets the map of cantilever load types.
    /// </summary>
    /// <param name="cantData">The cantilever data.</param>
    /// <returns>Map of cantilever load types.</returns>
    public static IDictionary<TypeOfLoadCase, double> BuildLoadCaseMap(CantileverData cantData)
    {
      IDictionary<TypeOfLoadCase, double> map = new Dictionary<TypeOfLoadCase, double>();
      map.Add(TypeOfLoadCase.DLr, cantData.DeadLoad);
      map.Add(TypeOfLoadCase.AL, cantData.SupplementaryLoad);
      // For PT, the imposed load goes under Category and a second imposed load goes under
      // StaticLoad. Other countries map only one imposed load, to StaticLoad.
      if (cantData.CountryCode == CountryCode.PT)
      {
        map.Add(TypeOfLoadCase.ILh, cantData.ImposedLoad);
        map.Add(TypeOfLoadCase.ILe, cantData.ImposedLoad2);
      }
      else
      {
        map.Add(TypeOfLoadCase.ILh, cantData.ImposedLoad);
      }

      if (cantData.SnowData != null)
      {
        // At an altitude of 1000 or more, the snow load is filed as SnowS; otherwise, or with no
        // snow data, it is filed as SnowN.
        if (cantData.SnowData.Altitude >= 1000)
        {
          map.Add(TypeOfLoadCase.SN2, cantData.SnowLoad);
        }
        else
        {
          map.Add(TypeOfLoadCase.SN1, cantData.SnowLoad);
        }
      }
      else
      {
        map.Add(TypeOfLoadCase.SN1, cantData.SnowLoad);
      }

      map.Add(TypeOfLoadCase.WPr, cantData.WindPressure);
      // Wind uplift is stored negated, so a positive coefficient reduces the combined downward
      // load.
      map.Add(TypeOfLoadCase.WUr, -cantData.WindUplift);
      map.Add(TypeOfLoadCase.SAd1, cantData.SnowLoadAccidental);
      map.Add(TypeOfLoadCase.SAd2, cantData.SnowLoadAccidental2);
      return map;
    }

    /// <summary>
    /// Gets the section forces of the span.
    /// </summary>
    /// <param name="combination">The combination.</param>
    /// <param name="resultsService">The fem results service.</param>
    /// <param name="variableSpan">The variable span.</param>
    /// <param name="spanIndex">Index of the span.</param>
    /// <param name="loadIndex">Index of the load.</param>
    /// <param name="elementIndex">Index of the element.</param>
    /// <param name="deflectionU">deflection u</param>
    /// <returns>Section forces of the span.</returns>
    protected virtual IList<SectionForces> GetSectionForces(
      IDangerousCombinationUlsSls combination, IFemResultsService resultsService,
      VariableSpan variableSpan, int spanIndex, int loadIndex, int elementIndex, ref double deflectionU)
    {
      // The results service must also implement IFemResultsCache and return MemberResults;
      // otherwise the cast yields null and the span lookup throws.
      var memberResults = (resultsService as IFemResultsCache).GetResults(combination,
        loadIndex, elementIndex) as CantileverFemResultsService.MemberResults;

      var normalForce = GetNormalForce(variableSpan.Index);

      // The results are indexed by the span's own Index, not by the loop position passed as
      // spanIndex.
      return memberResults.Bays[variableSpan.Index].Forces.Select(point =>
      {
        float sectionNormal = point.Values[4];
        float sectionMoment = point.Values[2];
        double axialForce = normalForce;
        // A position whose name contains '+' has its normal, moment and axial force halved, so
        // that these positions carry half of the values read from the results.
        if (point.Profile.Contains('+'))
        {
          sectionNormal /= 2f;
          sectionMoment /= 2f;
          axialForce /= 2d;
        }

        return new SectionForces(point.Position, sectionNormal, sectionMoment, 0.0, axialForce)
        {
          IsSupportSection = point.IsSupportSection,
          IsLapSection = point.IsLap
        };
      }).ToArray();
    }

    protected double GetNormalForce(int spanIndex)
    {
      // The cantilever span (index 0) never receives the normal force, even when it is enabled.
      if (Cantilever.IsNormalForce)
      {
        if (spanIndex != 0)
          return Cantilever.NormalForce;
      }

      return 0.0;
    }

    /// <summary>
    /// Creates the profile result.
    /// </summary>
    /// <param name="profileChar">The profile character.</param>
    /// <param name="numberStruts">The number struts.</param>
    /// <returns>Result of members.</returns>
    protected ProfileResult CreateProfileResult(ProfileChars profileChar, int numberStruts)
    {
      var height = profileChar.Values[6];
      return new ProfileResult()
      {
        Profile = profileChar.Name,
        ProfileType = profileChar.Type,
        ProfileHeight = height,
        UnitWeight = profileChar.Values[15],
        StrutsCount = numberStruts,
        StrutsType = Pelvilor.CalcController.Common.DataTools.GetStrutsType(height, Cantilever.Centres),
      };
    }

    /// <summary>
    /// Gets the configuration.
    /// </summary>
    /// <returns>Shear check parameters with the distortion setting of the calculation.</returns>
    protected ProfileCheckCalculator3.ShearCheckParameters CreateSteelModel()
    {
      var config = ProfileCheckCalculator3.ShearCheckParameters.Default;
      // The calculation settings must be SameSpanDataCalculationSettings, because the explicit
      // cast throws for any other type.
      config.Distorsion = Cantilever.CalculationSettings.Distorsion;
      return config;
    }

    /// <summary>
    /// Divides the value by the number of struts plus one.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="numberOfStruts">The number of struts.</param>
    /// <returns>Value per part between struts.</returns>
    internal static double DivideBySpanCount(double value, int numberOfStruts)
    {
      // The value is shared between the parts created by the struts; for example, 12 with 2 struts
      // gives 12 / 3 = 4.
      return value / (numberOfStruts + 1);
    }

    /// <summary>
    /// The vertical deflection
    /// </summary>
    /// <param name="spanIndex">Index of the span.</param>
    /// <returns>Vertical deflection.</returns>
    private static string GetSpanName(int spanIndex)
    {
      switch (spanIndex)
      {
        case 0:
          return Pelvilor.Resources.Purlins.VerticalDeflectionRafterCalcReport_EndSpan;
        case 1:
          return Pelvilor.Resources.Purlins.VerticalDeflectionRafterCalcReport_FirstInternalSpan;
        case 2:
          return Pelvilor.Resources.Purlins.VerticalDeflectionRafterCalcReport_SecondInternalSpan;
        // Any index above 2 falls back to the end-span name.
        default:
          return Pelvilor.Resources.Purlins.VerticalDeflectionRafterCalcReport_EndSpan;
      }
    }

    /// <summary>
    /// Gets the deflection of the span.
    /// </summary>
    /// <param name="combination">The combination.</param>
    /// <param name="resultsService">The results service.</param>
    /// <param name="spanIndex">Index of the span.</param>
    /// <param name="loadIndex">Index of the load.</param>
    /// <param name="elementIndex">Index of the element.</param>
    /// <returns>Deflection of the span.</returns>
    private static double GetDeflection(IDangerousCombinationUlsSls combination,
      IFemResultsService resultsService, int spanIndex, int loadIndex, int elementIndex)
    {
      var memberResults = (resultsService as IFemResultsCache).GetResults(combination,
        loadIndex, elementIndex) as CantileverFemResultsService.MemberResults;
      return memberResults.Bays[spanIndex].Deflection.Values[2];
    }

    /// <summary>
    /// Gets the deflection limit.
    /// </summary>
    /// <param name="spanIndex">Index of the span.</param>
    /// <returns>Deflection limit.</returns>
    private double GetDeflectionLimit(int spanIndex)
    {
      // For the cantilever, the limit uses twice its length. For example, Lcant 1.5 with a limit
      // divisor of 150 gives 3 / 150 = 0.02, and an internal span with Lspan 6 and divisor 200
      // gives 0.03.
      return spanIndex == 0
        ? 2 * Cantilever.Lcant / Cantilever.CantDeflectionLimit
        : Cantilever.Lspan / Cantilever.SpanDeflectionLimit;
    }

    /// <summary>
    /// Gets the deflection limit 2.
    /// </summary>
    /// <param name="spanIndex">Index of the span.</param>
    /// <returns>Deflection limit 2.</returns>
    private double GetDeflectionLimit2(int spanIndex)
    {
      // A second deflection limit exists only for PT and ES. Every other country gets 0, which the
      // caller stores as LimitDeflection2.
      return (Cantilever.CountryCode == CountryCode.PT || Cantilever.CountryCode == CountryCode.ES)
        ? spanIndex == 0
          ? 2 * Cantilever.Lcant / Cantilever.CantDeflectionLimit2
          : Cantilever.Lspan / Cantilever.SpanDeflectionLimit2
        : 0d;
    }

    /// <summary>
    /// Gets the negative deflection information.
    /// </summary>
    /// <param name="combination">The combination.</param>
    /// <param name="resultsService">The results service.</param>
    /// <param name="spanIndex">Index of the span.</param>
    /// <param name="loadIndex">Index of the load.</param>
    /// <param name="elementIndex">Index of the element.</param>
    /// <returns>Negative deflection information.</returns>
    private NegativeDeflectionInfo GetNegativeDeflectionInformation(IDangerousCombinationUlsSls combination,
      IFemResultsService resultsService, int spanIndex, int loadIndex, int elementIndex)
    {
      // Negative deflection information is read only for the first internal span. Other spans
      // return null, and that null is still added to NegativeDeflections so the list stays aligned
      // with ProfileResults.
      if (spanIndex == 1)
      {
        var memberResults = (resultsService as IFemResultsCache).GetResults(combination,
          loadIndex, elementIndex) as CantileverFemResultsService.MemberResults;
        return memberResults.Bays[spanIndex].NegativeDeflection;
      }

      return null;
    }

    /// <summary>
    /// Gets the favourable net uplift at the second support.
    /// </summary>
    /// <param name="combination">The combination.</param>
    /// <param name="resultsService">The results service.</param>
    /// <param name="spanIndex">Index of the span.</param>
    /// <param name="loadIndex">Index of the load.</param>
    /// <param name="elementIndex">Index of the element.</param>
    /// <returns>Favourable net uplift at the second support.</returns>
    private double? GetFavourableNetUpliftForLD(IDangerousCombinationUlsSls combination,
      IFemResultsService resultsService, int spanIndex, int loadIndex, int elementIndex)
    {
      // The support value is read only for span index 1; other spans return null, and the moment
      // then stays at 0.
      if (spanIndex == 1)
      {
        var memberResults = (resultsService as IFemResultsCache).GetResults(combination,
          loadIndex, elementIndex) as CantileverFemResultsService.MemberResults;
        // The value is taken from the reactions of support index 1.
        return memberResults.Supports[1].LeftForces[4];
      }

      return null;
    }
  }
}
