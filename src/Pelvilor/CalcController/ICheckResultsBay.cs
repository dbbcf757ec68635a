/*
 * Describes one bay's check outcome: result sections for the left lap, right lap, span and
 * support, plus deflection, serviceability and second-order values, limits, status codes, download
 * contributions and download and uplift check ratios.
 */
using System;
using CI.StructModel.Structure;
using Pelvilor.DataModel;
namespace Pelvilor.CalcController;

public interface ICheckResultsBay
{
    ICheckResultsSection LeftLap { get; }
    ICheckResultsSection RightLap { get; }
    ICheckResultsSection Span { get; }
    ICheckResultsSection Support { get; }
    float Deflection { get; }
    double RatioSls { get; }
    double SecondOrderFactor { get; }
    int ShortBayLimit { get; }
    int LapFactorLimit { get; }
    int NegativeDeflStatus { get; }
    int WuplNegativeDeflStatus { get; }
    bool IsDeflectionSpecialCombi { get; }
    float Download_ContributionRafter { get; }
    float Download_ContributionRoofCladding { get; }
    float Download_ContributionRoofUnderlayment { get; }
    float Download_ContributionRestraint { get; }
    /// <summary>
    /// Each check ratio has a download and an uplift form, each covering profile, bending, and
    /// shear with bending.
    /// </summary>
    float DownloadProfileCheckRatio { get; }
    float DownloadBendingCheckRatio { get; }
    float DownloadShearAndBendingCheckRatio { get; }
    float UpliftProfileCheckRatio { get; }
    float UpliftBendingCheckRatio { get; }
    float UpliftShearAndBendingCheckRatio { get; }
    bool IsInstability { get; }
}
