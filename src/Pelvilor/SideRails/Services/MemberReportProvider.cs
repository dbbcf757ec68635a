/*
 * Builds the HTML design report for a side rail member and saves it, returning the result of Save.
 * CreateReport keeps the model in the data field, writes the chapters in order and then closes the
 * HTML. The chapters are the header, beam image, geometry and loads, utilization results, optional
 * fire resistance, criteria, combination descriptions and notes. WriteNotes also reads the data
 * field, so it depends on CreateReport having set it first. One criticalCombinationsIndex list is
 * filled by whichever results writer runs and is then read by the fire chapter and the combination
 * report.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.Common;
using Pelvilor.Common.Html;
using Pelvilor.Common.Profiles;
using Pelvilor.Common.Report;
using Pelvilor.DataModel;
using Pelvilor.DataModel.SideRails;

namespace Pelvilor.SideRails.Services
{
  internal sealed class MemberReportProvider : ReportProvider
  {
    /// <summary>
    /// Assigned at the start of CreateReport and read later by WriteNotes, so it holds the model of
    /// the most recent report built by this instance.
    /// </summary>
    private SideRailsData2 data;

    public MemberReportProvider(string outputDir, CultureInfo culture)
      : base(outputDir, culture)
    {
    }

    public override Modules Module => Modules.Member;

    public override string CreateReport(
      IUserInfo userInfo,
      IList<TypeOfLoadCase> availableLoadCases,
      IList<(CombinationCritical, CombinationCritical)> combinationCriticals,
      ProjectInfo projectInfo,
      IProject project,
      object model,
      ICheckResults results,
      ISelectedResultsProvider selectedResults)
    {
      // The model must be a SideRailsData2. Otherwise the cast gives null and the first member
      // access on data throws.
      data = model as SideRailsData2;
      StringBuilder sb = new StringBuilder();

      sb.AppendLine(HtmlHelper.BeginHtml());
      sb.AppendLine(HtmlHelper.Head("", Culture));
      sb.AppendLine(HtmlHelper.BeginBody());

      string projectNote = CreateHeader(userInfo, projectInfo, project, data.ProjectNote);
      sb.AppendLine(HtmlHelper.BeginHeaderFooterTable(projectNote));

      // Stays empty when there is no fire resistance. Otherwise it gets a leading space, so the
      // header reads either "... X" or has nothing inserted.
      string frType = "";
      if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
      {
        frType = $" {GetFR_Type(data.FireResistanceData)}";
      }

      // The header arguments are the system name in upper case, the optional fire suffix, and a
      // text picked by system: SimpleBeam gets its own text, and every other system value gets the
      // same-span text.
      sb.AppendLine(HtmlHelper.Header1(string.Format(GetString("SR_ReportHeader"),
        data.TalvedexSystem.ToString().ToUpper(),
        frType,
        GetString(data.TalvedexSystem == TalvedexSystem.SimpleBeam ? "SSR_ReportHeaderSimpleBeam" : "SSR_ReportHeaderSameSpan"))));

      WriteCountryCode(data.CountryCode, sb);

      // If selectedResults is null, or a bay result is not a ProfileResult, the matching local
      // ends up null.
      object currResults = selectedResults?.GetBayResult(BayType.End);
      ProfileResult endBayResult = currResults as ProfileResult;

      currResults = selectedResults?.GetBayResult(BayType.Inner);
      ProfileResult innBayResult = currResults as ProfileResult;

      WriteBeamImage(data, results, endBayResult, innBayResult, sb);

      sb.AppendLine(HtmlHelper.NewLine);
      sb.AppendLine(HtmlHelper.NewLine);

      sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("SR_GeomAndLoadTableHeader"), GeometryChapterId));
      sb.AppendLine(HtmlHelper.BeginChapter(""));
      sb.AppendLine(HtmlHelper.BeginChapterContent(GeometryChapterId));
      WriteLoadAndGeometryTable(data, sb, endBayResult, innBayResult, results);
      sb.AppendLine(HtmlHelper.EndChapterContent());
      sb.AppendLine(HtmlHelper.EndChapter());
      sb.AppendLine(HtmlHelper.NewLine);

      sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("SSR_ProfileUtilizationUlsSls"), ResultsChapterId));
      sb.AppendLine(HtmlHelper.BeginChapter(""));
      sb.AppendLine(HtmlHelper.BeginChapterContent(ResultsChapterId));

      // Collects the indices of critical combinations while the result rows are written. It must
      // be filled before the fire chapter and the combination report, which both read it.
      IList<int> criticalCombinationsIndex = new List<int>();

      if (!data.IsExtendedInput)
      {
        WriteStandardResults(data, endBayResult, innBayResult, sb, criticalCombinationsIndex);
      }
      else
      {
        WriteExtendedResults(data, results, sb, criticalCombinationsIndex);
      }

      // Extended input has a longer results table, so the fire chapter or the following chapter
      // starts on a new page.
      if (data.IsExtendedInput)
      {
        sb.AppendLine(HtmlHelper.PageBreak);
      }

      if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
      {
        // Each entry holds the result, the profile label and a suffix. The suffix is empty in
        // standard mode and is a zone label in extended mode.
        List<(ProfileResult, string, string)> profileResults = new List<(ProfileResult, string, string)>();

        if (!data.IsExtendedInput)
        {
          // Standard mode always adds two entries, end bay then inner bay, whatever the system
          // type.
          profileResults.Add((endBayResult, GetString("Profile"), ""));
          profileResults.Add((innBayResult, GetString("Profile"), ""));
        }
        else
        {
          // Zones are numbered from one, so the third zone becomes " Zone 3", using the localized
          // word.
          SameSpanResultsExtended extendedResults = results as SameSpanResultsExtended;
          for (int i = 0; i < extendedResults.ProfileResults.Count; i++)
          {
            string zonePrefix = $" {GetString("SSR_Zone")} {i + 1}";
            profileResults.Add((extendedResults.ProfileResults[i], GetString("Profile"), zonePrefix));
          }
        }

        // Only affects spacing. Standard same-span input with the simplified fire method gets a
        // page break for US and CA, and a blank line for other countries. Other standard input
        // gets a blank line, and extended input already received a page break above.
        if (!data.IsExtendedInput && data.TalvedexSystem == TalvedexSystem.SameSpan && data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.Simplified)
        {
          if (data.CountryCode == CountryCode.US || data.CountryCode == CountryCode.CA)
          {
            sb.AppendLine(HtmlHelper.PageBreak);
          }
          else
          {
            sb.AppendLine(HtmlHelper.NewLine);
          }
        }
        else if (!data.IsExtendedInput)
        {
          sb.AppendLine(HtmlHelper.NewLine);
        }

        WriteFireResistanceChapter(sb, criticalCombinationsIndex, data.FireResistanceData, data.CountryCode, profileResults, new List<bool>() { true, true, false });
        sb.AppendLine(HtmlHelper.PageBreak);
      }

      sb.AppendLine(HtmlHelper.EndChapterContent());
      sb.AppendLine(HtmlHelper.EndChapter());
      sb.AppendLine(HtmlHelper.NewLine);

      WriteCriteriaChapter(data, sb, data.IsExtendedInput);

      if (!data.IsExtendedInput)
      {
        sb.AppendLine(HtmlHelper.NewLine);
      }

      // Fire resistance marks the combinations as accidental. The extreme criticals are chosen
      // from the combination list using the indices gathered while the results were written.
      ReportBuilderBase.CriticalCombinationsReport criticalCombinationsReport =
          new ReportBuilderBase.CriticalCombinationsReport()
          {
            IsAccidental = data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None,
            CriticalCombinationsIndex = criticalCombinationsIndex,
            CriticalCombinationsDouble = ReportBuilderBase.CriticalCombinationsReport.GetExtremeCombinationCriticals(data.CombinationsAndLoadCases, combinationCriticals, criticalCombinationsIndex)
          };
      WriteCombiDescriptionChapter(data.CountryCode, criticalCombinationsReport, data.CombinationsAndLoadCases, availableLoadCases, sb, data.IsExtendedInput);
      sb.AppendLine(HtmlHelper.NewLine);

      WriteNotesChapter(sb);

      sb.AppendLine(HtmlHelper.EndHeaderFooterTable());
      sb.AppendLine(HtmlHelper.EndBody());
      sb.AppendLine(HtmlHelper.EndHtml());

      string strData = sb.ToString();

      return Save(strData, OutputFileName);
    }

    /// <summary>
    /// Writes one table row per zone of the extended results. The results object must be a
    /// SameSpanResultsExtended, and each row's prefix looks like "Zone 1: " with the word's first
    /// letter upper-cased.
    /// </summary>
    private void WriteExtendedResults(SideRailsData2 data, ICheckResults results, StringBuilder sb, IList<int> criticalCombinationsIndex)
    {
      sb.AppendLine(HtmlHelper.BeginTable());
      WriteResultsTableHeader(data, sb);
      sb.AppendLine(HtmlHelper.BeginTableBody());

      var profilePrefix = StringHelper.FirstLetterToUpper(GetString("SSR_Zone"));

      var extendedResults = results as SameSpanResultsExtended;
      for (int i = 0; i < extendedResults.ProfileResults.Count; i++)
      {
        ProfileResult profileResult = extendedResults.ProfileResults[i];
        // Adds this zone's critical combination indices to the shared list before its row is
        // formatted.
        profileResult.AddCriticalCombinationsIndex(criticalCombinationsIndex);

        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.Append(GetProfileResultStandard(data.FireResistanceData, profileResult, $"{profilePrefix} {i + 1}: "));
        sb.AppendLine(HtmlHelper.EndTableRow());
      }

      sb.AppendLine(HtmlHelper.EndTableBody());
      sb.AppendLine(HtmlHelper.EndTable());
    }

    /// <summary>
    /// Turns a bay result into its list of row values with GetProfileResult, then into markup with
    /// FormatProfileResult.
    /// </summary>
    private string GetProfileResultStandard(FireResistanceData fireResistanceData, ProfileResult bayResult, string profilePrefix)
    {
      List<object> prsBayResult = GetProfileResult(fireResistanceData, bayResult, profilePrefix);
      return FormatProfileResult(prsBayResult);
    }

    /// <summary>
    /// Always writes an end bay row, with no prefix for a simple beam. The inner bay row and the
    /// "End bay - " / "Inner bay - " prefixes appear only for same-span systems. endBayResult must
    /// be non-null because a method is called on it.
    /// </summary>
    private void WriteStandardResults(SideRailsData2 data, ProfileResult endBayResult, ProfileResult innBayResult, StringBuilder sb, IList<int> criticalCombinationsIndex)
    {
      bool isBaySystemSameSpan = data.TalvedexSystem == TalvedexSystem.SameSpan;

      sb.AppendLine(HtmlHelper.BeginTable());
      WriteResultsTableHeader(data, sb);
      sb.AppendLine(HtmlHelper.BeginTableBody());

      sb.AppendLine(HtmlHelper.BeginTableRow());

      // A simple beam has a single bay, so its row gets no bay label.
      string profilePrefix = string.Empty;
      if (isBaySystemSameSpan)
      {
        profilePrefix = string.Format("{0} - ", GetString("SS_EndBay"));
      }

      endBayResult.AddCriticalCombinationsIndex(criticalCombinationsIndex);
      sb.Append(GetProfileResultStandard(data.FireResistanceData, endBayResult, profilePrefix));

      sb.AppendLine(HtmlHelper.EndTableRow());

      if (isBaySystemSameSpan)
      {
        // The inner bay adds its indices only when its row is written, so a simple beam adds none
        // from innBayResult.
        innBayResult.AddCriticalCombinationsIndex(criticalCombinationsIndex);

        sb.AppendLine(HtmlHelper.BeginTableRow());
        profilePrefix = string.Format("{0} - ", GetString("SS_InnerBay"));
        sb.Append(GetProfileResultStandard(data.FireResistanceData, innBayResult, profilePrefix));
        sb.AppendLine(HtmlHelper.EndTableRow());
      }

      sb.AppendLine(HtmlHelper.EndTableBody());
      sb.AppendLine(HtmlHelper.EndTable());
    }

    /// <summary>
    /// Writes the fixed notes from the data field set by CreateReport. Note 4 is included only when
    /// the outer flange is restrained, and notes 3 and 5 always appear.
    /// </summary>
    protected override void WriteNotes(StringBuilder sb)
    {
      if (data.OuterFlangeStability == StabilityRestriction.Restrained)
      {
        sb.AppendFormat("<div><div>{0}</div><div>{1}</div><div>{2}</div>",
          GetString("SR_Note3"),
          GetString("SR_Note4"),
          GetString("SR_Note5"));
      }
      else
      {
        sb.AppendFormat("<div><div>{0}</div><div>{1}</div>",
          GetString("SR_Note3"),
          GetString("SR_Note5"));
      }
    }
  }
}
