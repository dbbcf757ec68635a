/*
 * Builds the HTML structural report for a mezzanine floor and writes it to the output file.
 * CreateReport lays out each chapter in turn: material, the main image, total weight, input data,
 * floor beam A and B results, girder results, fire resistance, joints, design criteria, load
 * combinations, reactions and notes. The report type "D" switches the beam and girder chapters to
 * per-member tables with forces. Otherwise each member group gets one summary table. The beam and
 * girder writers fill a shared list of critical combination indexes that the fire and combination
 * chapters read later, so those result chapters must be written first.
 */
using CI;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.Common;
using Pelvilor.Common.Converters;
using Pelvilor.Common.Html;
using Pelvilor.Common.Profiles;
using Pelvilor.Common.Report;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using FemResults = Pelvilor.CalcController.MezzanineFloors.FemResults;

namespace Pelvilor.MezzanineFloors.Report
{
	internal class FloorStructureReportBuider : MezzanineFloorsReportBuilderBase
	{
		/// <summary>
		/// Holds one row of the fire resistance chapter. Floor beams with the same profile, load
		/// width and span are merged into a single row whose Name lists every merged beam.
		/// </summary>
		private sealed class FireProfileResultsOut
		{
			internal ProfileResult ProfileResult { get; set; }

			/// <summary>
			/// Load width used as part of the merge key, compared with a tolerance of 1e-10.
			/// </summary>
			internal double LoadWidth { get; set; }

			/// <summary>
			/// Span used as part of the merge key. The girder row is given 0.0 and is added
			/// directly, so it is never merged with beam rows.
			/// </summary>
			internal double Length { get; set; }

			internal string Name { get; set; }
		}

		private const string ImageName = "FloorStructure";

		/// <summary>
		/// Display size passed to AddDetailImage for the whole-structure picture.
		/// </summary>
		private System.Windows.Size ImageStructureSize = new System.Windows.Size(650.0, 290.0);

		private const string ImageExtension = ".png";

		/// <summary>
		/// Display size passed to AddDetailImage for each joint picture.
		/// </summary>
		private System.Windows.Size ImageJoinSize = new System.Windows.Size(650.0, 270.0);

		/// <summary>
		/// Report variant chosen by the caller. Only the value "D" is tested: it selects detailed
		/// member tables, skips the page break after the input data and is passed through to the
		/// joint writer.
		/// </summary>
		private readonly string ReportType;

		public FloorStructureReportBuider(string outputDir, System.Globalization.CultureInfo culture, string type)
			: base(outputDir, culture)
		{
			ReportType = type;
		}

		/// <summary>
		/// Appends every chapter to one StringBuilder in reading order and saves the finished HTML
		/// under base.OutputFileName. results is cast to FloorStructureResults and used without a
		/// null check, so callers must pass that type. images must hold a join image for each
		/// connection result.
		/// </summary>
		public override string CreateReport(MezzanineFloorsData data, IList<TypeOfLoadCase> availableLoadCases, IList<CombinationCritical> combinationCriticals, IUserInfo userInfo, ICheckResults results, ProjectInfo projectItemInfo, IProject project, ReportImages images)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.AppendLine(HtmlHelper.BeginHtml());
			stringBuilder.AppendLine(HtmlHelper.Head(string.Empty, base.Culture));
			stringBuilder.AppendLine(HtmlHelper.BeginBody());
			string header = CreateHeader(userInfo, projectItemInfo, project, data.ProjectNote);
			stringBuilder.AppendLine(HtmlHelper.BeginHeaderFooterTable(header));
			string empty = string.Empty;
			// A fire resistance type other than 0 appends the fire type text to the main heading,
			// for example "<heading> <fire type>". Otherwise the heading stands alone.
			if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != 0)
			{
				empty = " " + GetFR_Type(data.FireResistanceData);
			}
			stringBuilder.AppendLine(HtmlHelper.Header1(GetString("StructureReportHeader") + empty));
			WriteCountryCode(data.CountryCode, stringBuilder);
			stringBuilder.AppendLine(HtmlHelper.NewLine);
			FloorStructureResults floorStructureResults = results as FloorStructureResults;
			stringBuilder.AppendLine(HtmlHelper.StartBlockNoBreak);
			stringBuilder.AppendLine(HtmlHelper.BeginChapter(string.Empty));
			stringBuilder.AppendLine(HtmlHelper.BeginChapterContent("Material", false));
			stringBuilder.AppendFormat("<h4>{0}</h4>", GetMaterialFullText(data.CountryCode));
			stringBuilder.AppendLine(HtmlHelper.EndChapterContent());
			stringBuilder.AppendLine(HtmlHelper.EndChapter());
			stringBuilder.AppendLine(HtmlHelper.EndBlockNoBreak);
			stringBuilder.AppendLine(HtmlHelper.StartBlockNoBreak);
			stringBuilder.AppendLine(HtmlHelper.BeginChapter(string.Empty));
			stringBuilder.AppendLine(HtmlHelper.BeginChapterContent("MainImage", false));
			AddDetailImage(images.FS_Whole, ImageStructureSize, "FloorStructure_whole.png", stringBuilder, string.Empty);
			stringBuilder.AppendLine(HtmlHelper.EndChapterContent());
			stringBuilder.AppendLine(HtmlHelper.EndChapter());
			stringBuilder.AppendLine(HtmlHelper.EndBlockNoBreak);
			stringBuilder.AppendLine(HtmlHelper.NewLine);
			stringBuilder.AppendLine(HtmlHelper.StartBlockNoBreak);
			stringBuilder.AppendLine(HtmlHelper.BeginChapter(string.Empty));
			stringBuilder.AppendLine(HtmlHelper.ChapterHeader(4, GetString("MF_TotalWeightOfMezzStruct"), "Totalweight", false, false, base.Culture));
			stringBuilder.AppendLine(HtmlHelper.BeginChapterContent("TotalWeight", false));
			WriteTotalWeightTable(stringBuilder, floorStructureResults);
			stringBuilder.AppendLine(HtmlHelper.EndChapterContent());
			stringBuilder.AppendLine(HtmlHelper.EndChapter());
			stringBuilder.AppendLine(HtmlHelper.EndBlockNoBreak);
			stringBuilder.AppendLine(HtmlHelper.NewLine);
			stringBuilder.AppendLine(HtmlHelper.StartBlockNoBreak);
			stringBuilder.AppendLine(HtmlHelper.BeginChapter(string.Empty));
			stringBuilder.AppendLine(HtmlHelper.ChapterHeader(2, GetString("MF_StructureInputData"), "Input", false, false, base.Culture));
			stringBuilder.AppendLine(HtmlHelper.BeginChapterContent("Input", false));
			WriteStructureInputDataTable(stringBuilder, data, floorStructureResults);
			stringBuilder.AppendLine(HtmlHelper.EndChapterContent());
			stringBuilder.AppendLine(HtmlHelper.EndChapter());
			stringBuilder.AppendLine("<div style='padding-bottom:10px;'>&nbsp;</div>");
			stringBuilder.AppendLine(HtmlHelper.EndBlockNoBreak);
			// The detailed variant keeps the member chapters directly after the input data, while
			// the summary variant starts them on a new page.
			if (ReportType != "D")
			{
				stringBuilder.AppendLine(HtmlHelper.PageBreak);
			}
			// Collects critical combination indexes as each member result is written. It is read
			// by the fire chapter and by the combinations chapter further down.
			IList<int> criticalCombinationsIndex = new List<int>();
			stringBuilder.AppendLine(HtmlHelper.StartBlockNoBreak);
			stringBuilder.AppendLine(HtmlHelper.BeginChapter(string.Empty));
			stringBuilder.AppendLine(HtmlHelper.ChapterHeader(1, GetString("BeamsResults"), "Beams", false, false, base.Culture));
			stringBuilder.AppendLine(HtmlHelper.BeginChapterContent("Beams", false));
			// The A chapter is written only when A results exist. Its heading shows the span in
			// metres as stored in the data.
			if (floorStructureResults.BeamsA.Count != 0)
			{
				stringBuilder.AppendLine(HtmlHelper.BeginChapter(string.Empty));
				stringBuilder.AppendLine(HtmlHelper.ChapterHeader(4, GetString("FloorBeam") + " A - " + GetString("Span") + " l = " + data.FloorBeamLengthA + " m", "BeamsA", false, false, base.Culture));
				stringBuilder.AppendLine(HtmlHelper.BeginChapterContent("BeamsA", false));
				// Both writers add the selected result's critical combinations to the shared list,
				// so the list is filled in either variant.
				if (ReportType == "D")
				{
					WriteBeamsResultsDetailed("A", stringBuilder, floorStructureResults, data, criticalCombinationsIndex);
				}
				else
				{
					WriteBeamsResults("A", stringBuilder, floorStructureResults, data, criticalCombinationsIndex);
				}
				stringBuilder.AppendLine(HtmlHelper.EndChapterContent());
				stringBuilder.AppendLine(HtmlHelper.EndChapter());
			}
			// B beams exist only in the BothSides layout. B results left over from another layout
			// are ignored.
			if (data.FloorStructureType == FloorStructureTypeEnum.BothSides && floorStructureResults.BeamsB.Count != 0)
			{
				stringBuilder.AppendLine(HtmlHelper.BeginChapter(string.Empty));
				stringBuilder.AppendLine(HtmlHelper.ChapterHeader(4, GetString("FloorBeam") + " B - " + GetString("Span") + " l = " + data.FloorBeamLengthB + " m", "BeamsB", false, false, base.Culture));
				stringBuilder.AppendLine(HtmlHelper.BeginChapterContent("BeamsB", false));
				if (ReportType == "D")
				{
					WriteBeamsResultsDetailed("B", stringBuilder, floorStructureResults, data, criticalCombinationsIndex);
				}
				else
				{
					WriteBeamsResults("B", stringBuilder, floorStructureResults, data, criticalCombinationsIndex);
				}
				stringBuilder.AppendLine(HtmlHelper.EndChapterContent());
				stringBuilder.AppendLine(HtmlHelper.EndChapter());
			}
			stringBuilder.AppendLine(HtmlHelper.NewLine);
			stringBuilder.AppendLine(HtmlHelper.EndChapterContent());
			stringBuilder.AppendLine(HtmlHelper.EndChapter());
			stringBuilder.AppendLine(HtmlHelper.EndBlockNoBreak);
			stringBuilder.AppendLine(HtmlHelper.StartBlockNoBreak);
			stringBuilder.AppendLine(HtmlHelper.BeginChapter(string.Empty));
			stringBuilder.AppendLine(HtmlHelper.ChapterHeader(1, GetString("GirderResult"), "Girder", false, false, base.Culture));
			stringBuilder.AppendLine(HtmlHelper.BeginChapterContent("Girder", false));
			stringBuilder.AppendLine(HtmlHelper.Header4(GetString("Girder") + " - " + GetString("Span") + " l = " + data.GirderLength + " m"));
			// The girder chapter has no count check, unlike the beam chapters. The writers index
			// Girders.ProfileResults by the selected index directly.
			if (ReportType == "D")
			{
				WriteBeamsResultsDetailed("G", stringBuilder, floorStructureResults, data, criticalCombinationsIndex);
			}
			else
			{
				WriteBeamsResults("G", stringBuilder, floorStructureResults, data, criticalCombinationsIndex);
			}
			stringBuilder.AppendLine(HtmlHelper.EndChapterContent());
			stringBuilder.AppendLine(HtmlHelper.EndChapter());
			stringBuilder.AppendLine(HtmlHelper.EndBlockNoBreak);
			// Gathers the rows for the fire chapter: every A beam, then B beams when the layout is
			// BothSides, then the girder. Duplicate beams collapse into one row through
			// AddFireProfileResultsOut.
			List<FireProfileResultsOut> fireResults = new List<FireProfileResultsOut>();
			for (int i = 0; i < floorStructureResults.BeamsA.Count; i++)
			{
				ProfileResult profileResults = GetProfileResults(floorStructureResults.BeamsA[i]);
				AddFireProfileResultsOut(fireResults, profileResults, data.FloorBeamLengthA);
			}
			if (data.FloorStructureType == FloorStructureTypeEnum.BothSides && floorStructureResults.BeamsB.Count != 0)
			{
				for (int j = 0; j < floorStructureResults.BeamsB.Count; j++)
				{
					ProfileResult profileResultsB = GetProfileResults(floorStructureResults.BeamsB[j]);
					AddFireProfileResultsOut(fireResults, profileResultsB, data.FloorBeamLengthB);
				}
			}
			ProfileResult girderProfileResults = GetProfileResults(floorStructureResults.Girders);
			if (girderProfileResults != null)
			{
				// The girder row takes its name from the extreme profile result plus the localized
				// girder label, and its load width from that result.
				FireProfileResultsOut girderFireResult = new FireProfileResultsOut
				{
					Length = 0.0,
					LoadWidth = girderProfileResults.LoadWidth,
					Name = girderProfileResults.Name + " - " + GetString("Girder"),
					ProfileResult = girderProfileResults
				};
				fireResults.Add(girderFireResult);
			}
			// The fire chapter is written only when fire resistance is active. It receives the
			// merged rows and the critical indexes gathered from the beam and girder sections
			// above.
			if (data.FireResistanceData.IsFireResistance())
			{
				// Each tuple holds the profile result, the localized column label and the merged
				// row name.
				List<(ProfileResult, string, string)> fireProfiles = new List<(ProfileResult, string, string)>();
				GirderResults girderResults = floorStructureResults.Girders.ProfileResults[floorStructureResults.Girders.SelectedResultIndex];
				foreach (FireProfileResultsOut fireResult in fireResults)
				{
					fireProfiles.Add((fireResult.ProfileResult, GetString("Profile"), fireResult.Name));
				}
				stringBuilder.AppendLine(HtmlHelper.StartBlockNoBreak);
				stringBuilder.AppendLine(HtmlHelper.NewLine);
				// The three flags are passed as given. The third one comes from the selected
				// girder result.
				WriteFireResistanceChapter(stringBuilder, criticalCombinationsIndex, data.FireResistanceData, data.CountryCode, fireProfiles, new List<bool>
				{
					false,
					true,
					girderResults.UpdateFireResistanceMethod
				});
				stringBuilder.AppendLine(HtmlHelper.EndBlockNoBreak);
			}
			// Each joint gets its own subchapter. Without connection results, a page break takes
			// the chapter's place so the design criteria still begin on a new page.
			if (floorStructureResults.Connections != null)
			{
				stringBuilder.AppendLine(HtmlHelper.StartBlockNoBreak);
				stringBuilder.AppendLine(HtmlHelper.BeginChapter(string.Empty));
				stringBuilder.AppendLine(HtmlHelper.ChapterHeader(1, GetString("JoinsResults"), "ConnChapter", false, false, base.Culture));
				stringBuilder.AppendLine(HtmlHelper.BeginChapterContent("ConnChapter", false));
				WriteConnectionResults(stringBuilder, floorStructureResults, images);
				stringBuilder.AppendLine(HtmlHelper.NewLine);
				stringBuilder.AppendLine(HtmlHelper.EndChapterContent());
				stringBuilder.AppendLine(HtmlHelper.EndChapter());
				stringBuilder.AppendLine(HtmlHelper.EndBlockNoBreak);
			}
			else
			{
				stringBuilder.AppendLine(HtmlHelper.PageBreak);
			}
			stringBuilder.AppendLine(HtmlHelper.BeginChapter(string.Empty));
			stringBuilder.AppendLine(HtmlHelper.ChapterHeader(4, GetString("SSR_DesignCriteria"), "Crit", false, false, base.Culture));
			stringBuilder.AppendLine(HtmlHelper.BeginChapterContent("Crit", false));
			WriteCriteriaTable(stringBuilder, data);
			stringBuilder.AppendLine(HtmlHelper.NewLine);
			stringBuilder.AppendLine(HtmlHelper.EndChapterContent());
			stringBuilder.AppendLine(HtmlHelper.EndChapter());
			// IsAccidental follows whether fire resistance is active. The simple critical list is
			// built from the combinations data, the critical records and the indexes collected by
			// the member writers.
			Pelvilor.Common.Report.ReportBuilderBase.CriticalCombinationsReport combinationsAndCriticalCombinations = new Pelvilor.Common.Report.ReportBuilderBase.CriticalCombinationsReport
			{
				IsAccidental = (data.FireResistanceData != null && data.FireResistanceData.IsFireResistance()),
				CriticalCombinationsIndex = criticalCombinationsIndex,
				CriticalCombinationsSimple = Pelvilor.Common.Report.ReportBuilderBase.CriticalCombinationsReport.GetExtremeCombinationCriticals(data.CombinationsAndLoadCases, combinationCriticals, criticalCombinationsIndex, true)
			};
			WriteCombiDescriptionChapter(data.CountryCode, combinationsAndCriticalCombinations, data.CombinationsAndLoadCases, availableLoadCases, stringBuilder, false);
			stringBuilder.AppendLine(HtmlHelper.NewLine);
			// The reaction chapter is written only when girder reactions exist. Its profile map
			// has one entry, keyed 1, holding the girder's extreme profile name.
			if (((results as FloorStructureResults).Girders.Reactions != null))
			{
				IDictionary<int, string> dictionary = new Dictionary<int, string>();
				dictionary.Add(1, girderProfileResults.Profile);
				WriteReactionChapter(data.CountryCode, data.CombinationsAndLoadCases, combinationCriticals, availableLoadCases, (results as FloorStructureResults).Girders.Reactions.ReactionsLoadCase, null, dictionary, stringBuilder, false);
			}
			stringBuilder.AppendLine(HtmlHelper.BeginChapter(string.Empty));
			stringBuilder.AppendLine(HtmlHelper.ChapterHeader(4, GetString("SSR_Notes"), "Notes", false, false, base.Culture));
			stringBuilder.AppendLine(HtmlHelper.BeginChapterContent("Notes", false));
			WriteNotesMezzanine(stringBuilder, data, floorStructureResults.Connections);
			stringBuilder.AppendLine(HtmlHelper.NewLine);
			stringBuilder.AppendLine(HtmlHelper.EndChapterContent());
			stringBuilder.AppendLine(HtmlHelper.EndChapter());
			stringBuilder.AppendLine(HtmlHelper.EndHeaderFooterTable());
			stringBuilder.AppendLine(HtmlHelper.EndBody());
			stringBuilder.AppendLine(HtmlHelper.EndHtml());
			string result = Save(string.Empty, base.OutputFileName);
			string html = stringBuilder.ToString();
			Save(html, base.OutputFileName);
			return result;
		}

		/// <summary>
		/// Writes a single-row table of weights: floor beams, floor beams B when any B results
		/// exist, girder and the bold total. When B results are present, the first header gains the
		/// suffix " A" so both beam columns can be told apart.
		/// </summary>
		private void WriteTotalWeightTable(StringBuilder sb, FloorStructureResults fsr)
		{
			IList<FloorBeamResults> beamsB = fsr.BeamsB;
			// B is detected from the result list, not from the layout, so this table shows B
			// weights whenever B results exist.
			bool hasBeamsB = beamsB != null && beamsB.Any();
			string beamsAHeader = GetString("MF_FloorBeams");
			double weight = GetWeight(fsr.Girders);
			double beamsAWeight = GetWeight(fsr.BeamsA);
			double beamsBWeight = 0.0;
			if (hasBeamsB)
			{
				beamsAHeader += " A";
				beamsBWeight = GetWeight(fsr.BeamsB);
			}
			sb.AppendLine(HtmlHelper.BeginTable());
			sb.AppendLine(HtmlHelper.BeginTableBody());
			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.AppendFormat("<th>{0}</th>", beamsAHeader);
			if (hasBeamsB)
			{
				sb.AppendFormat("<th>{0}</th>", GetString("MF_FloorBeams") + " B");
			}
			sb.AppendFormat("<th>{0}</th>", GetString("Girder"));
			sb.AppendFormat("<th><b>{0}</b></th>", GetString("Total"));
			sb.AppendLine(HtmlHelper.EndTableRow());
			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.AppendFormat("<td class='center'>{0}</td>", ToString(beamsAWeight, Pelvilor.Common.UnitConverters.WeightConverter, "default", true));
			if (hasBeamsB)
			{
				sb.AppendFormat("<td class='center'>{0}</td>", ToString(beamsBWeight, Pelvilor.Common.UnitConverters.WeightConverter, "default", true));
			}
			sb.AppendFormat("<td class='center'>{0}</td>", ToString(weight, Pelvilor.Common.UnitConverters.WeightConverter, "default", true));
			// The total adds girder, A and B weights. With no B results, beamsBWeight stays 0.0.
			// For example, 800 + 1200 + 0 gives 2000 before unit conversion.
			sb.AppendFormat("<td class='center'><b>{0}</b></td>", ToString(weight + beamsAWeight + beamsBWeight, Pelvilor.Common.UnitConverters.WeightConverter, "default", true));
			sb.AppendLine(HtmlHelper.EndTableRow());
			sb.AppendLine(HtmlHelper.EndTableBody());
			sb.AppendLine(HtmlHelper.EndTable());
		}

		/// <summary>
		/// Returns the total weight of the selected girder's extreme result. Any exception, such as
		/// null girders or an index out of range, yields 0.0.
		/// </summary>
		private double GetWeight(GirdersResults girders)
		{
			try
			{
				return girders.ProfileResults[girders.SelectedResultIndex].Extreme.TotalWeight;
			}
			catch
			{
			}
			return 0.0;
		}

		/// <summary>
		/// Sums, over every beam group, the selected profile's total weight times the number of
		/// beams in the group. For example, groups of 3 × 50 and 2 × 40 give 230. Any exception
		/// makes the whole sum 0.0, not a partial sum. An empty list also gives 0.0.
		/// </summary>
		private static double GetWeight(IList<FloorBeamResults> floorBeams)
		{
			try
			{
				return floorBeams.Sum((FloorBeamResults x) => x.ProfileResults[x.SelectedResultIndex].ProfileResult.TotalWeight * x.BeamsInGroup);
			}
			catch
			{
			}
			return 0.0;
		}

		/// <summary>
		/// Merges a beam into an existing row when the profile name matches and load width and span
		/// are equal within 1e-10. The merge appends ", " plus the beam's name to that row's Name.
		/// Otherwise a new row is added, named " - " plus the localized floor beam label and the
		/// beam's name. For example, two beams with the same profile, a load width of 1.2 and a
		/// span of 4.0 produce one row listing both names.
		/// </summary>
		private void AddFireProfileResultsOut(List<FireProfileResultsOut> listRes, ProfileResult profileResults, double floorBeamLengthA)
		{
			foreach (FireProfileResultsOut listRe in listRes)
			{
				if (listRe.ProfileResult.Profile == profileResults.Profile && CI.Extension.IsEqual(listRe.LoadWidth, profileResults.LoadWidth, 1e-10) && CI.Extension.IsEqual(listRe.Length, floorBeamLengthA, 1e-10))
				{
					listRe.Name = listRe.Name + ", " + profileResults.Name;
					// Only the first matching row is extended, so a beam is never listed twice.
					return;
				}
			}
			FireProfileResultsOut item = new FireProfileResultsOut
			{
				Length = floorBeamLengthA,
				LoadWidth = profileResults.LoadWidth,
				Name = " - " + GetString("FloorBeam") + " " + profileResults.Name,
				ProfileResult = profileResults
			};
			listRes.Add(item);
		}

		/// <summary>
		/// Returns the extreme profile result of the selected girder result, or null when there are
		/// no girder results at all.
		/// </summary>
		private ProfileResult GetProfileResults(GirdersResults girders)
		{
			if (girders == null)
			{
				return null;
			}
			int selectedResultIndex = girders.SelectedResultIndex;
			return girders.ProfileResults[selectedResultIndex].Extreme;
		}

		/// <summary>
		/// Returns the profile result of the selected entry of a beam group. There is no null guard
		/// here, so the group must exist.
		/// </summary>
		private ProfileResult GetProfileResults(FloorBeamResults beamsA)
		{
			FloorBeamResults floorBeamResults = beamsA;
			int selectedResultIndex = floorBeamResults.SelectedResultIndex;
			return floorBeamResults.ProfileResults[selectedResultIndex].ProfileResult;
		}

		/// <summary>
		/// Writes the input data as two half-width tables side by side: member dimensions on the
		/// left and characteristic loads on the right. Both tables are padded with blank rows to
		/// the same height.
		/// </summary>
		private void WriteStructureInputDataTable(System.Text.StringBuilder sb, MezzanineFloorsData data, FloorStructureResults fsr)
		{
			List<Tuple<string, string>> dimensionRows = new List<Tuple<string, string>>();
			// The threaded-rod count for A uses the ULS download from the first loading result of
			// the first A group. It falls back to 0.0 when there are no A results.
			WriteData("A", data, fsr?.BeamsA?.Count > 0 ? fsr.BeamsA[0].LoadingResults[0].UlsDownload : 0.0, dimensionRows);
			if (data.FloorStructureType == FloorStructureTypeEnum.BothSides)
			{
				WriteData("B", data, fsr?.BeamsB?.Count > 0 ? fsr.BeamsB[0].LoadingResults[0].UlsDownload : 0.0, dimensionRows);
			}
			// The girder never shows threaded rods, so its load value is just 0.0.
			WriteData("G", data, 0.0, dimensionRows);
			// The spacer count is one less than the number of connections. For example, 3 joints
			// give 2 spacers, and no connection results give 0, which hides the row.
			int spacerCount = ((fsr.Connections == null) ? 0 : (fsr.Connections.Count - 1));
			// Converts the plate thickness from metres to whole millimetres by truncation. For
			// example, 0.0125 gives 12.
			int value = (int)(data.GirderConnPlateThickness * 1000.0);
			if (spacerCount > 0)
			{
				dimensionRows.Add(Tuple.Create(GetString("MF_NumberOfGirderSpacers"), $"{spacerCount} ({value} mm)"));
			}
			List<Tuple<string, string, string>> loadRows = new List<Tuple<string, string, string>>();
			// Surface loads are converted with the surface-load converter and given the load2Unit
			// suffix explicitly, because the unit is requested to be left off.
			loadRows.Add(Tuple.Create(GetString("Dead"), $"{ToString(data.DeadLoad, Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default", false)} {load2Unit}", string.Empty));
			loadRows.Add(Tuple.Create(GetString("Suplementary"), $"{ToString(data.SuplementaryLoad, Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default", false)} {load2Unit}", string.Empty));
			loadRows.Add(Tuple.Create(GetString("Live"), $"{ToString(data.LiveLoad, Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default", false)} {load2Unit}", string.Empty));
			loadRows.Add(Tuple.Create(GetString("MF_LoadCategory"), GetLoadingAreaValue(data.LoadingArea), string.Empty));
			// Both force rows are formatted with the force converter. Only the design normal force
			// row puts a "design value" note in the third tuple item.
			loadRows.Add(Tuple.Create(GetString("MF_Ned") + " N<sub class='align-bottom'>E,d</sub>", ToString(data.NormalForce, Pelvilor.Common.UnitConverters.ForceConverter, "default", true), $"<span style=\"font-size: 0.9em\">{GetString("DesignValue")}</span>"));
			// The fire normal force row is listed only for the resistance domain fire method.
			if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != 0 && data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.ResistanceDomain)
			{
				loadRows.Add(Tuple.Create(GetString("VS_NormalForce_Girder_FR") + " N<sub class='align-bottom'>E,d,fi</sub>", ToString(data.FireResistanceData.NormalForce, Pelvilor.Common.UnitConverters.ForceConverter, "default", true), ""));
			}
			// Both tables get the same row count so their heights match. For example, A and G give
			// 5 + 4 = 9 dimension rows against 5 load rows, so the load table gets 4 blank rows.
			int rowCount = Math.Max(dimensionRows.Count, loadRows.Count);
			sb.AppendLine(HtmlHelper.BeginTable("half_width float_left"));
			sb.AppendLine(HtmlHelper.BeginTableHeader());
			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.AppendFormat("<th class='align_left' colspan='2'>{0}</th>", GetString("Dimensions"));
			sb.AppendLine(HtmlHelper.EndTableRow());
			sb.AppendLine(HtmlHelper.EndTableHeader());
			sb.AppendLine(HtmlHelper.BeginTableBody());
			for (int i = 0; i < rowCount; i++)
			{
				// Rows past this table's own list are written as two empty cells to keep the two
				// tables level.
				if (i >= dimensionRows.Count)
				{
					sb.AppendLine(HtmlHelper.BeginTableRow());
					sb.Append("<td>&nbsp;</td>").AppendLine("<td>&nbsp;</td>");
					sb.AppendLine(HtmlHelper.EndTableRow());
					continue;
				}
				Tuple<string, string> dimensionRow = dimensionRows[i];
				sb.AppendLine(HtmlHelper.BeginTableRow());
				sb.AppendFormat("<td>{0}</td>", dimensionRow.Item1);
				sb.AppendFormat("<td>{0}</td>", dimensionRow.Item2);
				sb.AppendLine(HtmlHelper.EndTableRow());
			}
			sb.AppendLine(HtmlHelper.EndTableBody());
			sb.AppendLine(HtmlHelper.EndTable());
			sb.AppendLine(HtmlHelper.BeginTable("half_width"));
			sb.AppendLine(HtmlHelper.BeginTableHeader());
			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.AppendFormat("<th class='align_left' colspan='3'>{0}</th>", GetString("SSR_CharLoadsOnLine"));
			sb.AppendLine(HtmlHelper.EndTableRow());
			sb.AppendLine(HtmlHelper.EndTableHeader());
			sb.AppendLine(HtmlHelper.BeginTableBody());
			// Only the first two tuple items are written as cells, so the third item does not
			// appear in the table.
			for (int j = 0; j < rowCount; j++)
			{
				if (j >= loadRows.Count)
				{
					sb.AppendLine(HtmlHelper.BeginTableRow());
					sb.Append("<td>&nbsp;</td>").AppendLine("<td>&nbsp;</td>");
					sb.AppendLine(HtmlHelper.EndTableRow());
					continue;
				}
				Tuple<string, string, string> loadRow = loadRows[j];
				sb.AppendLine(HtmlHelper.BeginTableRow());
				sb.AppendFormat("<td>{0}</td>", loadRow.Item1);
				sb.AppendFormat("<td>{0}</td>", loadRow.Item2);
				sb.AppendLine(HtmlHelper.EndTableRow());
			}
			sb.AppendLine(HtmlHelper.EndTableBody());
			sb.AppendLine(HtmlHelper.EndTable());
		}

		/// <summary>
		/// Appends the dimension rows for one member to values: a bold title, the top-flange
		/// restraint, the span and the deflection limit. Floor beams also get a fifth row. Any type
		/// other than "A" or "B" is treated as the girder, which leaves bucklingLength at 0.0 and
		/// unused.
		/// </summary>
		private void WriteData(string type, MezzanineFloorsData data, double q, List<Tuple<string, string>> values)
		{
			string memberTitle;
			StabilityRestriction stabilityRestriction;
			double spanLength;
			double deflectionLimit;
			double bucklingLength = 0.0;
			switch (type)
			{
			case "A":
				memberTitle = GetString("FloorBeam") + " A";
				stabilityRestriction = data.BeamAStabRest;
				spanLength = data.FloorBeamLengthA;
				deflectionLimit = data.BeamADeflectionLimit;
				bucklingLength = data.LateralBucklingLengthA;
				break;
			case "B":
				memberTitle = GetString("FloorBeam") + " B";
				stabilityRestriction = data.BeamBStabRest;
				spanLength = data.FloorBeamLengthB;
				deflectionLimit = data.BeamBDeflectionLimit;
				bucklingLength = data.LateralBucklingLengthB;
				break;
			default:
				memberTitle = GetString("Girder");
				stabilityRestriction = data.GirderStabRest;
				spanLength = data.GirderLength;
				deflectionLimit = data.GirderDeflectionLimit;
				break;
			}
			values.Add(Tuple.Create("<b>" + memberTitle + "</b>", string.Empty));
			// The stability restriction enum name is used as a resource key, so each enum value
			// needs a matching localized string.
			values.Add(Tuple.Create<string, string>(GetString("TopFlange"), GetString(stabilityRestriction.ToString())));
			values.Add(Tuple.Create<string, string>(GetString("Span"), ToString(spanLength, Pelvilor.Common.UnitConverters.GLConverter, "default", true)));
			// The limit is printed as a ratio. For example, a stored 250 is shown as "1/250".
			values.Add(Tuple.Create<string, string>(GetString("VS_DeflectionLimit"), $"1/{deflectionLimit}"));
			if (type == "A" || type == "B")
			{
				// A restrained floor beam shows its lateral buckling length. Otherwise the row
				// shows the threaded-rod count computed from the span and the ULS download q.
				if (stabilityRestriction == StabilityRestriction.Restrained)
				{
					values.Add(Tuple.Create<string, string>(GetString("LtbLength"), ToString(bucklingLength, Pelvilor.Common.UnitConverters.GLConverter, "default", true)));
				}
				else
				{
					values.Add(Tuple.Create(GetString("ThreadedRod"), GetThreadedRods(spanLength, q).ToString()));
				}
			}
		}

		/// <summary>
		/// Writes one summary table with a row for each A or B beam group, or a single girder row.
		/// Each written result also adds its critical combinations to the shared list.
		/// </summary>
		private void WriteBeamsResults(string type, StringBuilder sb, FloorStructureResults results, MezzanineFloorsData data, IList<int> criticalCombinationsIndex)
		{
			sb.AppendLine(HtmlHelper.BeginTable());
			sb.AppendLine(HtmlHelper.BeginTableHeader());
			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.AppendFormat("<th>{0}</th>", GetString("VS_Profile"));
			// Beam tables have member and load width columns, while the girder table has a single
			// girder type column. The rows below keep the same column count.
			if (type == "A" || type == "B")
			{
				sb.AppendFormat("<th class=center>{0}</th><th class=center>{1}</th>", GetString("FloorBeam"), GetString("LoadWidthShort"));
			}
			else
			{
				sb.AppendFormat("<th class=center>{0}</th>", GetString("GirderType"));
			}
			string fireColumn = string.Empty;
			if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != 0)
			{
				fireColumn = $"<th>{GetString("SS_Fire")}</th>";
			}
			// Placeholder {4} puts the optional fire column directly after ULS. The column order
			// is therefore ULS, fire, SLS, deflection, status, matching the row format.
			sb.AppendFormat("<th class='center'>{0}</th>{4}<th class=center>{1}</th><th class=center>{2}</th><th class=center>{3}</th>", GetString("SSR_ULS"), GetString("SSR_SLS"), GetString("SS_Deflection"), GetString("SS_Status"), fireColumn);
			sb.AppendLine(HtmlHelper.EndTableRow());
			sb.AppendLine(HtmlHelper.EndTableHeader());
			sb.AppendLine(HtmlHelper.BeginTableBody());
			switch (type)
			{
			case "A":
				{
					for (int j = 0; j < results.BeamsA.Count; j++)
					{
						ProfileResult profileResultA = results.BeamsA[j].ProfileResults[results.BeamsA[j].SelectedResultIndex].ProfileResult;
						profileResultA.AddCriticalCombinationsIndex(criticalCombinationsIndex);
						// Beam names are numbered from 1, for example the third A group is "A3".
						// data.BeamsGroupsA must have at least as many groups as there are
						// results, because it is read at the same index.
						WriteBeamsResultsRow(sb, profileResultA, "A" + (j + 1), data.BeamsGroupsA[j].LoadWidth, data);
					}
					break;
				}
			case "B":
				{
					for (int k = 0; k < results.BeamsB.Count; k++)
					{
						ProfileResult profileResultB = results.BeamsB[k].ProfileResults[results.BeamsB[k].SelectedResultIndex].ProfileResult;
						profileResultB.AddCriticalCombinationsIndex(criticalCombinationsIndex);
						WriteBeamsResultsRow(sb, profileResultB, "B" + (k + 1), data.BeamsGroupsB[k].LoadWidth, data);
					}
					break;
				}
			case "G":
				results.Girders.ProfileResults[results.Girders.SelectedResultIndex].Extreme.AddCriticalCombinationsIndex(criticalCombinationsIndex);
				// The girder row passes -1.0 as its load width so that WriteBeamsResultsRow leaves
				// out the load width cell. The localized girder type fills the member column.
				WriteBeamsResultsRow(sb, results.Girders.ProfileResults[results.Girders.SelectedResultIndex].Extreme, GetString(data.GirderType.ToString()), -1.0, data);
				break;
			}
			sb.AppendLine(HtmlHelper.EndTableBody());
			sb.AppendLine(HtmlHelper.EndTable());
		}

		/// <summary>
		/// Writes one summary row. The member name sits in the second cell, a load width cell
		/// follows only for non-negative widths, and then the checks appear in the same order as
		/// the header.
		/// </summary>
		private void WriteBeamsResultsRow(StringBuilder sb, ProfileResult profileResult, string beamName, double loadWidth, MezzanineFloorsData data)
		{
			ProfileResult profileResult2 = profileResult;
			string profile = profileResult2.Profile;
			double downloadCheck = profileResult2.DownloadCheck;
			_ = profileResult2.WebCrashCheck;
			double deflectionCheck = profileResult2.DeflectionCheck;
			double deflection = profileResult2.Deflection;
			bool status = profileResult2.Status;
			string empty = string.Empty;
			if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != 0)
			{
				// The critical temperature method reports its own check text. Other methods show
				// the check from the fire FEM profile result.
				if (data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
				{
					// The fire cell is built before the row so it can be placed through the same
					// {4} placeholder as the header.
					string fireResistaneCheck = GetFireResistaneCheck(profileResult);
					empty = $"<td class='center'>{fireResistaneCheck}</td>";
				}
				else
				{
					empty = $"<td class='center'>{ToString(profileResult.FireResistance.ProfileResult.Check, CheckValueConverter.Instance, "default", true)}</td>";
				}
			}
			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.AppendFormat("<td>{0}</td><td class=center>{1}</td>", profile, beamName);
			// Any negative value means "no load width column". Widths are printed with three
			// decimals and the current culture, for example 1.25 becomes "1.250".
			if (loadWidth >= 0.0)
			{
				sb.AppendFormat("<td>{0}</td>", loadWidth.ToString("0.000"));
			}
			sb.AppendFormat("<td>{0}</td>{4}<td>{1}</td><td>{2}</td><td>{3}</td>", ToString(downloadCheck, Pelvilor.Common.UnitConverters.CheckValueConverter, "default", true), ToString(deflectionCheck, Pelvilor.Common.UnitConverters.CheckValueConverter, "default", true), ToString(deflection, Pelvilor.Common.UnitConverters.DeflectConverter, "default", true), GetStatus(status), empty);
			sb.AppendLine(HtmlHelper.EndTableRow());
		}

		/// <summary>
		/// Detailed variant: each selected beam group result, or the girder, gets its own block
		/// with forces and checks. The same critical-index collection happens as in the summary
		/// variant.
		/// </summary>
		private void WriteBeamsResultsDetailed(string type, StringBuilder sb, FloorStructureResults results, MezzanineFloorsData data, IList<int> criticalCombinationsIndex)
		{
			switch (type)
			{
			case "A":
			{
				for (int j = 0; j < results.BeamsA.Count; j++)
				{
					FloorBeamResults floorBeamResultsA = results.BeamsA[j];
					FloorBeamResult floorBeamResultA = floorBeamResultsA.ProfileResults[floorBeamResultsA.SelectedResultIndex];
					floorBeamResultA.ProfileResult.AddCriticalCombinationsIndex(criticalCombinationsIndex);
					// Passes the normal FEM results, the fire FEM results and the group's loading
					// results, so the block can show loads, forces and the check row.
					WriteBeamsResultsTable(type, sb, floorBeamResultA.ProfileResult, floorBeamResultA.Fem, floorBeamResultA.FemFireResistance, floorBeamResultsA.LoadingResults, "A" + (j + 1), data.BeamsGroupsA[j].LoadWidth, string.Empty, data);
				}
				break;
			}
			case "B":
			{
				for (int k = 0; k < results.BeamsB.Count; k++)
				{
					FloorBeamResults floorBeamResultsB = results.BeamsB[k];
					FloorBeamResult floorBeamResultB = floorBeamResultsB.ProfileResults[floorBeamResultsB.SelectedResultIndex];
					floorBeamResultB.ProfileResult.AddCriticalCombinationsIndex(criticalCombinationsIndex);
					WriteBeamsResultsTable(type, sb, floorBeamResultB.ProfileResult, floorBeamResultB.Fem, floorBeamResultB.FemFireResistance, floorBeamResultsB.LoadingResults, "B" + (k + 1), data.BeamsGroupsB[k].LoadWidth, string.Empty, data);
				}
				break;
			}
			case "G":
			{
				GirderResults girderResults = results.Girders.ProfileResults[results.Girders.SelectedResultIndex];
				girderResults.Extreme.AddCriticalCombinationsIndex(criticalCombinationsIndex);
				// The girder has no loading results, so null is passed and the loads table is
				// built without them. The beam name is the short girder label, and the girder type
				// fills its own column.
				WriteBeamsResultsTable(type, sb, girderResults.Extreme, girderResults.Fem, girderResults.FemFireResistance, null, GetString("GirderShort"), -1.0, GetString(data.GirderType.ToString()), data);
				break;
			}
			}
		}

		/// <summary>
		/// Writes one non-breaking block: a loads-and-forces table, a second one for fire when fire
		/// FEM results exist, and then a one-row check table. Only the first loading result is
		/// used.
		/// </summary>
		private void WriteBeamsResultsTable(string type, StringBuilder sb, ProfileResult profileResult, FemResults f, FemResults femFireResistance, IList<LoadingResult> load, string beamName, double loadWidth, string girderType, MezzanineFloorsData data)
		{
			sb.AppendLine(HtmlHelper.StartBlockNoBreak);
			WriteLoadsAndForcesTable(sb, (load == null) ? null : load[0], f, data, false, "");
			if (femFireResistance != null)
			{
				// The fire table uses the same loading result with the fire FEM forces, and the
				// flag true. The extra class adds a top margin to separate it from the first
				// table.
				WriteLoadsAndForcesTable(sb, (load == null) ? null : load[0], femFireResistance, data, true, " margin_top_5px");
			}
			sb.AppendLine(HtmlHelper.BeginTable("margin_top_5px"));
			sb.AppendLine(HtmlHelper.BeginTableHeader());
			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.AppendFormat("<th>{0}</th>", GetString("VS_Profile"));
			if (type == "A" || type == "B")
			{
				sb.AppendFormat("<th class=center>{0}</th><th class=center>{1}</th>", GetString("FloorBeam"), GetString("LoadWidthShort"));
			}
			else
			{
				sb.AppendFormat("<th class=center>{0}</th>", GetString("GirderType"));
			}
			// Reused for two purposes: first as the optional header cell, then reassigned below as
			// the matching row cell. When fire resistance is off, both stay empty.
			string fireColumn = string.Empty;
			if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != 0)
			{
				fireColumn = $"<th>{GetString("SS_Fire")}</th>";
			}
			sb.AppendFormat("<th class=center>{0}</th>{4}<th class=center>{1}</th><th class=center>{2}</th><th class=center>{3}</th>", GetString("SSR_ULS"), GetString("SSR_SLS"), GetString("SS_Deflection"), GetString("SS_Status"), fireColumn);
			sb.AppendLine(HtmlHelper.EndTableRow());
			sb.AppendLine(HtmlHelper.EndTableHeader());
			sb.AppendLine(HtmlHelper.BeginTableBody());
			ProfileResult profileResult2 = profileResult;
			string profile = profileResult2.Profile;
			double downloadCheck = profileResult2.DownloadCheck;
			_ = profileResult2.WebCrashCheck;
			double deflectionCheck = profileResult2.DeflectionCheck;
			double deflection = profileResult2.Deflection;
			bool status = profileResult2.Status;
			if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != 0)
			{
				if (data.FireResistanceData.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
				{
					string fireResistaneCheck = GetFireResistaneCheck(profileResult2);
					fireColumn = $"<td class='center'>{fireResistaneCheck}</td>";
				}
				else
				{
					fireColumn = $"<td class='center'>{ToString(profileResult2.FireResistance.ProfileResult.Check, CheckValueConverter.Instance, "default", true)}</td>";
				}
			}
			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.AppendFormat("<td>{0}</td>", profile);
			// Unlike the summary row, this row chooses its columns by member type rather than by
			// load width sign.
			if (type == "A" || type == "B")
			{
				sb.AppendFormat("<td class=center>{0}</td><td class=center>{1}</td>", beamName, loadWidth.ToString("0.000"));
			}
			else
			{
				sb.AppendFormat("<td class=center>{0}</td>", girderType);
			}
			sb.AppendFormat("<td class=center>{0}</td>{4}<td class=center>{1}</td><td class=center>{2}</td><td class=center>{3}</td>", ToString(downloadCheck, Pelvilor.Common.UnitConverters.CheckValueConverter, "default", true), ToString(deflectionCheck, Pelvilor.Common.UnitConverters.CheckValueConverter, "default", true), ToString(deflection, Pelvilor.Common.UnitConverters.DeflectConverter, "default", true), GetStatus(status), fireColumn);
			sb.AppendLine(HtmlHelper.EndTableRow());
			sb.AppendLine(HtmlHelper.EndTableBody());
			sb.AppendLine(HtmlHelper.EndTable());
			sb.AppendLine(HtmlHelper.EndBlockNoBreak);
			sb.AppendLine(HtmlHelper.NewLine);
		}

		/// <summary>
		/// Writes one subchapter for each connection result, each anchored as J0, J1 and so on.
		/// Each has the joint's image, its results from the base writer and a page break.
		/// images.FS_Joins is read at the same index, so it needs an entry for every connection.
		/// </summary>
		private void WriteConnectionResults(System.Text.StringBuilder sb, FloorStructureResults results, ReportImages images)
		{
			for (int i = 0; i < results.Connections.Count; i++)
			{
				ConnectionResult connectionResults = results.Connections[i];
				sb.AppendLine(HtmlHelper.BeginChapter(string.Empty));
				// The visible joint number starts at 1, while the anchor index starts at 0.
				sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("JoinDetail") + " " + GetString("JoinShort") + (i + 1), $"J{i}", false, false, base.Culture));
				sb.AppendLine(HtmlHelper.BeginChapterContent($"J{i}", false));
				AddDetailImage(images.FS_Joins[i], ImageJoinSize, "FloorStructure_" + GetString("JoinShort") + (i + 1) + ImageExtension, sb, string.Empty);
				// Calls the base class overload for a single connection, passing the report
				// variant and the zero-based joint index.
				WriteConnectionResults(sb, connectionResults, ReportType, true, i);
				sb.AppendLine(HtmlHelper.EndChapterContent());
				sb.AppendLine(HtmlHelper.EndChapter());
				sb.AppendLine(HtmlHelper.PageBreak);
			}
		}
	}
}
