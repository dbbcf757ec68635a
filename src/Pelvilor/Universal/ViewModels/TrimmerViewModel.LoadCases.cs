/*
 * Builds the list of load case types offered for a trimmer from the data's system (Norm, Israel or
 * USA), country code, loading area and whether the list is meant for a report. The method fills a
 * fresh list in a fixed order per system, so the order of the Add calls is the order callers
 * receive. In report mode several cases are left out, and the cases from
 * UniversalDataHelper.GetAvailablePFLoadCases are appended instead: always for Norm and Israel,
 * and for USA only when IsLoadForces is set. Any other system yields an empty list.
 */
using System.Collections.Generic;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;
using Pelvilor.CalcController.Universal;

namespace Pelvilor.Universal.ViewModels
{
    partial class TrimmerViewModel : AbstractUniversalViewModel, IProfileTypeSettings
    {
        #region [ Methods ]

        /// <summary>
        /// Returns a new list on every call. For example, Norm with CountryCode.DE and report false
        /// gives DeadWeight, MovingLoad, RoofMaintenance, both imperfections, Wind, Temperature,
        /// Snow1, Snow2, both shear frame cases, SuctionAfterSnow, Trimmer and the three force
        /// cases.
        /// </summary>
        private IList<TypeOfLoadCase> GetAvailableLoadCases(bool report, UniversalData data)
        {
            List<TypeOfLoadCase> result = new List<TypeOfLoadCase>();
            switch (data.UniversalDataSystem)
            {
                case UniversalDataSystem.Norm:
                    result.Add(TypeOfLoadCase.DeadWeight);
                    result.Add(TypeOfLoadCase.MovingLoad);
                    result.Add(TypeOfLoadCase.RoofMaintenance);

                    if (!report)
                    {
                        result.Add(TypeOfLoadCase.InitImperfections1);
                        result.Add(TypeOfLoadCase.InitImperfections2);
                    }

                    //CA
                    if (data.CountryCode == CountryCode.CA)
                    {
                        // In Canada, bottom flange dead weight is listed even in a report, while
                        // the moving load and roof maintenance variants appear only outside
                        // reports.
                        result.Add(TypeOfLoadCase.BottomFlangeDeadWeight);

                        if (!report)
                        {
                            result.Add(TypeOfLoadCase.BottomFlangeMovingLoad);
                            result.Add(TypeOfLoadCase.BottomFlangeRoofMaintenance);
                        }
                    }

                    result.Add(TypeOfLoadCase.Wind);

                    if (!report)
                        result.Add(TypeOfLoadCase.Temperature);

                    // Snow cases apply only outside Canada. A report keeps just one of them,
                    // chosen by altitude: 800 gives Snow1, and 1000 gives Snow2 because the test
                    // is strictly below 1000.
                    if (data.CountryCode != CountryCode.CA)
                    {
                        if (report)
                        {
                            if (data.Load.SnowData.Altitude < 1000)
                                result.Add(TypeOfLoadCase.Snow1);
                            else
                                result.Add(TypeOfLoadCase.Snow2);
                        }
                        else
                        {
                            result.Add(TypeOfLoadCase.Snow1);
                            result.Add(TypeOfLoadCase.Snow2);
                        }
                    }

                    // Outside a report the shear frame cases are always offered. In a report they
                    // appear only when IsSnowLoadAc is set. In both modes the at-ridge case is
                    // added only for Germany.
                    if (!report)
                    {
                        result.Add(TypeOfLoadCase.ShearFrameBesidesRidge);

                        if (data.CountryCode == CountryCode.DE) 
                            result.Add(TypeOfLoadCase.ShearFrameAtRidge);
                    }
                    else if (data.Load.IsSnowLoadAc)
                    {
                        result.Add(TypeOfLoadCase.ShearFrameBesidesRidge);

                        if (data.CountryCode == CountryCode.DE) 
                            result.Add(TypeOfLoadCase.ShearFrameAtRidge);
                    }

                    result.Add(TypeOfLoadCase.SuctionAfterSnow);
                    result.Add(TypeOfLoadCase.Trimmer);

                    if (report)
                    {
                        // The point-force cases depend on the loading area and are appended after
                        // Trimmer, so in a report they always come last for this system.
                        foreach (var typeOfLoadCase in UniversalDataHelper.GetAvailablePFLoadCases(data, data.LoadingArea))
                        {
                            result.Add(typeOfLoadCase);
                        }
                    }
                    else
                    {
                        result.Add(TypeOfLoadCase.TensileSealingForce);
                        result.Add(TypeOfLoadCase.ForceWeb);
                        result.Add(TypeOfLoadCase.ForceFlange);
                    }

                    break;

                case UniversalDataSystem.Israel:
                    result.Add(TypeOfLoadCase.DeadWeight);
                    result.Add(TypeOfLoadCase.WindIL);
                    result.Add(TypeOfLoadCase.SuctionIL);
                    result.Add(TypeOfLoadCase.TrimmerIL);

                    if (report)
                    {
                        foreach (var typeOfLoadCase in UniversalDataHelper.GetAvailablePFLoadCases(data, data.LoadingArea))
                        {
                            result.Add(typeOfLoadCase);
                        }
                    }
                    else
                    {
                        result.Add(TypeOfLoadCase.ForceWeb);
                        result.Add(TypeOfLoadCase.ForceFlange);
                    }

                    break;

                case UniversalDataSystem.USA:
                    result.Add(TypeOfLoadCase.DeadWeight);
                    result.Add(TypeOfLoadCase.MovingLoad);
                    result.Add(TypeOfLoadCase.RoofMaintenance);

                    if (!report)
                    {
                        result.Add(TypeOfLoadCase.InitImperfections1);
                        result.Add(TypeOfLoadCase.InitImperfections2);
                    }

                    // Unlike Norm and Israel, the USA system adds point-force cases to a report
                    // only when IsLoadForces is set, and it adds them before the wind cases.
                    if (report && data.IsLoadForces)
                    {
                        foreach (var typeOfLoadCase in UniversalDataHelper.GetAvailablePFLoadCases(data, data.LoadingArea))
                        {
                            result.Add(typeOfLoadCase);
                        }
                    }

                    // This case is added in both report and input mode, but only when load forces
                    // are enabled for Canada.
                    if (data.IsLoadForces && data.CountryCode == CountryCode.CA)
                        result.Add(TypeOfLoadCase.BottomFlangeRoofMaintenance);

                    // Leeward adds the left wind case and Windward adds the right one, each with
                    // its FP variant outside reports. Both adds bottom flange cases and no wind
                    // case, and any other area adds nothing here.
                    switch (data.LoadingArea)
                    {
                        case LoadingArea.Leeward:
                            result.Add(TypeOfLoadCase.WindLeft);

                            if (!report)
                                result.Add(TypeOfLoadCase.WindLeftFP);

                            break;

                        case LoadingArea.Windward:
                            result.Add(TypeOfLoadCase.WindRight);

                            if (!report)
                                result.Add(TypeOfLoadCase.WindRightFP);

                            break;

                        case LoadingArea.Both:
                            result.Add(TypeOfLoadCase.BottomFlangeDeadWeight);

                            if (!report)
                                result.Add(TypeOfLoadCase.BottomFlangeMovingLoad);

                            break;
                    }

                    break;
                // Unknown systems fall through and return the empty list.
                default:
                    break;
            }

            return result;
        }

        #endregion
    }
}
