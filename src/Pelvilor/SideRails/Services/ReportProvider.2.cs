/*
 * Builds the HTML fragments of a side-rail design report by appending markup to a StringBuilder
 * that the caller passes in. The fragments are a load-combination table, notes, the
 * design-criteria chapter, the load and geometry tables, the results table header and cell values,
 * and rendered beam images. Concrete subclasses supply Module and CreateReport and call these
 * helpers in whatever order they lay out the report. Module switches between the TalveDex and Wall
 * layouts. Fire resistance data whose type is not None adds fire-specific rows, columns or cells
 * in several methods. Extended input reads three zone entries from ExtendedData and from
 * SameSpanResultsExtended results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using Pelvilor.Common;
using Pelvilor.Common.Converters;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Html;
using Pelvilor.Common.Report;
using static Pelvilor.Common.UnitConverters;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.SideRails;
using Pelvilor.SideRails.Services.Report;

namespace Pelvilor.SideRails.Services
{
	/// <summary>
	/// Abstract base for side-rail report providers, adding side-rail tables, criteria and images
	/// on top of the fire-resistance report builder.
	/// </summary>
	internal abstract class ReportProvider : FireResistanceReportBuilder, IReportProvider
	{
		/// <summary>
		/// File name of the extended load-zone image; WriteBeamImage passes it both to
		/// GenerateImage and to the img src, so the two must stay the same.
		/// </summary>
		protected const string BeamExtImageName = "LoadZones.png";
		/// <summary>
		/// File name of the main beam image, used for both the rendered file and the img src.
		/// </summary>
		protected const string BeamImageName = "Beam.png";
		/// <summary>
		/// Anchor id of the criteria chapter, passed to both ChapterHeader and BeginChapterContent.
		/// </summary>
		protected const string CriteriaChapterId = "Criteria";
		protected const string GeometryChapterId = "Geometry";
		protected const string ResultsChapterId = "CheckResults";

		public ReportProvider(string outputDir, CultureInfo culture) : base(outputDir, culture)
		{
		}

		/// <summary>
		/// Chooses the layout: TalveDex adds a load-width geometry row and the TalveDex geometry
		/// header, while Wall adds side-rail and load-width columns to the results header.
		/// </summary>
		public abstract Modules Module { get; }

		public abstract string CreateReport(IUserInfo userInfo, ProjectInfo projectInfo, IProject project, object model,
			ICheckResults results, ISelectedResultsProvider selectedResults);


		/// <summary>
		/// Brazil and Argentina have their own combination text keys; every other country falls
		/// back to the shared key.
		/// </summary>
		protected override string GetCombiDescriptionTableContent2(CountryCode countryCode)
		{
			switch (countryCode)
			{
				case CountryCode.BR:
					return GetString("VSR_CombiDescrTableContent2Br");
				case CountryCode.AR:
					return GetString("VSR_CombiDescrTableContent2Ar");
			}
			return GetString("SR_CombiDescrTableContent");
		}

		/// <summary>
		/// Writes a table whose first body row holds the country cell, spanning every row, and the
		/// combination text, spanning the coefficient rows. The remaining coefficient rows follow,
		/// then the accidental rows. For example, four coefficient rows with accidental output give
		/// a country rowspan of 6. The param argument is not read.
		/// </summary>
		protected override void WriteCombiDescription(CountryCode countryCode, StringBuilder sb, object param = null,
			object paramFR = null)
		{
			// The pattern matches only a boxed bool true; null, false or any other type leaves the
			// accidental rows out.
			bool writeAccidental = paramFR is true;

			sb.AppendLine(HtmlHelper.BeginTable());
			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.AppendFormat("<th width='50px'>{0}</th>", GetString("CountryCode")); //Country
			sb.AppendFormat("<th width='200px'>{0}</th>", GetCombiDesriptionTableTitle2(countryCode)); //Load combination
			sb.AppendFormat("<th>{0}</th>", GetString("VSR_LoadType")); //Type of load
			sb.AppendFormat("<th width='70px'>{0}</th>", GetString("VSR_LoadCoeff")); //Load coeff
			sb.AppendFormat("<th width='70px'>{0} {1}</th>", GetString("VSR_CombiCoeff"),
				GetCombinationFactorName(countryCode)); //Combination factors
			sb.AppendLine(HtmlHelper.EndTableRow());

			sb.AppendLine(HtmlHelper.BeginTableBody());

			// Each entry is [load label, load factor, combination factor], and GetLoadCombiCoeffs
			// always returns four entries, so index 0 below exists.
			var combiCoinceffs = GetLoadCombiCoeffs(countryCode);
			sb.AppendLine(HtmlHelper.BeginTableRow());
			int totalRows = combiCoinceffs.Count;
			if (writeAccidental)
				totalRows += 2;
			sb.AppendFormat("<td rowspan='{1}'>{0}</td>", GetCountryName(countryCode), totalRows);
			sb.AppendFormat("<td rowspan='{1}'>{0}</td>", GetCombiDescriptionTableContent2(countryCode),
				combiCoinceffs.Count);
			// The first coefficient row shares its table row with the two spanning cells, which is
			// why it is written outside the loop.
			sb.AppendFormat("<td>{0}</td>", combiCoinceffs[0][0]);
			sb.AppendFormat("<td class='right'>{0}</td>", combiCoinceffs[0][1]);
			sb.AppendFormat("<td class='right'>{0}</td>", combiCoinceffs[0][2]);
			sb.AppendLine(HtmlHelper.EndTableRow());
			// Starts at 1 because entry 0 was written together with the spanning cells.
			for (var i = 1; i < combiCoinceffs.Count; i++)
			{
				sb.AppendLine(HtmlHelper.BeginTableRow());
				sb.AppendFormat("<td>{0}</td>", combiCoinceffs[i][0]);
				sb.AppendFormat("<td class='right'>{0}</td>", combiCoinceffs[i][1]);
				sb.AppendFormat("<td class='right'>{0}</td>", combiCoinceffs[i][2]);
				sb.AppendLine(HtmlHelper.EndTableRow());
			}

			// The accidental combination lists dead load with factor 1.00 and no combination
			// factor, then live load with factor 1.00 and combination factor psi.
			if (writeAccidental)
			{
				sb.AppendLine(HtmlHelper.BeginTableRow());
				sb.AppendFormat("<td rowspan='3'>{0}</td>", GetString("SS_AccidentalCombiDesr"));
				sb.AppendFormat("<td>{0}</td>", GetString("VS_DeadLoad"));
				sb.AppendFormat("<td class='right'>{0}</td>", "1.00");
				sb.AppendFormat("<td class='right'>{0}</td>", "-");
				sb.AppendLine(HtmlHelper.EndTableRow());

				// psi is formatted with Culture, so 0.2 appears as "0.20" or "0,20" depending on
				// the report culture.
				double psi = 0.2;
				sb.AppendLine(HtmlHelper.BeginTableRow());
				sb.AppendFormat("<td>{0}</td>", GetString("LiveLoad"));
				sb.AppendFormat("<td class='right'>{0}</td>", "1.00");
				sb.AppendFormat("<td class='right'>{0}</td>", psi.ToString("F2", Culture));
				sb.AppendLine(HtmlHelper.EndTableRow());
			}

			sb.AppendLine(HtmlHelper.EndTableBody());
			sb.AppendLine(HtmlHelper.EndTable());
		}

		/// <summary>
		/// Emits the three side-rail note texts, each in its own div.
		/// </summary>
		protected override void WriteNotes(StringBuilder sb)
		{
			sb.AppendFormat(
				@"<div><div>{0}</div><div>{1}</div><div>{2}</div>",
				GetString("SR_Note3"), GetString("SR_Note4"), GetString("SR_Note5"));
		}

		/// <summary>
		/// Formats the deflection check ratio. When the result is a real value rather than the "-"
		/// placeholder, it adds the arrow that GetDeflectionArrow derives from the deflection
		/// value, so a missing check shows no arrow.
		/// </summary>
		private object DeflectionCheckToString(double deflection, double deflectionCheck, IValueConverter converter,
			string param, bool unit)
		{
			var str = ToString(deflectionCheck, converter, param, unit);
			return str.ToString() != "-"
				? string.Format("{0} {1}", str, ReportBuilderBase.GetDeflectionArrow(deflection))
				: str;
		}


		/// <summary>
		/// Maps the cladding type to its localized label; an enum value outside the three handled
		/// cases throws ArgumentOutOfRangeException.
		/// </summary>
		private object GetCladdingType(WallCladdingType claddingType)
		{
			switch (claddingType)
			{
				case WallCladdingType.NoCladding:
					return GetString("EB_WallCladdingNo");
				case WallCladdingType.SelfBearing:
					return GetString("EB_WallCladdingSelfBearing");
				case WallCladdingType.Suspended:
					return GetString("EB_WallCladdingSuspended");
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Returns four rows: dead load, wind uplift, wind pressure and N_Ed. Load factors are
		/// formatted F2 with Culture, and every combination factor is "-". Argentina uses
		/// 1.20/1.50/1.50, Brazil 1.25/1.40/1.40 and all others 1.35/1.50/1.50, with N_Ed at 1.00
		/// in every case.
		/// </summary>
		private IList<string[]> GetLoadCombiCoeffs(CountryCode countryCode)
		{
			// Labels are read straight from the resource manager with Culture rather than through
			// GetString.
			var ResMgr = Resources.Properties.Resources.ResourceManager;
			string n = ResMgr.GetString("VS_DeadLoad", Culture);
			string ww = ResMgr.GetString("VS_WindUplift", Culture);
			string wp = ResMgr.GetString("VS_WindPressure", Culture);
			// The N_Ed label is HTML subscript markup, so it renders as formatted text inside the
			// table cell.
			string ed = HtmlHelper.SubscriptValue("N", "Ed");

			List<string[]> res;
			switch (countryCode)
			{
				case CountryCode.AR:
					res = new List<string[]>();
					res.Add(new[] { n, 1.2.ToString("F2", Culture), "-" });
					res.Add(new[] { ww, 1.5.ToString("F2", Culture), "-" });
					res.Add(new[] { wp, 1.5.ToString("F2", Culture), "-" });
					res.Add(new[] { ed, 1.0.ToString("F2", Culture), "-" });
					return res;
				case CountryCode.BR:
					res = new List<string[]>();
					res.Add(new[] { n, 1.25.ToString("F2", Culture), "-" });
					res.Add(new[] { ww, 1.4.ToString("F2", Culture), "-" });
					res.Add(new[] { wp, 1.4.ToString("F2", Culture), "-" });
					res.Add(new[] { ed, 1.0.ToString("F2", Culture), "-" });
					return res;
				default:
					res = new List<string[]>();
					res.Add(new[] { n, 1.35.ToString("F2", Culture), "-" });
					res.Add(new[] { ww, 1.5.ToString("F2", Culture), "-" });
					res.Add(new[] { wp, 1.5.ToString("F2", Culture), "-" });
					res.Add(new[] { ed, 1.0.ToString("F2", Culture), "-" });
					return res;
			}
		}

		/// <summary>
		/// Wraps the first value in a plain cell and every later value in a centred cell, then
		/// joins them without separators. For example, ["Z200", "5.1", 2] becomes
		/// "&lt;td&gt;Z200&lt;/td&gt;&lt;td class='center'&gt;5.1&lt;/td&gt;&lt;td
		/// class='center'&gt;2&lt;/td&gt;"; an empty list gives an empty string.
		/// </summary>
		protected static string FormatProfileResult(List<object> res)
		{
			string[] res1 = res.Take(1).Select(i => string.Format(@"<td>{0}</td>", i)).ToArray();
			string[] res2 =
				res.Skip(1).Select(i => string.Format(@"<td class='center'>{0}</td>", i)).ToArray();
			//body strings
			return string.Join(string.Empty, res1.Concat(res2));
		}

		/// <summary>
		/// Produces the cell values of one results row: profile name with prefix, unit weight,
		/// strut count, download check, uplift check, the fire check when fire data is active,
		/// deflection check with arrow, deflection and status. That gives nine entries with fire
		/// and eight without, matching the ratio group of four or three columns in
		/// WriteResultsTableHeader.
		/// </summary>
		protected List<object> GetProfileResult(FireResistanceData fireResistanceData, ProfileResult bayResult,
			string profilePrefix)
		{
			var fireResistance = string.Empty;
			if (fireResistanceData != null && fireResistanceData.FireResistanceType != FireResistanceType.None)
			{
				// The temperature method reports the value from GetFireResistaneCheck; any other
				// method reports the fire profile-result check, formatted like the other ratios.
				if (fireResistanceData.FireResistanceMethod == FireResistanceMethod.Temperature)
				{
					var fireResCheck = GetFireResistaneCheck(bayResult);
					fireResistance = string.Format("{0}", fireResCheck);
				}
				else
				{
					fireResistance = string.Format(@"{0}", ToString(bayResult.FireResistance.ProfileResult.Check,
						CheckValueConverter.Instance, "default", true));
				}


				return new List<object>
				{
					profilePrefix + bayResult.Profile,
					ToString(bayResult.UnitWeight, LineWeightConverter),
					bayResult.StrutsCount,
					ToString(bayResult.DownloadCheck, CheckValueConverter.Instance, "default", true),
					ToString(bayResult.UpliftCheck, CheckValueConverter.Instance, "default", true),
					fireResistance,
					DeflectionCheckToString(bayResult.Deflection, bayResult.DeflectionCheck,
						CheckValueConverter.Instance, "default",
						true),
					ToString(bayResult.Deflection, DeflectConverter, "default", true),
					GetStatus(bayResult.Status)
				};
			}

			return new List<object>
			{
				profilePrefix + bayResult.Profile,
				ToString(bayResult.UnitWeight, LineWeightConverter),
				bayResult.StrutsCount,
				ToString(bayResult.DownloadCheck, CheckValueConverter.Instance, "default", true),
				ToString(bayResult.UpliftCheck, CheckValueConverter.Instance, "default", true),
				DeflectionCheckToString(bayResult.Deflection, bayResult.DeflectionCheck,
					CheckValueConverter.Instance,
					"default",
					true),
				ToString(bayResult.Deflection, DeflectConverter, "default", true),
				GetStatus(bayResult.Status)
			};
		}


		/// <summary>
		/// Fills one SameSpanImageViewModel, picks the image control by system, renders it to
		/// BeamImageName and appends the img tag. With extended input it reuses the same model for
		/// a second, load-zone image, so values such as length and centres carry over and only the
		/// profile labels are rewritten.
		/// </summary>
		protected void WriteBeamImage(SideRailsData2 data, ICheckResults results, ProfileResult endBayResult,
			ProfileResult innBayResult, StringBuilder sb)
		{
			// The load-width label is hidden when no end-bay result is given.
			SameSpanImageViewModel model = new SameSpanImageViewModel()
			{
				Length = $"L = {data.BayLength:0.00} m",
				LoadWidth = $"{GetString("SR_Centres")}: {data.Centres:0.00} m",
				Legend = $"L - {GetString("SR_BayLength")}",
				Material = GetMaterialFullText(data.CountryCode, ProfilesZ.GetInstance(data.CountryCode).Fy),
				LoadWidthVisibility = endBayResult == null ? Visibility.Hidden : Visibility.Visible
			};

			// Extended input needs more than two profile results: the first labels the end bay and
			// the second the inner bay. The third is appended to the inner-bay label only when its
			// profile differs from the second.
			if (data.IsExtendedInput)
			{
				SameSpanResultsExtended sr = results as SameSpanResultsExtended;
				if (sr.ProfileResults.Count > 2)
				{
					model.Profile1 = GetProfileNameInImage(sr.ProfileResults[0].Profile,
						GetString("SSR_SelectedProfileEndBay"));
					model.Profile2 = GetProfileNameInImage(sr.ProfileResults[1].Profile,
						GetString("SSR_SelectedProfileInnerBay"));
					if (sr.ProfileResults[2].Profile != sr.ProfileResults[1].Profile)
						model.Profile2 += ", " + GetProfileNameInImage(sr.ProfileResults[2].Profile, string.Empty);
				}
			}
			else if (endBayResult != null)
			{
				// The two Hatzer systems label the first profile as the end-bay profile; other
				// systems use the generic selected-profile label.
				var endBayName = data.TalvedexSystem == TalvedexSystem.HatzerExpert || data.TalvedexSystem == TalvedexSystem.HatzerExpress ? GetString("SSR_SelectedProfileEndBay") : GetString("SSR_SelectedProfile");
				model.Profile1 = GetProfileNameInImage(endBayResult.Profile, endBayName);
				if (innBayResult != null)
					model.Profile2 = GetProfileNameInImage(innBayResult.Profile, GetString("SSR_SelectedProfileInnerBay"));
			}

			SameSpanImageBase image;
			// Sleeved and HatzerExpert have dedicated images; every other system, HatzerExpress
			// included, uses the butt image.
			switch (data.TalvedexSystem)
			{
				case TalvedexSystem.Sleeved:
					image = new SleevedImage();
					break;
				case TalvedexSystem.HatzerExpert:
					image = new HebImage();
					break;
				default:
					image = new ButtImage();
					break;
			}

			image.DataContext = model;

			// GenerateImage writes the file under the same name the img src refers to, so the HTML
			// finds it beside the report.
			GenerateImage(image, image.ImageWidth, image.ImageHeigth, BeamImageName);
			sb.AppendFormat(@"<img src=""{0}"" />", BeamImageName);

			// The load-zone image shows the three zone profiles by name only, so the captions are
			// replaced with empty text and Profile3 is filled.
			if (data.IsExtendedInput)
			{
				SameSpanResultsExtended sr = results as SameSpanResultsExtended;
				if (sr.ProfileResults.Count > 2)
				{
					model.Profile1 = GetProfileNameInImage(sr.ProfileResults[0].Profile, string.Empty);
					model.Profile2 = GetProfileNameInImage(sr.ProfileResults[1].Profile, string.Empty);
					model.Profile3 = GetProfileNameInImage(sr.ProfileResults[2].Profile, string.Empty);
				}

				switch (data.TalvedexSystem)
				{
					case TalvedexSystem.Sleeved:
						image = new SleevedExtImage();
						break;
					case TalvedexSystem.HatzerExpert:
						image = new HebExtImage();
						break;
					default:
						image = new ButtExtImage();
						break;
				}

				image.DataContext = model;

				GenerateImage(image, image.ImageWidth, image.ImageHeigth, BeamExtImageName);
				// Two line breaks and a level-3 title separate the load-zone image from the main
				// beam image.
				sb.AppendLine(HtmlHelper.NewLine).AppendLine(HtmlHelper.NewLine);
				sb.AppendLine(HtmlHelper.Header3(GetString("SSR_ExtImageTitle")));
				sb.AppendLine(HtmlHelper.NewLine);
				sb.AppendFormat(@"<img src=""{0}"" />", BeamExtImageName);
			}
		}

		/// <summary>
		/// Writes chapter 2 around the criteria table. When breakPage is set, the chapter is
		/// wrapped in a no-break block whose start and end are appended as a pair.
		/// </summary>
		protected void WriteCriteriaChapter(SideRailsData2 data, StringBuilder sb, bool breakPage)
		{
			if (breakPage)
				sb.AppendLine(HtmlHelper.StartBlockNoBreak);

			//Part 2 - criteria
			sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("SSR_DesignCriteria"), CriteriaChapterId, false, false,
				Culture));
			sb.AppendLine(HtmlHelper.BeginChapter(""));
			sb.AppendLine(HtmlHelper.BeginChapterContent(CriteriaChapterId));

			WriteCriteriaTable(data, sb);

			sb.AppendLine(HtmlHelper.EndChapterContent());
			sb.AppendLine(HtmlHelper.EndChapter());

			if (breakPage)
				sb.AppendLine(HtmlHelper.EndBlockNoBreak);
		}

		/// <summary>
		/// Writes a three-column table of criterion id, equation and description. Each equation is
		/// a nested borderless table of three rows, numerators, a rule row of hr cells and
		/// denominators, laid out as fractions. C1 to C4 are always written; F1 and F2 only when
		/// fire data is active.
		/// </summary>
		protected void WriteCriteriaTable(SideRailsData2 data, StringBuilder sb)
		{
			//Table with criterias
			sb.AppendLine(HtmlHelper.BeginTable());
			sb.AppendLine(HtmlHelper.BeginTableHeader());
			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.AppendFormat("<th>{0}</th>", GetString("SSR_Crit"));
			sb.AppendFormat("<th>{0}</th>", GetString("SSR_Equation"));
			sb.AppendFormat("<th>{0}</th>", GetString("SSR_Utilization"));
			sb.AppendLine(HtmlHelper.EndTableRow());
			sb.AppendLine(HtmlHelper.EndTableHeader());

			sb.AppendLine(HtmlHelper.BeginTableBody());

			// 1. kriteria
			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.Append("<td>C1</td>");
			sb.Append(@"<td>");
			sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
			sb.Append(HtmlHelper.BeginTableRow());
			// The plus signs and the limit cell span all three rows, so they sit vertically
			// centred beside the fractions; the limit uses Culture, giving "1.0" or "1,0".
			sb.Append(
				"<td class='nopadding'>N<sub>Ed</sub></td><td rowspan=3>+</td><td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3>+</td><td class='nopadding'>M<sub>z,Ed</sub></td><td rowspan=3 style=\"padding: 5px\"> ≤ " +
				1.0.ToString("F1", Culture) + "</td>");
			sb.Append(HtmlHelper.EndTableRow());
			sb.Append(HtmlHelper.BeginTableRow());
			sb.Append(
				@"<td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td>");
			sb.Append(HtmlHelper.EndTableRow());
			sb.Append(HtmlHelper.BeginTableRow());
			sb.Append(
				@"<td class='nopadding'>N<sub>c,Rd</sub></td><td class='nopadding'>M<sub>c,y,Rd</sub></td><td class='nopadding'>M<sub>c,z,Rd</sub></td>");
			sb.Append(HtmlHelper.EndTableRow());
			sb.Append(HtmlHelper.EndTable());
			sb.Append(@"</td>");
			sb.AppendFormat("<td>{0}</td>", GetString("SR_NMInteraction"));
			sb.AppendLine(HtmlHelper.EndTableRow());

			// 2. kriteria
			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.Append("<td>C2</td>");

			sb.Append(@"<td>");
			sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
			sb.Append(HtmlHelper.BeginTableRow());
			sb.Append("<td class='nopadding'>V<sub>Ed</sub></td><td rowspan=3 style=\"padding: 5px\"> ≤ " +
			          1.0.ToString("F1", Culture) + "</td>");
			sb.Append(HtmlHelper.EndTableRow());
			sb.Append(HtmlHelper.BeginTableRow());
			sb.Append("<td class='nopadding'><hr /></td>");
			sb.Append(HtmlHelper.EndTableRow());
			sb.Append(HtmlHelper.BeginTableRow());
			sb.Append("<td class='nopadding'>V<sub>b,Rd</sub></td>");
			sb.Append(HtmlHelper.EndTableRow());
			sb.Append(HtmlHelper.EndTable());
			sb.Append(@"</td>");
			sb.AppendFormat("<td>{0}</td>", GetString("SSR_ShearCapacity"));
			sb.AppendLine(HtmlHelper.EndTableRow());

			// 3. kriteria
			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.Append("<td>C3</td>");
			sb.Append(@"<td>");
			sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
			sb.Append(HtmlHelper.BeginTableRow());
			// The bending-and-shear equation ends with its condition that V_Ed exceeds 0.5 V_w,Rd,
			// printed after the limit in the same cell.
			sb.Append("<td class='nopadding'>N<sub>Ed</sub></td><td rowspan=3>+</td><td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3>+ (1 -</td><td class='nopadding'>M<sub>f,Rd</sub></td><td rowspan=3>)(</td><td class='nopadding'>2V<sub>Ed</sub></td><td rowspan=3> - 1)<sup>2</sup></td><td rowspan=3 style=\"padding: 5px\"> ≤ " +
			          1.0.ToString("F1", Culture) + " &nbsp;&nbsp;&nbsp;V<sub>Ed</sub> > " +
			          0.5.ToString("F1", Culture) + " V<sub>w,Rd</sub></td>");
			sb.Append(HtmlHelper.EndTableRow());
			sb.Append(HtmlHelper.BeginTableRow());
			sb.Append(
				@"<td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td>");
			sb.Append(HtmlHelper.EndTableRow());
			sb.Append(HtmlHelper.BeginTableRow());
			sb.Append(
				@"<td class='nopadding'>N<sub>c,Rd</sub></td><td class='nopadding'>M<sub>c,Rd</sub></td><td class='nopadding'>M<sub>pl,Rd</sub></td><td class='nopadding'>V<sub>w,Rd</sub></td>"
			);
			sb.Append(HtmlHelper.EndTableRow());
			sb.Append(HtmlHelper.EndTable());
			sb.Append(@"</td>");
			sb.AppendFormat("<td>{0}</td>", GetString("SSR_BendShearCapacity"));
			sb.AppendLine(HtmlHelper.EndTableRow());

			// 4.1 kriteria
			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.Append("<td>C4</td>");

			sb.Append(@"<td>");
			sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
			sb.Append(HtmlHelper.BeginTableRow());
			sb.Append(
				"<td class='nopadding'>1</td><td rowspan=3>(</td><td class='nopadding'>N<sub>Ed</sub><td rowspan=3>+</td><td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3>) +</td><td class='nopadding'>M<sub>z,Ed</sub></td><td rowspan=3> +</td><td class='nopadding'>M<sub>fz,Ed</sub></td><td rowspan=3 style=\"padding: 5px\"> ≤ " +
				1.0.ToString("F1", Culture) + "</td>");
			sb.Append(HtmlHelper.EndTableRow());
			sb.Append(HtmlHelper.BeginTableRow());
			sb.Append(
				@"<td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td>");
			sb.Append(HtmlHelper.EndTableRow());
			sb.Append(HtmlHelper.BeginTableRow());
			sb.Append(
				@"<td class='nopadding'>χ<sub>LT</sub></td><td class='nopadding'>N<sub>c,Rd</sub></td><td class='nopadding'>M<sub>y,c,Rd</sub></td><td class='nopadding'>M<sub>c,z,Rd</sub><td class='nopadding'>M<sub>fz,Rd</sub></td>"
			);
			sb.Append(HtmlHelper.EndTableRow());
			sb.Append(HtmlHelper.EndTable());
			sb.Append(@"</td>");
			sb.AppendFormat("<td>{0}</td>", GetString("SR_LtbBendingcapacity"));
			sb.AppendLine(HtmlHelper.EndTableRow());

			// Fire criteria compare steel temperature with the critical temperature (F1) and the
			// fire design effect with the fire resistance (F2).
			if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
			{
				// 5. kriteria - Fire critical temperature
				sb.AppendLine(HtmlHelper.BeginTableRow());
				sb.Append("<td>F1</td>");
					
				sb.Append(@"<td>");
				sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
				sb.Append(HtmlHelper.BeginTableRow());
				sb.Append(
					"<td class='nopadding'>θ<sub>a,t</sub></td><td rowspan=0 style=\"padding: 5px\"> ≤ θ<sub> a, cr</sub></td>");
				sb.Append(HtmlHelper.EndTableRow());
				sb.Append(HtmlHelper.EndTable());
				sb.Append(@"</td>");
				sb.AppendFormat("<td>{0}</td>", GetString("FR_FireCriticalTemperature"));
				sb.AppendLine(HtmlHelper.EndTableRow());
					
				// 5. kriteria - Fire resistance
				sb.AppendLine(HtmlHelper.BeginTableRow());
				sb.Append("<td>F2</td>");

				sb.Append(@"<td>");
				sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
				sb.Append(HtmlHelper.BeginTableRow());
				sb.Append(
					@"<td class='nopadding'>E<sub>fi,d</sub></td><td rowspan=0 style=""padding: 5px""> ≤ R<sub> fi,d,t</sub></td>");
				sb.Append(HtmlHelper.EndTableRow());
				sb.Append(HtmlHelper.EndTable());
				sb.Append(@"</td>");
				sb.AppendFormat("<td>{0}</td>", GetString("FRR_FireResistance"));
				sb.AppendLine(HtmlHelper.EndTableRow());
			}
			

			sb.AppendLine(HtmlHelper.EndTableBody());
			sb.AppendLine(HtmlHelper.EndTable());
		}

		/// <summary>
		/// Collects geometry and characteristic-load entries as label/value pairs, then writes a
		/// four-column table in which row i pairs geometry entry i with load entry i. With extended
		/// input, a second table lists the wind loads, strut count and strut type of each of the
		/// three zones.
		/// </summary>
		protected void WriteLoadAndGeometryTable(SideRailsData2 data, StringBuilder sb, ProfileResult result,
			ProfileResult result2, ICheckResults results)
		{
			// There are at most seven geometry entries, the seventh being the load width for
			// TalveDex.
			List<(string labelGeo, object valueGeo)> loadGeo = new List<(string labelGeo, object valueGeo)>(7)
			{
				(GetString("SR_BayLength"), ToString(data.BayLength, GLConverter, "CustomFormat F3", true)),
			};
			// Load width appears only in the TalveDex layout, which is why geometry has six or
			// seven entries.
			if (Module == Modules.TalveDex)
				loadGeo.Add((GetString("VS_LoadWidth"), ToString(data.Centres, GLConverter, "CustomFormat F3", true)));
			
			loadGeo.Add((GetString("VS_NumberOfSpans"), data.BayCount));
			loadGeo.Add((GetString("SR_OuterFlange"), GetFlangeStability(data.OuterFlangeStability)));
			// The limit is formatted F0 after "L/", so a limit of 200 appears as "L/200".
			loadGeo.Add((GetString("VS_DeflectionLimit"), $"L/{ToString(data.DeflectionLimit, "F0")}"));
			loadGeo.Add((GetString("EB_CladdingType"), GetCladdingType(data.CladdingType)));
			loadGeo.Add((GetString("SSR_StrutsType"),
				result.StrutsType));

			List<(string labelLoad, object valueLoad)> loadLoad = new List<(string labelLoad, object valueLoad)>()
			{
				(GetString("EB_CladdingWeight"), ToString(data.CladdingWeight, SurfaceLoadConverter, "default", true))
			};
			// Extended input shows the wind loads per zone in the second table, so the single
			// values are left out here.
			if (!data.IsExtendedInput)
			{
				loadLoad.Add((GetString("VS_WindUplift"), ToString(data.WindUplift, SurfaceLoadConverter, "default", true)));
				loadLoad.Add((GetString("VS_WindPressure"), ToString(data.WindPressure, SurfaceLoadConverter, "default", true)));
			}
			// The design load block is added only when the "talvedex" command line switch is
			// present.
			if (CommandLineArgs.Contains("talvedex"))
			{
				// An empty spacer entry, then a heading entry whose null value makes it span both
				// load columns.
				loadLoad.Add((string.Empty, string.Empty));
				loadLoad.Add(($"<span class='center'><b>{GetString("DesignLoads")}</b></span>", null));
				loadLoad.Add(($"{GetString("VS_NormalForce")} N<sub>E,d</sub>",
					ToString(data.IsNormalForceEnabled ? data.NormalForce : 0, ForceConverter, "default", true)));
				if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
				{
					loadLoad.Add(($"{GetString("VS_NormalForce_FR")} N<sub>E,d,fi</sub>",
						ToString(data.FireResistanceData.NormalForce, ForceConverter, "default", true)));
				}
			}

			sb.AppendLine(HtmlHelper.BeginTable());
			sb.AppendLine(HtmlHelper.BeginTableHeader());
			sb.AppendLine(HtmlHelper.BeginTableRow());
			// The geometry header text depends on the module; the load header always spans two
			// columns.
			sb.AppendFormat("<th colspan='2'>{0}</th>",
				GetString(Module == Modules.TalveDex ? "SR_GeometryHeader" : "SR_WallGeometryHeader"));
			sb.AppendFormat("<th colspan='{1}'>{0}</th>", GetString("SSR_CharLoads"), 2);
			sb.AppendLine(HtmlHelper.EndTableRow());
			sb.AppendLine(HtmlHelper.EndTableHeader());
			//Design Geometry &Loading

			sb.AppendLine(HtmlHelper.BeginTableBody());

			// The number of rows comes from the geometry list; a load entry is matched by index,
			// and when the load list is shorter, two blank cells keep each row at four columns.
			for (int i = 0; i < loadGeo.Count; ++i)
			{
				sb.AppendLine(HtmlHelper.BeginTableRow());
				
				sb.AppendFormat(@"<td>{0}</td>", loadGeo[i].labelGeo);
				sb.AppendFormat(@"<td class='center'>{0}</td>", loadGeo[i].valueGeo);
				if (i < loadLoad.Count)
				{
					// A null value marks a heading entry, written as one centred cell spanning
					// both load columns.
					if (loadLoad[i].valueLoad == null)
					{
						sb.AppendFormat(@"<td colspan='2' class='center'>{0}</td>", loadLoad[i].labelLoad);
					}
					else
					{
						sb.AppendFormat(@"<td>{0}</td>", loadLoad[i].labelLoad);
						sb.AppendFormat(@"<td class='center'>{0}</td>", loadLoad[i].valueLoad);
					}
				}
				else
				{
					sb.Append(@"<td>&nbsp;</td>")
						.Append(@"<td>&nbsp;</td>");

				}

				sb.AppendLine(HtmlHelper.EndTableRow());
			}
			sb.AppendLine(HtmlHelper.EndTableBody());
			sb.AppendLine(HtmlHelper.EndTable());

			// závislé tabulky
			if (data.IsExtendedInput)
			{
				sb.AppendLine(HtmlHelper.NewLine);

				SameSpanResultsExtended results1 = results as SameSpanResultsExtended;

				sb.AppendLine(HtmlHelper.BeginTable());
				sb.AppendLine(HtmlHelper.BeginTableHeader());
				sb.AppendLine(HtmlHelper.BeginTableRow());
				sb.AppendFormat(@"<th>{0}</th>", GetString("SS_LoadZone"));
				sb.AppendFormat(@"<th>{0}</th>", GetString("VS_WindUplift"));
				sb.AppendFormat(@"<th>{0}</th>", GetString("VS_WindPressure"));
				sb.AppendFormat(@"<th>{0}</th>", GetString("VS_Struts"));
				sb.AppendFormat(@"<th>{0}</th>", GetString("VSR_StrutType"));
				sb.AppendLine(HtmlHelper.EndTableRow());
				sb.AppendLine(HtmlHelper.EndTableHeader());
				//Design Geometry &Loading

				sb.AppendLine(HtmlHelper.BeginTableBody());

				// Exactly three zones are written, so ExtendedData and the extended ProfileResults
				// must each hold at least three entries, otherwise indexing throws.
				for (int r = 0; r < 3; r++)
				{
					sb.AppendLine(HtmlHelper.BeginTableRow());
					// The zone label gets its first letter uppercased and a 1-based number, giving
					// labels such as "Zone 1".
					sb.AppendFormat(@"<td>{0} {1}</td>", GetString("SSR_Zone").FirstLetterToUpper(),
						r + 1);
					sb.AppendFormat(@"<td class='center'>{0}</td>",
						ToString(data.ExtendedData[r].WindUplift, SurfaceLoadConverter, "default", true));
					sb.AppendFormat(@"<td class='center'>{0}</td>",
						ToString(data.ExtendedData[r].WindPressure, SurfaceLoadConverter, "default", true));
					sb.AppendFormat(@"<td class='center'>{0}</td>", data.ExtendedData[r].StrutsCount);
					sb.AppendFormat(@"<td class='center'>{0}</td>", results1.ProfileResults[r].StrutsType);

					sb.AppendLine(HtmlHelper.EndTableRow());
				}


				sb.AppendLine(HtmlHelper.EndTableRow());
				sb.AppendLine(HtmlHelper.EndTableBody());
				sb.AppendLine(HtmlHelper.EndTable());
			}
		}

		/// <summary>
		/// Writes a two-row header. Single columns span both rows, while the ratio group spans
		/// three columns, or four with active fire data, above its sub-column names in the second
		/// row. Wall reports insert side-rail and load-width columns after the weight column.
		/// </summary>
		protected void WriteResultsTableHeader(SideRailsData2 data, StringBuilder sb)
		{
			sb.AppendLine(HtmlHelper.BeginTableHeader());

			sb.AppendLine(HtmlHelper.BeginTableRow());
			sb.AppendFormat(@"<th rowspan=2>{0}</th>", GetString("VS_Profile"));
			sb.AppendFormat(@"<th rowspan=2>{0}</th>", GetString("Weight"));
			if (Module == Modules.Wall)
			{
				sb.AppendFormat(@"<th rowspan=2>{0}</th>", GetString("SRR_SideRail"));
				sb.AppendFormat(@"<th rowspan=2>{0}</th>", GetString("LoadWidthShort"));
			}

			sb.AppendFormat(@"<th rowspan=2>{0}</th>", GetString("VS_Struts"));
			
			if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
			{
				// The colspan must equal the number of sub-headers written in the second row:
				// pressure, uplift, fire and SLS.
				sb.AppendFormat(@"<th colspan=4>{0}</th>", GetString("SSR_Ratio"));
			}
			else
			{
				// Without fire data, the group covers pressure, uplift and SLS only.
				sb.AppendFormat(@"<th colspan=3>{0}</th>", GetString("SSR_Ratio"));
			}

			sb.AppendFormat(@"<th rowspan=2>{0}</th>", GetString("VSR_Deflection"));
			sb.AppendFormat(@"<th rowspan=2>{0}</th>", GetString("SS_Status"));
			sb.AppendLine(HtmlHelper.EndTableRow());

			sb.AppendLine(HtmlHelper.BeginTableRow());
			// The same fire condition as above decides the sub-headers, keeping the two header
			// rows consistent.
			if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
			{
				sb.AppendFormat(@"<th>{0}</th><th>{1}</th><th>{2}</th><th>{3}</th>", 
					GetString("SS_UlsPressure"),
					GetString("SS_UlsUplift"),
					GetString("SSR_Fire"),
					GetString("SSR_SLS")
				);
			}
			else
			{
				sb.AppendFormat(@"<th>{0}</th><th>{1}</th><th>{2}</th>",
					GetString("SS_UlsPressure"), GetString("SS_UlsUplift"), GetString("SSR_SLS"));
			}
			sb.AppendLine(HtmlHelper.EndTableRow());
			// konec head
			sb.AppendLine(HtmlHelper.EndTableHeader());
		}
	}
}
