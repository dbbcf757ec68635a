/*
 * Builds the HTML member report for a side rail design as one string and saves it. CreateReport
 * reads the design from the model and takes the end-bay and inner-bay results from the selected
 * results. It then appends header, geometry, results, optional fire resistance, criteria,
 * combination and notes chapters to a shared StringBuilder. IsExtendedInput chooses the result
 * rows: bay rows from the selected results, or one row per zone from SameSpanResultsExtended. Each
 * Begin call must be matched by its End call in order, or the markup nests wrongly.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using CI.BasicTypes;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common;
using Pelvilor.Common.Html;
using Pelvilor.DataModel;
using Pelvilor.DataModel.SideRails;
using static Pelvilor.Common.Html.HtmlHelper;

namespace Pelvilor.SideRails.Services
{
	internal sealed class MemberReportProvider : ReportProvider
	{
		public MemberReportProvider(string outputDir, CultureInfo culture) : base(outputDir, culture)
		{
		}

		public override Modules Module => Modules.Member;

		public override string CreateReport(Common.IUserInfo userInfo, ProjectInfo projectInfo, Common.IProject project, object model,
			ICheckResults results, CalcController.Results.ISelectedResultsProvider selectedResults)
		{
			// The model must be a SideRailsData2: the as cast yields null otherwise, and the first
			// use of data then throws.
			var data = model as SideRailsData2;
			var sb = new StringBuilder();

			sb.AppendLine(BeginHtml());
			sb.AppendLine(Head("Northwind Steel Sections Ltd.", Culture));

			sb.AppendLine(BeginBody());

			// Header
			string projectNote = CreateHeader(userInfo, projectInfo, project, data.ProjectNote);

			sb.AppendLine(BeginHeaderFooterTable(projectNote));

			// Upper-cases the system name for the title; SimpleBeam picks the simple-beam
			// subtitle, and any other system picks the same-span one.
			sb.AppendLine(Header1(string.Format(GetString("SR_ReportHeader"), $"{data.TalvedexSystem}".ToUpper(), GetString(data.TalvedexSystem == TalvedexSystem.SimpleBeam ? "SSR_ReportHeaderSimpleBeam" : "SSR_ReportHeaderSameSpan"))));
			WriteCountryCode(data.CountryCode, sb);

			// A null selectedResults, or a bay result that is not a ProfileResult, gives null
			// here, and that null is passed on unchanged.
			ProfileResult endBayResult = selectedResults?.GetBayResult(BayType.EndBay) as ProfileResult;

			ProfileResult innBayResult = selectedResults?.GetBayResult(BayType.InnerBay) as ProfileResult;

			WriteBeamImage(data, results, endBayResult, innBayResult, sb);

			sb.AppendLine(NewLine);
			sb.AppendLine(NewLine);

			sb.AppendLine(ChapterHeader(2, GetString("SR_GeomAndLoadTableHeader"), GeometryChapterId, false, false, Culture));

			sb.AppendLine(BeginChapter());
			sb.AppendLine(BeginChapterContent(GeometryChapterId, false));
			WriteLoadAndGeometryTable(data, sb, endBayResult, innBayResult, results);
			sb.AppendLine(EndChapterContent());
			sb.AppendLine(EndChapter());

			sb.AppendLine(NewLine);

			sb.AppendLine(ChapterHeader(2, GetString("SSR_ProfileUtilizationUlsSls"), ResultsChapterId, false, false, Culture));

			sb.AppendLine(BeginChapter());
			sb.AppendLine(BeginChapterContent(ResultsChapterId, false));
			// Standard input writes bay rows from the selected results; extended input writes zone
			// rows from the check results instead.
			if (!data.IsExtendedInput)
			{
				WriteStandardResults(data, endBayResult, innBayResult, sb);
			}
			else
			{
				WriteExtendedResults(data, results, sb);
			}

			if (data.IsExtendedInput)
			{
				sb.AppendLine(PageBreak);
			}

			// Standard input gets both bay results with empty prefixes. Extended input gets one
			// entry per zone labelled with a space, the localized zone word and a 1-based number,
			// so i = 2 gives a label ending in 3.
			var profileResults = new List<(CalcController.Checks.ProfileResult profileResult, string profilePrefix)>();
			if (!data.IsExtendedInput)
			{
				profileResults.Add((endBayResult, ""));
				profileResults.Add((innBayResult, ""));
			}
			else
			{
				// With extended input the results must be SameSpanResultsExtended; otherwise this
				// cast gives null and reading ProfileResults throws.
				var sameSpanResult = results as SameSpanResultsExtended;
				for (int i = 0; i < sameSpanResult.ProfileResults.Count; i++)
				{
					string localizedZoneName = " " + GetString("SSR_Zone") + " " + (i + 1);
					profileResults.Add((sameSpanResult.ProfileResults[i], localizedZoneName));
				}
			}

			// If the fire resistance is in time = 0 minutes, the whole fire resistance chapter is not on the report.
			if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.Time_0_Minutes)
			{
				// Spacing before the fire chapter: standard same-span Method2POI gets a page break
				// for AustraliaFRL or NZ and a new line otherwise. Other standard input gets a new
				// line, and extended input gets nothing here because it already had a page break.
				if (!data.IsExtendedInput && data.TalvedexSystem == TalvedexSystem.SameSpan && data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.Method2POI)
				{
					if (data.CountryCode == CountryCode.AustraliaFRL || data.CountryCode == CountryCode.NZ)
					{
						sb.AppendLine(PageBreak);
					}
					else
					{
						sb.AppendLine(NewLine);
					}
				}
				else if (!data.IsExtendedInput)
				{
					sb.AppendLine(NewLine);
				}

				WriteFireResistanceChapter(sb, data.FireResistanceData, data.CountryCode, profileResults, new List<bool> { true, true, false });

				sb.AppendLine(PageBreak);
			}

			// The results chapter closes only here, so the fire resistance chapter sits inside it.
			sb.AppendLine(EndChapterContent());
			sb.AppendLine(EndChapter());

			sb.AppendLine(NewLine);

			WriteCriteriaChapter(data, sb, data.IsExtendedInput);
			if (!data.IsExtendedInput)
			{
				sb.AppendLine(NewLine);
			}

			// Uses the same condition that gated the fire chapter, so this chapter's fire flag
			// matches whether that chapter was written.
			WriteCombiDescriptionChapter(data.CountryCode, sb, data.IsExtendedInput,
				fireResistance: data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.Time_0_Minutes);

			sb.AppendLine(NewLine);

			WriteNotesChapter(sb);

			sb.AppendLine(EndHeaderFooterTable());
			sb.AppendLine(EndBody());
			sb.AppendLine(EndHtml());

			var reportText = sb.ToString();

			return Save(reportText, OutputFileName);
		}

		/// <summary>
		/// Writes one row per zone in ProfileResults order, each prefixed like "Zone 1: " with the
		/// zone word's first letter upper-cased. Numbering starts at 1.
		/// </summary>
		private void WriteExtendedResults(SideRailsData2 data, ICheckResults results, StringBuilder sb)
		{
			sb.AppendLine(BeginTable());
			WriteResultsTableHeader(data, sb);

			sb.AppendLine(BeginTableBody());

			string localizedZoneName = StringHelper.FirstLetterToUpper(GetString("SSR_Zone"));
			SameSpanResultsExtended result = results as SameSpanResultsExtended;
			for (int i = 0; i < result.ProfileResults.Count; i++)
			{
				ProfileResult profileResult = result.ProfileResults[i];
				sb.AppendLine(BeginTableRow());
				sb.Append(GetProfileResultStandard(data.FireResistanceData, profileResult, $"{localizedZoneName} {i + 1}: "));
				sb.AppendLine(EndTableRow());
			}

			sb.AppendLine(EndTableBody());
			sb.AppendLine(EndTable());
		}


		/// <summary>
		/// Builds the row data with GetProfileResult and turns it into markup with
		/// FormatProfileResult; the prefix labels the row.
		/// </summary>
		private string GetProfileResultStandard(FireResistanceData fireResistanceData, ProfileResult bayResult, string profilePrefix)
		{
			return FormatProfileResult(GetProfileResult(fireResistanceData, bayResult, profilePrefix));
		}

		/// <summary>
		/// A simple beam gets a single unlabelled end-bay row and ignores innBayResult. Same span
		/// gets an end-bay row and then an inner-bay row, each labelled with the localized bay name
		/// and " - ".
		/// </summary>
		private void WriteStandardResults(SideRailsData2 data, ProfileResult endBayResult, ProfileResult innBayResult, StringBuilder sb)
		{
			bool isSameSpan = data.TalvedexSystem == TalvedexSystem.SameSpan;

			sb.AppendLine(BeginTable());
			WriteResultsTableHeader(data, sb);

			sb.AppendLine(BeginTableBody());

			sb.AppendLine(BeginTableRow());

			string prefix = string.Empty;
			if (isSameSpan)
			{
				prefix = $"{GetString("SS_EndBay")} - ";
			}

			sb.Append(GetProfileResultStandard(data.FireResistanceData, endBayResult, prefix));

			sb.AppendLine(EndTableRow());

			if (isSameSpan)
			{
				sb.AppendLine(BeginTableRow());
				prefix = $"{GetString("SS_InnerBay")} - ";
				sb.Append(GetProfileResultStandard(data.FireResistanceData, innBayResult, prefix));
				sb.AppendLine(EndTableRow());
			}

			sb.AppendLine(EndTableBody());
			sb.AppendLine(EndTable());
		}
	}
}
