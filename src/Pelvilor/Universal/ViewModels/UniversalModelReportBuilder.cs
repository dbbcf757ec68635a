/*
 * Builds an HTML calculation report for a roof, wall or floor member model, saves it and returns
 * what Save gives back. CreateReport stores the model in the data field and then appends, in a
 * fixed order, the header, the geometry and loading images, the input summary, per-member result
 * tables, optional connection pages, an optional fire chapter, design criteria, critical
 * combinations, reactions and notes to one StringBuilder. GetProfileResult, WriteNotes and
 * WriteCriteriaTable read the data field rather than a parameter, so they depend on CreateReport
 * having set it first. Reactions are summed level by level, adding the force a resting member
 * passes at a crossing point to the end reactions of the member beneath it. Connections whose
 * results match on every compared property are printed once, under a heading that joins their
 * names.
 */
using CI;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common;
using Pelvilor.Common.Converters;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Html;
using Pelvilor.Common.Profiles;
using Pelvilor.Common.Report;
using Pelvilor.Common.Scene;
using Pelvilor.Common.Universal;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using Pelvilor.Resources.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Data;

namespace Pelvilor.Universal.ViewModels
{
  /// <summary>
  /// Adds the chapters specific to this member model on top of the inherited report machinery, such
  /// as GetString, ToString, Culture, Save, GenerateImage and the shared chapter writers.
  /// </summary>
  internal class UniversalModelReportBuilder : FireResistanceReportBuilder
  {
    /// <summary>
    /// Chapter and content ids passed to ChapterHeader and BeginChapterContent. SumUniversalModelId
    /// serves as the id for the input chapter, for every bay header and for every connection detail
    /// header, so several chapters share it.
    /// </summary>
    private const string CriteriaChapterId = "Criteria";
    private const string ResultsChapterId = "CheckResults";
    private const string SumUniversalModelId = "SumUniversalModel";
    private const string PictureUniversalModelId = "PictureUniversalModelId";
    private const string SumCONNECTION_DESIGNId = "SumCONNECTION_DESIGNId";
    private const string SumUniversalModelTableId = "SumUniversalModelTable";
    /// <summary>
    /// File names of the two PNG scenes that WriteSnowAndWindImage renders and then references by
    /// bare file name in an img tag.
    /// </summary>
    private const string UniversalDataDataGeometry = "UniversalDataDataGeometry.png";
    private const string UniversalDataDataLoad = "UniversalDataDataLoad.png";

    /// <summary>
    /// The model being reported. It stays null until CreateReport assigns it, so calling
    /// GetProfileResult, WriteNotes or WriteCriteriaTable before that would dereference null.
    /// </summary>
    UniversalData data;

    /// <summary>
    /// The report directory and culture go to the base builder; Culture is then used for every
    /// resource lookup and chapter header.
    /// </summary>
    public UniversalModelReportBuilder(string reportDir, CultureInfo cultureInfo)
      : base(reportDir, cultureInfo) { }

    

    /// <summary>
    /// Writes the whole report in one pass and returns the result of Save. When bayResult is null,
    /// the total-weight row, the member result tables, the connection page, the fire rows and the
    /// reaction chapter are all left out, but the input summary, criteria and combination chapters
    /// are still written.
    /// </summary>
    public string CreateReport(UniversalData data, IList<TypeOfLoadCase> availableLoadCases, IList<CombinationCritical> combinationCriticals, CalculationUniversalModuleData calculationUniversalModuleData,
       IUserInfo userInfo, ProjectInfo projectItemInfo, IProject project, ICheckResults results, LevelResults bayResult)
    {
     
        // Must run before any helper that reads the field, for example GetProfileResult inside
        // WriteStandardResults and the WriteNotes override invoked through WriteNotesChapter.
        this.data = data;

      // Each Begin call opened here is matched near the end of the method by an End call, in
      // reverse order.
      var sb = new System.Text.StringBuilder();
      sb.AppendLine(HtmlHelper.BeginHtml());
      sb.AppendLine(HtmlHelper.Head("", Culture));
      sb.AppendLine(HtmlHelper.BeginBody());

      // The header is built from the user, project and project-note data and wraps the whole body;
      // EndHeaderFooterTable closes it just before the body ends.
      var header = CreateHeader(userInfo, projectItemInfo, project, data.ProjectNote);
      sb.AppendLine(HtmlHelper.BeginHeaderFooterTable(header));

      // Stays empty when there is no fire data or the type is Standard; otherwise it holds a space
      // followed by the fire type text, so a non-standard roof title reads as the roof heading
      // plus that text.
      string fRType = "";
      if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.Standard)
      {
        fRType = " " + GetFR_Type(data.FireResistanceData);
      }

      // Exactly one title is written for Roof, Wall or Floor; any other system value leaves the
      // report without a main heading.
      if (data.UniversalDataSystem == UniversalDataSystem.Roof)
      {
        sb.AppendLine(HtmlHelper.Header1(string.Format(GetString("UMR_ReportHeaderRoof") + fRType)));
      }

      if (data.UniversalDataSystem == UniversalDataSystem.Wall)
      {
        sb.AppendLine(HtmlHelper.Header1(string.Format(GetString("UMR_ReportHeaderWall") + fRType)));
      }

      if (data.UniversalDataSystem == UniversalDataSystem.Floor)
      {
        sb.AppendLine(HtmlHelper.Header1(string.Format(GetString("UMR_ReportHeaderFloor") + fRType)));
      }
      // The country code drives the material text, the imposed-load wording and several Br-only
      // rows further on.
      WriteCountryCode(data.CountryCode, sb);

      // material
      string materialText = this.GetMaterialFullText(data.CountryCode, ProfilesZ.GetInstance(data.CountryCode).Fy);
      sb.AppendLine(HtmlHelper.Div(string.Format("{0}", materialText)));

      // Both scenes come before the page break, so the input summary always starts on a new page.
      WriteGeometryImage(data, sb);
      sb.AppendLine(HtmlHelper.PageBreak);

      if (data.UniversalDataSystem == UniversalDataSystem.Roof)
      {
        // Each input heading carries a trailing space and reuses SumUniversalModelId as its
        // chapter id.
        sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMR_InputRoof") + " ", SumUniversalModelId, false, false, Culture));
      }

      if (data.UniversalDataSystem == UniversalDataSystem.Wall)
      {
        sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMR_InputWall") + " ", SumUniversalModelId, false, false, Culture));
      }

      if (data.UniversalDataSystem == UniversalDataSystem.Floor)
      {
        sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMR_InputFloor") + " ", SumUniversalModelId, false, false, Culture));
      }

      sb.AppendLine(HtmlHelper.BeginChapter(""));
      sb.AppendLine(HtmlHelper.BeginChapterContent(SumUniversalModelTableId));

      // Filled through ref by WriteSummaryTable with the number of entries in data.PointForces
      // when IsLoadForces is set, and 0 otherwise.
      int numberOfProfilesWithLoadForces = 0;
      WriteSummaryTable(data, bayResult, sb, ref numberOfProfilesWithLoadForces);
      sb.AppendLine(HtmlHelper.NewLine);

      sb.AppendLine(HtmlHelper.EndChapterContent());
      sb.AppendLine(HtmlHelper.EndChapter());

      // The results chapter is opened and closed even when there is no level result, leaving an
      // empty chapter.
      sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("SSR_ProfileUtilizationUlsSls"), ResultsChapterId, false, false, Culture));
      sb.AppendLine(HtmlHelper.BeginChapter(""));
      sb.AppendLine(HtmlHelper.BeginChapterContent(ResultsChapterId));

      // Collects the critical combination indices of every member's first profile result.
      // WriteStandardResults fills it, and only afterwards do the fire chapter and the
      // critical-combination selection read it, so this order must be kept.
      IList<int> criticalCombinationsIndex = new List<int>();

      if (bayResult != null)
      {
        // Writes one bay summary and one result table per member, in ascending BeamId order.
        WriteStandardResults(data, bayResult, criticalCombinationsIndex, sb);
      }

      sb.AppendLine(HtmlHelper.EndChapterContent());
      sb.AppendLine(HtmlHelper.EndChapter());

      // The page break is left out only when there are exactly 6 beam checks. Without a level
      // result the parts that read it are left out.
      if (bayResult?.BeamChecks.Count != 6)
      {
        // With bayResult null the lifted comparison of null with 6 is true, so the break is still
        // written.
        sb.AppendLine(HtmlHelper.PageBreak);
      }
      // The connection page is printed unless the active report settings ask for no connection
      // page. The user settings are used when user combinations are on, and the default
      // settings otherwise.
      bool isConnectionPage = true;
      if (data.CombinationsAndLoadCases.UserCombinations)
      {
        if (data.CombinationsAndLoadCases.CombinationReportSettingsUser.ReportConnectionType == ReportConnectionEnum.No)
        {
          isConnectionPage = false;
        }
      }
      else
      {
        if (data.CombinationsAndLoadCases.CombinationReportSettings.ReportConnectionType == ReportConnectionEnum.No)
        {
          isConnectionPage = false;
        }
      }

      // WriteConnectionsPage itself writes nothing, not even its heading, when there are no
      // connection results.
      if (isConnectionPage)
      {
        WriteConnectionsPage(data, bayResult, sb);
      }

      if (data.FireResistanceData.IsFireResistance())
      {
        // The break separates the fire chapter from a preceding connection page; without that page
        // the results chapter already ended with its own break.
        if (isConnectionPage)
        {
          sb.AppendLine(HtmlHelper.PageBreak);
        }

        // Each entry pairs a member's first profile result with its row label and an empty third
        // string.
        var fireProfileResult = new List<(ProfileResult, string, string)>();
        // Sorted by BeamId so the fire rows follow the same member order as the result tables; a
        // null level result gives an empty list and an empty fire table.
        var listCh = bayResult?.BeamChecks.OrderBy(c => c.BeamId).ToList() ?? new List<BeamChecks>();
        for (int i = 0; i < listCh.Count; i++)
        {
          // Find returns null when no member has the BeamId, and the next lines would then throw,
          // so every BeamId must match a member in the geometry.
          var mbb = data.Geometry.Members.Find(m => m.Id == listCh[i].BeamId);
          

          var ch = listCh[i];
          // A null Name falls back to "P" plus the Id, so member 3 without a name becomes "P3 -";
          // an empty name is kept as it is.
          var memberLabel = mbb.Name ?? ("P" + mbb.Id);
          memberLabel = memberLabel + " -";
          fireProfileResult.Add((ch.ProfileResult[0],memberLabel, ""));
        }
 
        // Floor reports leave the first flag false and Roof and Wall reports set it true; the
        // other two flags are always true and false.
        bool isPrefix = true;
        if (data.UniversalDataSystem == UniversalDataSystem.Floor)
        {
          isPrefix = false;
        }
        // write only first result
        List<bool> columnsToWrite = new List<bool>()
        {isPrefix, true, false};
        WriteFireResistanceChapter(sb, criticalCombinationsIndex, data.FireResistanceData, data.CountryCode, fireProfileResult, columnsToWrite);
        // The fire note is added when at least one member has no purlin stability restriction.
        if (data.Geometry.Members.Find(mb => mb.PurlinStability == StabilityRestriction.None) != null)
        {
          sb.AppendFormat("<div>{0}</div>", GetString("FR_Note03"));
        }
      }

      // The criteria chapter starts on a new page whenever a connection page or a fire chapter
      // precedes it. For example, no connections and no fire gives false, and no connections with
      // fire gives true.
      bool withNewPage = true;
      if (!isConnectionPage)
        withNewPage = false;
      if (!isConnectionPage && data.FireResistanceData.IsFireResistance())
      {
        withNewPage = true;
      }
      WriteCriteriaChapter(sb, breakPage: withNewPage);
      sb.AppendLine(HtmlHelper.NewLine);

      // Roof reports count as accidental when accidental snow is set or the fire type is
      // non-standard; Wall and Floor only when the fire type is non-standard; any other system
      // value keeps false.
      var accidentalSituation = false;
      switch (data.UniversalDataSystem)
      {
        case UniversalDataSystem.Roof:
          accidentalSituation = data.Load.IsSnowLoadAc || (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.Standard);
          break;
        case UniversalDataSystem.Wall:
          accidentalSituation = (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.Standard);
          break;
        case UniversalDataSystem.Floor:
          accidentalSituation = (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.Standard);
          break;
      }

      // The extreme critical combinations are picked from the full list using the indices gathered
      // from the member results, so they reflect only combinations that governed some member.
      var critCombinations = new CriticalCombinationsReport()
      {
        IsAccidental = accidentalSituation,
        Altitude = data.Load.SnowData.Altitude,
        CriticalCombinationsIndex = criticalCombinationsIndex,
        CriticalCombinationsSimple = CriticalCombinationsReport.GetExtremeCombinationCriticals(data.CombinationsAndLoadCases,
            combinationCriticals.ToList(), criticalCombinationsIndex, true)
      };

      // The available load cases are copied into a new list before being passed on.
      WriteCombiDescriptionChapter(data.CountryCode, critCombinations, data.CombinationsAndLoadCases, availableLoadCases.ToList(), sb, false);

      // Maps each BeamId to the profile name of its first result; the reaction filters below use
      // it to find reactions computed for that profile. A repeated BeamId would make Add throw.
      IDictionary<int, string> memberCss = new Dictionary<int, string>();
      foreach (var checks in bayResult?.BeamChecks ?? new List<BeamChecks>())
      {
        memberCss.Add(checks.BeamId, checks.ProfileResult[0].Profile);
      }

      // The reaction chapter is written only when reactions were calculated and a level result
      // exists.
      if (calculationUniversalModuleData.Reactions != null && bayResult != null)
      {
        var model = new ModelSWReaction3D();
        IDictionary<int, IList<Reaction3D>> listR = new Dictionary<int, IList<Reaction3D>>();
        foreach (var checks in bayResult.BeamChecks)
        {
          // Takes the reactions of the General load case, which must be present since its
          // NodeSWReaction3D is read directly, and keeps the entries whose model id and
          // cross-section name match this member.
          var react = calculationUniversalModuleData.Reactions.ReactionsLoadCase.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.General).NodeSWReaction3D
            .Where(c => c.CrossSectionName == memberCss[checks.BeamId] && c.ModelId == checks.BeamId).ToList();
          // A member with no matching entry gets no listR entry, yet the loop below looks every
          // member up in listR, so each member needs a matching reaction.
          if (react != null && react.Any())
          {
            // Only the first matching entry is used, and its first two node reactions are treated
            // as the start and end reactions of the member.
            var grNodes = react[0];
            var endReactions = new List<Reaction3D>();
            endReactions.Add(grNodes.NodeReaction3D[0].ShallowCopy());
            endReactions.Add(grNodes.NodeReaction3D[1].ShallowCopy());

            listR.Add(checks.BeamId, endReactions);
          }
        }

        // all plus some values form points
        IDictionary<int, (Reaction3D, Reaction3D)> dictValues = new Dictionary<int, (Reaction3D, Reaction3D)>();

        // GroupBy keeps groups in order of first appearance of each LevelOfCalculation, and the
        // loop below walks those groups from last to first.
        List<IGrouping<int, MemberData>>? listGr = data.Geometry.Members.GroupBy(c => c.LevelOfCalculation).ToList();
        // Order matters because a member resting on another reads that member's final reactions
        // from dictValues. Each member referenced at a crossing point must therefore be handled
        // earlier, in a later-appearing group or with a lower Id in the same group, or the lookup
        // throws.
        for (int i = listGr.Count - 1; i >= 0; i--)
        {
          var group = listGr[i];
          // Within one level, members are handled in ascending Id order.
          foreach (var mb in group.AsEnumerable().OrderBy(f => f.Id))
          {
            // PointsOnMember must hold an entry for every member id; additional points are dropped
            // and only crossing points are considered.
            var pointsOnCurrentMember = calculationUniversalModuleData.PointsOnMember[mb.Id].Where(c => !c.AdditionalPoint()).ToList();
            if (!pointsOnCurrentMember.Any())
            {
              // A member with no crossing points reports its own end reactions unchanged.
              var endReactions = listR[mb.Id];
              model.NodeReaction3D.Add(endReactions[0]);
              model.NodeReaction3D.Add(endReactions[1]);
              dictValues.Add(mb.Id, (endReactions[0], endReactions[1]));
              continue;
            }

            // The current member's bay length is the span over which each crossing reaction is
            // divided between its two ends.
            var lengthCurrent = MemberDataHelper.GetBayLength(data, mb);

            // value is the same list stored in listR, so adding to its Rz values changes the
            // entries that are later put into model and dictValues.
            var value = listR[mb.Id];
            foreach (var point in pointsOnCurrentMember)
            {
              // Points without a MemberData carry no reaction from another member and are skipped.
              if (point.MemberData != null)
              {
                var allReactions = calculationUniversalModuleData.Reactions.ReactionsLoadCase.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.General).NodeSWReaction3D
                  .Where(c => c.CrossSectionName == memberCss[point.MemberData.Id] && c.ModelId == point.MemberData.Id).FirstOrDefault();
                // These are the already summed end reactions of the member that rests on this one
                // at the point.
                var rzStart = dictValues[point.MemberData.Id].Item1.Rz;
                var rzStop = dictValues[point.MemberData.Id].Item2.Rz;

                // Turns the supporting member's end values into the force it passes to the current
                // member at the crossing.
                var reactionPoint = UniversalModuleController.GetReactionInCrossPoint(mb, point.MemberData, rzStart, rzStop);
                // this is not actual length. It should be sum of member rafters distance. 
                // Because point distance is to beginning of this rafter (currently edited)
                var lengthNew = MemberDataHelper.GetBayLength(data, point.MemberData);
                // Splits the crossing force between the start and end of the current member from
                // the point's BeginPos and the bay length. For example, a returned pair of (3, 1)
                // raises the start Rz by 3 and the end Rz by 1.
                var reactionText = UniversalModuleController.GetReactionForImpulse(reactionPoint, point.BeginPos, lengthCurrent);
                var reaction1 = reactionText.Item1;
                var reaction2 = reactionText.Item2;
                value[0].Rz += reaction1;
                value[1].Rz += reaction2;
              }
            }

            // The summed reactions go into the model and into dictValues, where members handled
            // later read them; a member id met twice would make Add throw.
            model.NodeReaction3D.Add(value[0]);
            model.NodeReaction3D.Add(value[1]);
            dictValues.Add(mb.Id, (value[0], value[1]));
          }
        }

        // Walls still run the summation above, but no 3D reaction model is passed to the chapter
        // for them.
        if (data.UniversalDataSystem == UniversalDataSystem.Wall)
        {
          model = null;
        }

        // The same page-break choice used for the criteria chapter is reused for the reaction
        // chapter.
        WriteReactionChapter(data.CountryCode, data.CombinationsAndLoadCases, combinationCriticals, availableLoadCases,
        calculationUniversalModuleData.Reactions.ReactionsLoadCase, model, memberCss, sb, withNewPage);
      }

      sb.AppendLine(HtmlHelper.NewLine);
      // The note text is provided by the WriteNotes override below, which chooses notes by system
      // type.
      WriteNotesChapter(sb);

      sb.AppendLine(HtmlHelper.EndHeaderFooterTable());
      sb.AppendLine(HtmlHelper.EndBody());
      sb.AppendLine(HtmlHelper.EndHtml());

      // The finished document is saved under OutputFileName, and the result of that call is
      // returned.
      var html = sb.ToString();
      return Save(html, OutputFileName);
    }

    /// <summary>
    /// Writes the connection heading, an introduction and then one detail block per group of equal
    /// connections.
    /// </summary>
    private void WriteConnectionsPage(UniversalData data, LevelResults bayResult, StringBuilder sb)
    {
      if (bayResult?.SimpleConnectionResult == null)
        return;


      sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMR_CONNECTION_DESIGN"), SumCONNECTION_DESIGNId, false, false, Culture));
      sb.AppendFormat("<div><div>{0}</div>", GetString("UM_ConnectionText"));

      // first get all equivalent connections
      List<(int, List<int>)> connections = new List<(int, List<int>)>();
      // Holds the indexes already printed as part of an earlier group, so they do not start a
      // group of their own.
      List<int> listSkipped = new List<int>();
      for (int i = 0; i < data.Connections.Count; i++)
      {
        if (listSkipped.Contains(i))
        {
          continue;
        }

        var con = data.Connections[i];
        // Results are matched by connection Id, and IsEqualConnection reads both arguments, so
        // every connection needs a result.
        var conRes = bayResult.SimpleConnectionResult.Find(c => c.Id == con.Id);
        var equalConnections = new List<int>();
        // The group is added before its list is filled; the list is the same object, so the
        // additions in the inner loop show up in connections.
        connections.Add((i, equalConnections));
        // Only later connections are compared, so the first connection of a group becomes its
        // representative. With A, B, C where only A and C match, the groups are (0, [2]) and (1,
        // []), printed as "A, C" and then "B".
        for (int j = i + 1; j < data.Connections.Count; j++)
        {
          var con2 = data.Connections[j];
          var con2Res = bayResult.SimpleConnectionResult.Find(c => c.Id == con2.Id);
          if (IsEqualConnection(conRes, con2Res))
          {
            equalConnections.Add(j);
            listSkipped.Add(j);
          }
        }
      }


      for (int i = 0; i < connections.Count; i++)
      {
        // Each group is wrapped in a no-break block so that a connection's heading, image and
        // tables stay together.
        sb.AppendLine(HtmlHelper.StartBlockNoBreak);
        
        var conne = connections[i];
        var con = data.Connections[conne.Item1];
        WriteConnectionPage(data, bayResult, con, conne.Item2, sb);
       
        sb.AppendLine(HtmlHelper.EndBlockNoBreak);
      }

    }

    /// <summary>
    /// Two results count as equal only when all fifteen compared properties match: the three image
    /// error flags, three plate thicknesses, three single flags, the master and connection types,
    /// the warning value, the double-profile flag and both TC angle flags. Every property that
    /// affects the printed image and tables is in this list, so matching connections print the same
    /// details.
    /// </summary>
    public static bool IsEqualConnection(CalcController.Universal.SimpleConnectionResult conR, CalcController.Universal.SimpleConnectionResult con)
    {
      if (conR.DisplayedImage01Error != con.DisplayedImage01Error)
        return false;
      if (conR.DisplayedImage02Error != con.DisplayedImage02Error)
        return false;
      if (conR.DisplayedImage03Error != con.DisplayedImage03Error)
        return false;
      if (conR.ThicknessOfPlate01 != con.ThicknessOfPlate01)
        return false;
      if (conR.ThicknessOfPlate02 != con.ThicknessOfPlate02)
        return false;
      if (conR.ThicknessOfPlate03 != con.ThicknessOfPlate03)
        return false;
      if (conR.Single01 != con.Single01)
        return false;
      if (conR.Single02 != con.Single02)
        return false;
      if (conR.Single03 != con.Single03)
        return false;

      if (conR.MasterConnectionUMType != con.MasterConnectionUMType)
        return false;
      if (conR.ConnectionTextWarning != con.ConnectionTextWarning)
        return false;
      if (conR.ConnectionUMType != con.ConnectionUMType)
        return false;
      if (conR.DoubleProfile != con.DoubleProfile)
        return false;
      if (conR.UseTCAngle != con.UseTCAngle)
        return false;
      if (conR.UseTCAngleReverse != con.UseTCAngleReverse)
        return false;

      return true;
    }

    /// <summary>
    /// Builds the heading from the representative name followed by each equal connection's name,
    /// then prints the image, plate table and bolt table, or a warning when no image applies.
    /// </summary>
    private void WriteConnectionPage(UniversalData data, LevelResults bayResult, Connection con, List<int> sameConnection, StringBuilder sb)
    {
      string headerName = con.Name;
      // For example, representative K1 with equal connections K3 and K5 gives the heading K1, K3,
      // K5.
      foreach (var i in sameConnection)
      {
        var ff = data.Connections[i];
        headerName = headerName + ", " + ff.Name;
      }

      sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMR_CONNECTION_DETAIL") + " " + headerName, SumUniversalModelId, false, false, Culture));

      var conResults = bayResult.SimpleConnectionResult.Find(c => c.Id == con.Id);
      // An empty name means no image fits this result, and the else branch then writes at most a
      // warning.
      string conName = GetConnectionName(con, conResults.ConnectionUMType, conResults);
      if (!string.IsNullOrEmpty(conName))
      {
        // The image is written to the output directory under its resource name, so groups that
        // share an image write the same file again.
        string filePathTest = Path.Combine(OutputDir, conName + ".png");
        HtmlHelper.WriteAsPng(Resources.Properties.Resources.ResourceManager.GetObject(conName, Culture), filePathTest);
        // IMAGE
        sb.AppendLine(HtmlHelper.Image(filePathTest));
        // table with plate
        if (con.PrimaryMember == 0)
        {
          sb.AppendLine(HtmlHelper.Header2(string.Format(GetString("UMR_CONNECTION_PLATE"))));
        }
        else
        {
          sb.AppendLine(HtmlHelper.Header2(string.Format(GetString("UMR_ConnectionCleat"))));
        }

        sb.AppendLine(HtmlHelper.BeginTable("half_width"));
        sb.AppendLine(HtmlHelper.BeginTableBody());
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<th class='center'>{0}</th>", GetString("UMR_ConnectionPlateType"));
        sb.AppendFormat("<th class='center'>{0}</th>", GetString("Thickness") + " [mm]");
        sb.AppendFormat("<th class='center'>{0}</th>", GetString("Material"));
        sb.AppendFormat("<th class='center'>{0}</th>", GetString("fy") + " [Mpa]");
        sb.AppendLine(HtmlHelper.EndTableRow());
        sb.AppendLine(HtmlHelper.BeginTableRow());
        // Plate type and thickness come from the result; material and fy are fixed resource texts
        // for every connection.
        sb.AppendFormat("<td class='center'>{0}</td>", GetPlateType(conResults));
        sb.AppendFormat("<td class='center'>{0}</td>", GetThickness(conResults));
        sb.AppendFormat("<td class='center'>{0}</td>", GetString("S235"));
        sb.AppendFormat("<td class='center'>{0}</td>", GetString("235"));
        sb.AppendLine(HtmlHelper.EndTableRow());
        sb.AppendLine(HtmlHelper.EndTableBody());
        sb.AppendLine(HtmlHelper.EndTable());
        sb.AppendLine(HtmlHelper.NewLine);

        // write BOLT table
        sb.AppendLine(HtmlHelper.Header2(string.Format(GetString("UMR_BOLTS"))));
        sb.AppendLine(HtmlHelper.BeginTable("half_width"));
        sb.AppendLine(HtmlHelper.BeginTableBody());
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<th class='center'>{0}</th>", GetString("UMR_BoltsTypes"));
        sb.AppendFormat("<th class='center'>{0} [mm]</th>", GetString("Diameter"));
        sb.AppendFormat("<th class='center'>{0}</th>", GetString("UMR_fy") + " [Mpa]");
        sb.AppendFormat("<th class='center'>{0}</th>", GetString("UMR_Area") + " [mm²]");
        sb.AppendLine(HtmlHelper.EndTableRow());
        sb.AppendLine(HtmlHelper.BeginTableRow());
        // The M12 row is printed only for a reverse-end connection with a single master, the
        // reverse TC angle, and a profile height equal to 0.122 as judged by IsEqualD; all other
        // cases print the M16 row.
        if (conResults.ConnectionUMType == ConnectionUMType.RovnyKoneckReverse && conResults.MasterConnectionUMType == MasterConnectionUMType.Single &&
          conResults.UseTCAngleReverse && MemberDataHelper.IsEqualD(conResults.HeightOfProfile, 0.122))
        {
          sb.AppendFormat("<td class='center'>{0}</td>", "M12 8.8");
          sb.AppendFormat("<td class='center'>{0}</td>", "12");
        }
        else
        {
          sb.AppendFormat("<td class='center'>{0}</td>", "M16 8.8");
          sb.AppendFormat("<td class='center'>{0}</td>", "16");
        }
        // These two cells are fixed literals and are the same for both bolt rows.
        sb.AppendFormat("<td class='center'>{0}</td>", "800");
        sb.AppendFormat("<td class='center'>{0}</td>", "201.0");
        sb.AppendLine(HtmlHelper.EndTableRow());
        sb.AppendLine(HtmlHelper.EndTableBody());
        sb.AppendLine(HtmlHelper.EndTable());
      }
      else
      {
        // Without an image, only a warning value of 1 prints a text; any other value leaves just
        // the trailing new line.
        if (conResults.ConnectionTextWarning == 1)
        {
          // write text
          sb.AppendFormat("<div><div>{0}</div>", GetString("UM_Text02"));
        }
      }

      sb.AppendLine(HtmlHelper.NewLine);
    }

    /// <summary>
    /// Returns the thickness belonging to the active connection type (01 standard, 02 notch, 03
    /// reverse end); any other type, such as Vlozene, gives an empty cell.
    /// </summary>
    string GetThickness(CalcController.Universal.SimpleConnectionResult conResults)
    {
      switch (conResults.ConnectionUMType)
      {
        case ConnectionUMType.UHelnikStandard:
          return conResults.ThicknessOfPlate01.ToString();
        case ConnectionUMType.UHelnikNotch:
          return conResults.ThicknessOfPlate02.ToString();
        case ConnectionUMType.RovnyKoneckReverse:
          return conResults.ThicknessOfPlate03.ToString();
      }


      return "";
    }

    /// <summary>
    /// Each type checks its own TC flag first, then its own single flag. For example, a notch
    /// result with UseTCAngle false and Single02 false prints the doubled text, and any type
    /// outside the three gives an empty cell.
    /// </summary>
    string GetPlateType(CalcController.Universal.SimpleConnectionResult conResults)
    {
      switch (conResults.ConnectionUMType)
      {
        case ConnectionUMType.UHelnikStandard:
          if (conResults.UseTCAngle)
            return "TC";
          if (!conResults.Single01)
            return GetString(Resources.Properties.Resources.UM_Doubled);
          return GetString(Resources.Properties.Resources.UM_Single);
        case ConnectionUMType.UHelnikNotch:
          if (conResults.UseTCAngle)
            return "TC";
          if (!conResults.Single02)
            return GetString(Resources.Properties.Resources.UM_Doubled);
          return GetString(Resources.Properties.Resources.UM_Single);
        case ConnectionUMType.RovnyKoneckReverse:
          if (conResults.UseTCAngleReverse)
            return "TC";
          if (!conResults.Single03)
            return GetString(Resources.Properties.Resources.UM_Doubled);
          return GetString(Resources.Properties.Resources.UM_Single);
      }

      return "";
    }

    /// <summary>
    /// Maps the connection type and master type to the resource name of the detail image. An empty
    /// result, caused by that type's image error flag or by a combination with no case, suppresses
    /// the image and both tables.
    /// </summary>
    private string GetConnectionName(Connection con, ConnectionUMType type, CalcController.Universal.SimpleConnectionResult conResults)
    {
      switch (type)
      {
        case ConnectionUMType.UHelnikStandard:
          // Each type checks only its own image error flag: 01 for standard, 02 for notch, 03 for
          // reverse end and 04 for Vlozene.
          if (conResults.DisplayedImage01Error)
            return "";
          switch (conResults.MasterConnectionUMType)
          {
            case MasterConnectionUMType.Single:
              {
                if (conResults.UseTCAngle)
                  return "_5_TC_JEDNOSTRANNY_STANDARD";
                return "_1_UHELNIK_JEDNOSTRANNY_JEDNODUCHY";
              }
            case MasterConnectionUMType.Double:
              if (conResults.UseTCAngle)
                return "_13_TC_JEDNOSTRANNY_ZDVOJENY";
              return "_9_UHELNIK_JEDNOSTRANNY_ZDVOJENY";
            case MasterConnectionUMType.Reverse:
              if (conResults.UseTCAngle)
                return "_15_TC_OBOUSTRANNY_ZDVOJENY";
              return "_11_UHELNIK_OBOUSTRANNY_ZDVOJENY";
            case MasterConnectionUMType.RovnyKonecReverse:
              return "Con041";
          }

          break;
        case ConnectionUMType.UHelnikNotch:
          if (conResults.DisplayedImage02Error)
            return "";
          switch (conResults.MasterConnectionUMType)
          {
            case MasterConnectionUMType.Single:
              {
                if (conResults.UseTCAngle)
                  return "_6_TC_JEDNOSTRANNY_NOTCH";
                return "_2_UHELNIK_JEDNOSTRANNY_JEDNODUCHY_NOTCH";
              }
            case MasterConnectionUMType.Double:
              if (conResults.UseTCAngle)
                return "_14_TC_JEDNOSTRANNY_ZDVOJENY_NOTCH";
              return "_10_UHELNIK_JEDNOSTRANNY_ZDVOJENY_NOTCH";
            case MasterConnectionUMType.Reverse:
              if (conResults.UseTCAngle)
                return "_16_TC_OBOUSTRANNY_ZDVOJENY_NOTCH";
              return "_12_UHELNIK_OBOUSTRANNY_ZDVOJENY_NOTCH";
            case MasterConnectionUMType.RovnyKonecReverse:
              return "_2_UHELNIK_JEDNOSTRANNY_JEDNODUCHY_NOTCH";
          }

          break;
        // For the reverse-end type a Double master has no case and falls through to the empty
        // name.
        case ConnectionUMType.RovnyKoneckReverse:
          if (conResults.DisplayedImage03Error)
            return "";
          switch (conResults.MasterConnectionUMType)
          {
            case MasterConnectionUMType.Single:
              {
                // The reverse-end type reads UseTCAngleReverse, whereas the other two angle types
                // read UseTCAngle.
                if (conResults.UseTCAngleReverse)
                  return "_7_TC_JEDNOSTRANNY_OBRACENY";
                return "_3_UHELNIK_JEDNOSTRANNY_JEDNODUCHY_OBRACENY";
              }
            case MasterConnectionUMType.Reverse:
              if (conResults.UseTCAngleReverse)
                return "_8_TC_OBOUSTRANNY";
              return "_4_UHELNIK_OBOUSTRANNY_JEDNODUCHY";
            case MasterConnectionUMType.RovnyKonecReverse:
              return "_1_UHELNIK_JEDNOSTRANNY_JEDNODUCHY";
          }

          break;

        // Vlozene connections get an image only with the RovnyKonecReverse master type.
        case ConnectionUMType.Vlozene:
          if (conResults.DisplayedImage04Error)
            return "";
          switch (conResults.MasterConnectionUMType)
          {
            case MasterConnectionUMType.RovnyKonecReverse:
              return "_3_UHELNIK_JEDNOSTRANNY_JEDNODUCHY_OBRACENY";
          }
          break;
      }

      return "";
    }

    /// <summary>
    /// The first value becomes a plain left cell and the rest become centred cells. ["B1 - Z200",
    /// "12", "0.8"] gives &lt;td&gt;B1 - Z200&lt;/td&gt;&lt;td
    /// class='center'&gt;12&lt;/td&gt;&lt;td class='center'&gt;0.8&lt;/td&gt;, and an empty list
    /// gives an empty string.
    /// </summary>
    protected static string FormatProfileResult(List<object> res)
    {
      return string.Join(string.Empty, res.Take(1)
                                          .Select(i => $"<td>{i}</td>")
          .Concat(res.Skip(1)
                     .Select(i => $"<td class='center'>{i}</td>")));
    }

    protected string GetImposedLoadName(CountryCode countryCode)
    {
      // The converter turns the country code into a resource key, which is then looked up; a
      // non-string result becomes null through the as cast.
      return GetString(Purlins.Converters.ImposedLoadResourceKeyConverter.Instance.Convert(countryCode, typeof(string), null, Culture) as string);
    }

    /// <summary>
    /// Returns the cells of one result row, whose count must match the columns from
    /// WriteResultsTableHeader. That is eight for Roof or Wall with fire, seven for Floor with fire
    /// or Roof or Wall without fire, and six for Floor without fire. Any other system value gets
    /// the six-cell layout.
    /// </summary>
    protected List<object> GetProfileResult(FireResistanceData fireResistanceData,
            ProfileResult bayResult,
            string profilePrefix)
    {
      string fireRes = string.Empty;

      // Fire must be enabled and the result must carry fire data; if either is missing, the layout
      // without the fire cell is used.
      if (fireResistanceData.IsFireResistance() && bayResult.FireResistance != null)
      {
        // With the critical-temperature method the fire cell shows the result of GetFireResistaneCheck. Any
        // other method shows the fire profile check formatted like the other ratios.
        if (bayResult.FireResistance.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
        {
          var utilization = GetFireResistaneCheck(bayResult);
          fireRes = $"{(utilization)}";
        }
        else
        {
          fireRes = $"{ToString(bayResult.FireResistance.ProfileResult.Check, CheckValueConverter.Instance, "default")}";
        }

        // Roof and Wall rows include the uplift ratio; the fire cell always sits between the ULS
        // ratios and the deflection ratio.
        if (data.UniversalDataSystem == UniversalDataSystem.Roof || data.UniversalDataSystem == UniversalDataSystem.Wall)
        {
          return new List<object>() {
          profilePrefix + bayResult.Profile,
          ToString(bayResult.UnitWeight, Pelvilor.Common.UnitConverters.LineWeightConverter),
          ToString(bayResult.DownloadCheck, CheckValueConverter.Instance, "default"),
          ToString(bayResult.UpliftCheck, CheckValueConverter.Instance, "default"),
          fireRes,
          DeflectionCheckToString(bayResult.CombinationCriticalSLS.LoadSituation, bayResult.Deflection,
            bayResult.DeflectionCheck, CheckValueConverter.Instance, "default"),
          ToString(bayResult.Deflection, Pelvilor.Common.UnitConverters.DeflectConverter, "default"),
          GetStatus(bayResult.Status)
          };
        }

        // Floor rows leave out the uplift ratio, matching the three-column ratio header for floors
        // with fire.
        if (data.UniversalDataSystem == UniversalDataSystem.Floor)
        {
          return new List<object>() {
          profilePrefix + bayResult.Profile,
          ToString(bayResult.UnitWeight, Pelvilor.Common.UnitConverters.LineWeightConverter),
          ToString(bayResult.DownloadCheck, CheckValueConverter.Instance, "default"),
          fireRes,
          DeflectionCheckToString(bayResult.CombinationCriticalSLS.LoadSituation, bayResult.Deflection,
            bayResult.DeflectionCheck, CheckValueConverter.Instance, "default"),
          ToString(bayResult.Deflection, Pelvilor.Common.UnitConverters.DeflectConverter, "default"),
          GetStatus(bayResult.Status)
          };
        }
      }

      // Layouts without fire drop the fire cell but keep the same column order otherwise.
      if (data.UniversalDataSystem == UniversalDataSystem.Roof || data.UniversalDataSystem == UniversalDataSystem.Wall)
      {
        return new List<object>() {
      profilePrefix + bayResult.Profile,
      ToString(bayResult.UnitWeight, Pelvilor.Common.UnitConverters.LineWeightConverter),
      ToString(bayResult.DownloadCheck, CheckValueConverter.Instance, "default"),
      ToString(bayResult.UpliftCheck, CheckValueConverter.Instance, "default"),
      DeflectionCheckToString(bayResult.CombinationCriticalSLS.LoadSituation, bayResult.Deflection,
        bayResult.DeflectionCheck, CheckValueConverter.Instance, "default"),
      ToString(bayResult.Deflection, Pelvilor.Common.UnitConverters.DeflectConverter, "default"),
      GetStatus(bayResult.Status)
      };
      }

      return new List<object>() {
      profilePrefix + bayResult.Profile,
      ToString(bayResult.UnitWeight, Pelvilor.Common.UnitConverters.LineWeightConverter),
      ToString(bayResult.DownloadCheck, CheckValueConverter.Instance, "default"),
      DeflectionCheckToString(bayResult.CombinationCriticalSLS.LoadSituation, bayResult.Deflection,
        bayResult.DeflectionCheck, CheckValueConverter.Instance, "default"),
      ToString(bayResult.Deflection, Pelvilor.Common.UnitConverters.DeflectConverter, "default"),
      GetStatus(bayResult.Status)
      };
    }

    /// <summary>
    /// Roof and Floor each get one note; Wall gets four notes in a single block.
    /// </summary>
    protected override void WriteNotes(System.Text.StringBuilder sb)
    {
      if (data.UniversalDataSystem == UniversalDataSystem.Roof)
      {
        sb.AppendFormat("<div><div>{0}</div>", GetString("UMR_Note1"));
      }

      if (data.UniversalDataSystem == UniversalDataSystem.Floor)
      {
        sb.AppendFormat("<div><div>{0}</div>", GetString("UMR_Note1Floor"));
      }

      if (data.UniversalDataSystem == UniversalDataSystem.Wall)
      {
        sb.AppendFormat("<div><div>{0}</div><div>{1}</div><div>{2}</div><div>{3}</div>", GetString("SR_Note3"), GetString("SR_Note4"), GetString("SR_Note5"), GetString("UMR_Note3Wall"));
      }
    }

    /// <summary>
    /// Writes a two-row header in which the ratio heading spans exactly the ratio sub-headers of
    /// the second row: four or three with fire, three or two without, for Roof or Wall and for
    /// Floor respectively.
    /// </summary>
    protected void WriteResultsTableHeader(UniversalData data, StringBuilder sb)
    {
      sb.AppendLine(HtmlHelper.BeginTableHeader());
      sb.AppendLine(HtmlHelper.BeginTableRow());
      sb.AppendFormat("<th rowspan=2>{0}</th>", GetString("VS_Profile"));
      sb.AppendFormat("<th rowspan=2>{0}</th>", GetString("Weight"));

      // fireResistance
      if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.Standard)
      {
        if (data.UniversalDataSystem == UniversalDataSystem.Roof || data.UniversalDataSystem == UniversalDataSystem.Wall)
        {
          sb.AppendFormat("<th colspan=4>{0}</th>", GetString("SSR_Ratio"));
        }

        if (data.UniversalDataSystem == UniversalDataSystem.Floor)
        {
          sb.AppendFormat("<th colspan=3>{0}</th>", GetString("SSR_Ratio"));
        }
      }
      else
      {
        if (data.UniversalDataSystem == UniversalDataSystem.Roof || data.UniversalDataSystem == UniversalDataSystem.Wall)
        {
          sb.AppendFormat("<th colspan=3>{0}</th>", GetString("SSR_Ratio"));
        }

        if (data.UniversalDataSystem == UniversalDataSystem.Floor)
        {
          sb.AppendFormat("<th colspan=2>{0}</th>", GetString("SSR_Ratio"));
        }
      }
      sb.AppendFormat("<th rowspan=2>{0}</th>", GetString("VSR_Deflection"));
      sb.AppendFormat("<th rowspan=2>{0}</th>", GetString("SS_Status"));

      sb.AppendLine(HtmlHelper.EndTableRow());
      sb.AppendLine(HtmlHelper.BeginTableRow());
      // fireResistance
      if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.Standard)
      {
        if (data.UniversalDataSystem == UniversalDataSystem.Roof || data.UniversalDataSystem == UniversalDataSystem.Wall)
        {
          sb.AppendFormat("<th>{0}</th><th>{1}</th><th>{2}</th><th>{3}</th>",
             GetString("SS_UlsPressure"), GetString("SS_UlsUplift"), GetString("SSR_Fire"), GetString("SSR_SLS"));
        }

        if (data.UniversalDataSystem == UniversalDataSystem.Floor)
        {
          sb.AppendFormat("<th>{0}</th><th>{1}</th><th>{2}</th>",
             GetString("SS_UlsPressure"), GetString("SSR_Fire"), GetString("SSR_SLS"));
        }
      }
      else
      {
        if (data.UniversalDataSystem == UniversalDataSystem.Roof || data.UniversalDataSystem == UniversalDataSystem.Wall)
        {
          sb.AppendFormat("<th>{0}</th><th>{1}</th><th>{2}</th>",
             GetString("SS_UlsPressure"), GetString("SS_UlsUplift"), GetString("SSR_SLS"));
        }

        if (data.UniversalDataSystem == UniversalDataSystem.Floor)
        {
          sb.AppendFormat("<th>{0}</th><th>{1}</th>",
             GetString("SS_UlsPressure"), GetString("SSR_SLS"));
        }
      }

      sb.AppendLine(HtmlHelper.EndTableRow());
      sb.AppendLine(HtmlHelper.EndTableHeader());
    }

    /// <summary>
    /// A "-" check text is returned as it is; any other text gets an arrow chosen by whether the
    /// critical SLS situation is uplift.
    /// </summary>
    private object DeflectionCheckToString(LoadSituationType loadSituation, double deflection, double deflectionCheck, IValueConverter converter, string param)
    {
      var checkText = ToString(deflectionCheck, converter, param);
      if (checkText.ToString() == "-") return checkText;

      return $"{checkText} {GetDeflectionArrow(loadSituation.IsUplift())}";
    }

    /// <summary>
    /// Br and RU use a single resource text; every other country joins the imposed-load text and
    /// the category H text with a space.
    /// </summary>
    string GetImposedLoadText(CountryCode countryCode)
    {
      if (countryCode == CountryCode.Br || countryCode == CountryCode.RU)
        return Resources.Properties.Resources.ResourceManager.GetString("VSR_ImposedLoadBr", Culture);

      // "Imposed load (for roof surfaces category H)",
      return string.Format("{0} {1}",
          Resources.Properties.Resources.ResourceManager.GetString("VS_ImposedLoad", Culture),
          Resources.Properties.Resources.ResourceManager.GetString("VSR_CombiDescrTableCategH", Culture));
    }

    /// <summary>
    /// Builds the cell values and then formats them into td markup.
    /// </summary>
    string GetProfileResultStandard(FireResistanceData fireResistanceData, ProfileResult bayResult, string profilePrefix)
    {
      return FormatProfileResult(GetProfileResult(fireResistanceData, bayResult, profilePrefix));
    }

    /// <summary>
    /// The page break is optional so that the criteria chapter can follow the preceding chapter
    /// directly when nothing came between.
    /// </summary>
    private void WriteCriteriaChapter(System.Text.StringBuilder sb, bool breakPage)
    {
      if (breakPage)
        sb.AppendLine(HtmlHelper.PageBreak);

      sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("SSR_DesignCriteria"), CriteriaChapterId, false, false, Culture));
      sb.AppendLine(HtmlHelper.BeginChapter(""));
      sb.AppendLine(HtmlHelper.BeginChapterContent(CriteriaChapterId));
      WriteCriteriaTable(sb);
      sb.AppendLine(HtmlHelper.EndChapterContent());
      sb.AppendLine(HtmlHelper.EndChapter());
    }

    /// <summary>
    /// Writes the criteria table. C1 to C4 are drawn as three-row nested tables holding numerators,
    /// hr cells acting as fraction bars and denominators, with operators in rowspan=3 cells so they
    /// sit beside the bars. C6 and C7 use WriteFormula, and F1 and F2 appear only for a
    /// non-standard fire type.
    /// </summary>
    private void WriteCriteriaTable(System.Text.StringBuilder sb)
    {
      sb.AppendLine(HtmlHelper.BeginTable());
      sb.AppendLine(HtmlHelper.BeginTableHeader());
      sb.AppendLine(HtmlHelper.BeginTableRow());
      sb.AppendFormat("<th>{0}</th>", GetString("SSR_Crit"));
      sb.AppendFormat("<th>{0}</th>", GetString("SSR_Equation"));
      sb.AppendFormat("<th>{0}</th>", GetString("SSR_Utilization"));
      sb.AppendLine(HtmlHelper.EndTableRow());
      sb.AppendLine(HtmlHelper.EndTableHeader());
      sb.AppendLine(HtmlHelper.BeginTableBody());

      // C1
      sb.AppendLine(HtmlHelper.BeginTableRow());
      sb.Append("<td>C1</td>");
      sb.Append("<td>");
      sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
      sb.Append(HtmlHelper.BeginTableRow());
      // C1 has two fractions, so the bar row and the denominator row each hold two cells.
      sb.Append("<td class='nopadding'>N<sub>Ed</sub></td><td rowspan=3>+</td><td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3 style=\"padding: 5px\"> ≤ 1</td>");
      sb.Append(HtmlHelper.EndTableRow());
      sb.Append(HtmlHelper.BeginTableRow());
      sb.Append("<td class='nopadding'><hr /></td><td class='nopadding'><hr /></td>");
      sb.Append(HtmlHelper.EndTableRow());
      sb.Append(HtmlHelper.BeginTableRow());
      sb.Append("<td class='nopadding'>N<sub>c,Rd</sub></td><td class='nopadding'>M<sub>c,Rd</sub></td>");
      sb.Append(HtmlHelper.EndTableRow());
      sb.Append(HtmlHelper.EndTable());
      sb.Append("</td>");
      sb.AppendFormat("<td>{0}</td>", GetString("SSR_BendingCapacity"));
      sb.AppendLine(HtmlHelper.EndTableRow());

      // C2
      sb.AppendLine(HtmlHelper.BeginTableRow());
      sb.Append("<td>C2</td>");
      sb.Append("<td>");
      sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
      sb.Append(HtmlHelper.BeginTableRow());
      // C2 is a single fraction with one bar and one denominator.
      sb.Append("<td class='nopadding'>V<sub>Ed</sub></td><td rowspan=3 style=\"padding: 5px\"> ≤ 1</td>");
      sb.Append(HtmlHelper.EndTableRow());
      sb.Append(HtmlHelper.BeginTableRow());
      sb.Append("<td class='nopadding'><hr /></td>");
      sb.Append(HtmlHelper.EndTableRow());
      sb.Append(HtmlHelper.BeginTableRow());
      sb.Append("<td class='nopadding'>V<sub>b,Rd</sub></td>");
      sb.Append(HtmlHelper.EndTableRow());
      sb.Append(HtmlHelper.EndTable());
      sb.Append("</td>");
      sb.AppendFormat("<td>{0}</td>", GetString("SSR_ShearCapacity"));
      sb.AppendLine(HtmlHelper.EndTableRow());

      // C3
      sb.AppendLine(HtmlHelper.BeginTableRow());
      sb.Append("<td>C3</td>");
      sb.Append("<td>");
      sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
      sb.Append(HtmlHelper.BeginTableRow());
      // C3 has four fractions, matched by four bar cells and four denominators in the next rows;
      // the applicability condition is written inside the last operator cell.
      sb.Append("<td class='nopadding'>N<sub>Ed</sub></td><td rowspan=3>+</td><td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3>+ (1 -</td><td class='nopadding'>M<sub>f,Rd</sub></td><td rowspan=3>)(</td><td class='nopadding'>2V<sub>Ed</sub></td><td rowspan=3>)<sup>2</sup></td><td rowspan=3 style=\"padding: 5px\"> ≤ 1 &nbsp;&nbsp;&nbsp;V<sub>Ed</sub> > 0.5 V<sub>w,Rd</sub></td>");
      sb.Append(HtmlHelper.EndTableRow());
      sb.Append(HtmlHelper.BeginTableRow());
      sb.Append("<td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td>");
      sb.Append(HtmlHelper.EndTableRow());
      sb.Append(HtmlHelper.BeginTableRow());

      sb.Append("<td class='nopadding'>N<sub>c,Rd</sub></td><td class='nopadding'>M<sub>c,Rd</sub></td><td class='nopadding'>M<sub>pl,Rd</sub></td><td class='nopadding'>V<sub>w,Rd</sub></td>");
      sb.Append(HtmlHelper.EndTableRow());
      sb.Append(HtmlHelper.EndTable());
      sb.Append("</td>");
      sb.AppendFormat("<td>{0}</td>", GetString("SSR_BendShearCapacity"));
      sb.AppendLine(HtmlHelper.EndTableRow());

      // C4
      sb.AppendLine(HtmlHelper.BeginTableRow());
      sb.Append("<td>C4</td>");
      sb.Append("<td>");
      sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
      sb.Append(HtmlHelper.BeginTableRow());
      // C4 has six numerator cells, so the bar row and the denominator row must each hold six
      // cells for the columns to line up.
      sb.Append("<td class='nopadding'>N<sub>Ed</sub></td><td rowspan=3>+</td><td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3 style=\"padding: 5px\"> ≤ 1 &nbsp;&nbsp;&nbsp;</td><td class='nopadding'>1</td><td rowspan=3>(</td><td class='nopadding'>N<sub>Ed</sub><td rowspan=3>+</td><td class='nopadding'>M<sub>y,Ed</sub></td><td rowspan=3>) +</td><td class='nopadding'>M<sub>fz,ED</sub></td><td rowspan=3 style=\"padding: 5px\"> ≤ 1</td>");
      sb.Append(HtmlHelper.EndTableRow());
      sb.Append(HtmlHelper.BeginTableRow());
      sb.Append("<td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td><td class='nopadding'><hr /></td>");
      sb.Append(HtmlHelper.EndTableRow());
      sb.Append(HtmlHelper.BeginTableRow());

      sb.Append("<td class='nopadding'>N<sub>b,Rd</sub></td><td class='nopadding'>M<sub>b,Rd</sub></td><td class='nopadding'>χ<sub>LT</sub></td><td class='nopadding'>N<sub>c,Rd</sub></td><td class='nopadding'>M<sub>c,Rd</sub></td><td class='nopadding'>M<sub>fz,Rd</sub></td>");
      sb.Append(HtmlHelper.EndTableRow());
      sb.Append(HtmlHelper.EndTable());
      sb.Append("</td>");
      sb.AppendFormat("<td>{0}</td>", GetString("C4Description"));
      sb.AppendLine(HtmlHelper.EndTableRow());

      // C6
      sb.AppendLine(HtmlHelper.BeginTableRow());
      // The limit is written as the literal "1,0" with a decimal comma, whatever the report
      // culture.
      sb.AppendFormat("<td>C6</td><td>{0}</td>", HtmlHelper.WriteFormula(new Fraction(HtmlHelper.SubscriptValue("F", "Ed"), HtmlHelper.SubscriptValue("R", "w,Rd")), new Constant("&le;"), new Constant("1,0")));
      sb.AppendFormat("<td>{0}</td>", GetString("C6Description"));
      sb.AppendLine(HtmlHelper.EndTableRow());

      // C7
      sb.AppendLine(HtmlHelper.BeginTableRow());
      // C7 adds two fractions and compares the sum with the literal "1,25".
      sb.AppendFormat("<td>C7</td><td>{0}</td>", HtmlHelper.WriteFormula(new Fraction(HtmlHelper.SubscriptValue("F", "Ed"), HtmlHelper.SubscriptValue("R", "w,Rd")), new Constant("+"),
          new Fraction(HtmlHelper.SubscriptValue("M", "y,Ed"), HtmlHelper.SubscriptValue("M", "c,Rd")), new Constant("&le;"), new Constant("1,25")));
      sb.AppendFormat("<td>{0}</td>", GetString("C7Description"));
      sb.AppendLine(HtmlHelper.EndTableRow());

      // Uses the same non-standard fire test as the results header, so fire criteria appear only
      // when fire columns can.
      if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.Standard)
      {
        // F1
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.Append("<td>F1</td>");
        sb.Append("<td>");
        sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
        sb.Append(HtmlHelper.BeginTableRow());
        // The fire criteria are single-row comparisons with no fraction bar.
        sb.Append("<td class='nopadding'>θ<sub>a,t</sub></td><td rowspan=0 style=\"padding: 5px\"> ≤ θ<sub> a, cr</sub></td>");
        sb.Append(HtmlHelper.EndTableRow());
        sb.Append(HtmlHelper.EndTable());
        sb.Append("</td>");
        sb.AppendFormat("<td>{0}</td>", GetString("FR_FireCriticalTemperature"));
        sb.AppendLine(HtmlHelper.EndTableRow());

        // F2
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.Append("<td>F2</td>");
        sb.Append("<td>");
        sb.Append(HtmlHelper.BeginTable("nogrid width-auto center"));
        sb.Append(HtmlHelper.BeginTableRow());
        sb.Append("<td class='nopadding'>E<sub>fi,d</sub></td><td rowspan=0 style=\"padding: 5px\"> ≤ R<sub> fi,d,t</sub></td>");
        sb.Append(HtmlHelper.EndTableRow());
        sb.Append(HtmlHelper.EndTable());
        sb.Append("</td>");
        sb.AppendFormat("<td>{0}</td>", GetString("FRR_FireResistance"));
        sb.AppendLine(HtmlHelper.EndTableRow());
      }

      sb.AppendLine(HtmlHelper.EndTableBody());
      sb.AppendLine(HtmlHelper.EndTable());
    }

    /// <summary>
    /// Renders two scenes of the same model with different settings: a geometry view showing
    /// connections, dimensions, struts and symbols, and a loading view showing dimensions, load
    /// width, load area and point forces.
    /// </summary>
    private void WriteGeometryImage(UniversalData data, StringBuilder sb)
    {
      sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMR_GeometryInput") + " ", PictureUniversalModelId, false, false, Culture));
      sb.AppendLine(HtmlHelper.BeginChapter(""));
      // nameof gives the method name as the content id; the loading chapter uses the same name
      // with an S suffix so the two ids differ.
      sb.AppendLine(HtmlHelper.BeginChapterContent(nameof(this.WriteGeometryImage)));

      Pelvilor.DataModel.Universal.UM_Scene2DSettings set = new Pelvilor.DataModel.Universal.UM_Scene2DSettings();
      set.Connections = true;
      set.Dimensions = true;
      set.LoadWidth = false;
      set.ConnectionsRec = false;
      set.Struts = true;
      set.NonConfirmStruts = false;
      set.LoadArea = false;
      set.Symbols = true;
      set.PointForce = false;
      var canvas = UM_ComplexScene2D.GetCanvasUniversalModule(data, set);
      WriteSnowAndWindImage(sb, canvas, UniversalDataDataGeometry, 400);

      sb.AppendLine(HtmlHelper.EndChapterContent());
      sb.AppendLine(HtmlHelper.EndChapter());

      sb.AppendLine(HtmlHelper.ChapterHeader(2, GetString("UMR_Loading") + " ", PictureUniversalModelId, false, false, Culture));
      sb.AppendLine(HtmlHelper.BeginChapter(""));
      sb.AppendLine(HtmlHelper.BeginChapterContent("WriteGeometryImageS"));
      // A fresh settings object is created, and every flag is set explicitly for the loading view.
      set = new Pelvilor.DataModel.Universal.UM_Scene2DSettings();
      set.Connections = false;
      set.Dimensions = true;
      set.LoadWidth = true;
      set.ConnectionsRec = false;
      set.Struts = false;
      set.NonConfirmStruts = false;
      set.LoadArea = true;
      set.PointForce = true;
      set.Symbols = false;
      canvas = UM_ComplexScene2D.GetCanvasUniversalModule(data, set);
      WriteSnowAndWindImage(sb, canvas, UniversalDataDataLoad, 400);

      sb.AppendLine(HtmlHelper.EndChapterContent());
      sb.AppendLine(HtmlHelper.EndChapter());
    }

    private void WriteSnowAndWindImage(System.Text.StringBuilder sb, Pelvilor.Common.Scene.DrawingCanvas canvas, string filenameImage, double height)
    {
      // The canvas is rendered at a fixed width of 700 and the given height; the img src holds
      // only the file name, not a directory path.
      this.GenerateImage(canvas, 700, (int)height, filenameImage);
      sb.AppendFormat("<img src=\"{0}\" />", filenameImage);
    }

    /// <summary>
    /// For each member in ascending BeamId order, writes the bay summary and a one-row result table
    /// built from the member's first profile result. Each member's critical combination indices are
    /// added to the shared list.
    /// </summary>
    private void WriteStandardResults(UniversalData data, LevelResults bayResult, IList<int> criticalCombinationsIndex, System.Text.StringBuilder sb)
    {
      var listCh = bayResult.BeamChecks.OrderBy(c => c.BeamId).ToList();
      for (int i = 0; i < listCh.Count; i++)
      {
        // A BeamId with no matching member leaves mbb null, and WriteSummaryBayTable would then
        // throw on mb.Name.
        var mbb = data.Geometry.Members.Find(m => m.Id == listCh[i].BeamId);
        WriteSummaryBayTable(data, mbb, sb);

        var ch = listCh[i];
        sb.AppendLine(HtmlHelper.BeginTable());
        WriteResultsTableHeader(data, sb);
        sb.AppendLine(HtmlHelper.BeginTableBody());

        sb.AppendLine(HtmlHelper.BeginTableRow());

        // The row label is the check name followed by " - ", so check B1 with profile Z200 shows
        // as "B1 - Z200".
        var prefix = ch.Name + " - ";

        sb.Append(GetProfileResultStandard(data.FireResistanceData, ch.ProfileResult[0], prefix));
        // Adds this member's indices to the shared list that the fire and combination chapters
        // read later.
        ch.ProfileResult[0].AddCriticalCombinationsIndex(criticalCombinationsIndex);

        sb.AppendLine(HtmlHelper.EndTableRow());
        sb.AppendLine(HtmlHelper.EndTableBody());
        sb.AppendLine(HtmlHelper.EndTable());
        sb.AppendLine(HtmlHelper.NewLine);
      }
    }

    /// <summary>
    /// Writes a table of one member's settings: flange stability, bay length, deflection limit,
    /// section type, a non-zero normal force and the struts per segment.
    /// </summary>
    private void WriteSummaryBayTable(UniversalData data, MemberData mb, StringBuilder sb)
    {
      sb.AppendLine(HtmlHelper.ChapterHeader(2,GetString("UMR_bay") + " " + mb.Name, SumUniversalModelId, false, false, Culture));
      sb.AppendLine(HtmlHelper.BeginChapterContent(SumUniversalModelTableId));
      // The important points are ordered by BeginPos; their count sets the rowspan of the struts
      // label.
      List<MemberImportantPoint> lista = MemberDataHelper.GetMemberImportantPoints(data, mb).OrderBy(f => f.BeginPos).ToList();
      
      sb.AppendLine(HtmlHelper.BeginTable());
      sb.AppendLine(HtmlHelper.BeginTableBody());

      // Top Flange
      sb.AppendLine(HtmlHelper.BeginTableRow());
      sb.AppendFormat("<td class='left'>{0}</td>", GetString("UMR_TopFlange"));
      sb.AppendFormat("<td colspan='3' class='center'>{0}</td>", GetFlangeStability(mb.PurlinStability));
      sb.AppendLine(HtmlHelper.EndTableRow());

      sb.AppendLine(HtmlHelper.BeginTableRow());
      sb.AppendFormat("<td class='left'>{0}</td>", GetString("UMR_Distance"));
      sb.AppendFormat("<td colspan='3' class='center'>{0}</td>", ToString(MemberDataHelper.GetBayLength(data, mb),
      Pelvilor.Common.UnitConverters.GLConverter, "default"));
      sb.AppendLine(HtmlHelper.EndTableRow());

      sb.AppendLine(HtmlHelper.BeginTableRow());
      sb.AppendFormat("<td class='left'>{0}</td>", GetString("UMR_DeflectionLimit"));
      // The limit is shown as a ratio string, so a DeflectionLimit of 200 prints as 1/200.
      sb.AppendFormat("<td colspan='3' class='center'>{0}</td>", "1/" + mb.DeflectionLimit);
      sb.AppendLine(HtmlHelper.EndTableRow());

      sb.AppendLine(HtmlHelper.BeginTableRow());
      sb.AppendFormat("<td class='left'>{0}</td>", GetString("UMR_TypeOfCSS"));
      if (mb.DoubleProfile)
      {
        sb.AppendFormat("<td colspan='3' class='center'>{0}</td>", GetString("Doubled"));
      }
      else
      {
        sb.AppendFormat("<td colspan='3' class='center'>{0}</td>", GetString("Simple"));
      }

      sb.AppendLine(HtmlHelper.EndTableRow());

      // normal force
      if (!mb.NormalForce.IsEqual(0))
      {
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<td class='left'>{0}</td>", GetString("UMR_NormalForce"));
        sb.AppendFormat("<td class='center'>{0}</td>", ToString(mb.NormalForce,
        Pelvilor.Common.UnitConverters.ForceConverter, "default"));
        sb.AppendLine(HtmlHelper.EndTableRow());
      }

      // Struts rows appear only when at least one segment has struts; zero-count segments are
      // skipped, but numbering keeps the list position, so counts [2, 0, 1] print Segment 1 and
      // Segment 3.
      if (mb.Struts.Any(c => c.StrutsCount > 0))
      {
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<td rowspan='{0}' class='left'>{1}</td>", lista.Count, GetString("VS_Struts"));
        for (int i = 0; i < mb.Struts.Count; i++)
        {
          if (mb.Struts[i].StrutsCount == 0)
          {
            continue;
          }
           sb.AppendLine(HtmlHelper.BeginTableRow());
          sb.AppendFormat("<td class='left'>{0} {1}</td>", GetString("UM_Segment"), (i + 1));
          sb.AppendFormat("<td class='center'>{0}</td>", GetStrutsType(mb.Struts[i].StrutsType));
          sb.AppendFormat("<td class='left'>{0}</td>", mb.Struts[i].StrutsCount);
          sb.AppendLine(HtmlHelper.EndTableRow());
        }
        sb.AppendLine(HtmlHelper.EndTableRow());
      }

      sb.AppendLine(HtmlHelper.EndTableBody());
      sb.AppendLine(HtmlHelper.EndTable());
      sb.AppendLine(HtmlHelper.NewLine);
    }

    /// <summary>
    /// Any struts type other than ASB, HCS or Profile throws NotImplementedException.
    /// </summary>
    private object GetStrutsType(StrutsType strutsType)
    {
      switch (strutsType)
      {
        case StrutsType.ASB:
          return "ASB";
        case StrutsType.HCS:
          return "HCS";
        case StrutsType.Profile:
          return this.GetString("UM_StrutsProfile");
      }

      throw new NotImplementedException();
    }

    /// <summary>
    /// Writes the general table, with a third column for the second load set when IsLoads2 is true,
    /// and then, when point forces are on, a table of point forces grouped per member and index.
    /// Value cells span two columns in the general rows so the table keeps three columns with a
    /// second load set.
    /// </summary>
    private void WriteSummaryTable(UniversalData data, LevelResults bayResult, StringBuilder sb, ref int numberOfLoadForces)
    {
      var isLoads2 = data.IsLoads2;

      sb.AppendLine(HtmlHelper.BeginTable());
      sb.AppendLine(HtmlHelper.BeginTableHeader());
      sb.AppendLine(HtmlHelper.BeginTableRow());
      if (!isLoads2)
      {
        sb.AppendFormat("<th  colspan='2'><div>{0}</div></th>",
         GetString("UMR_Generaly"));
      }
      else
      {
        sb.AppendFormat("<th  colspan='3'><div>{0}</div></th>",
         GetString("UMR_Generaly"));
      }
      sb.AppendLine(HtmlHelper.EndTableRow());
      sb.AppendLine(HtmlHelper.EndTableHeader());

      sb.AppendLine(HtmlHelper.BeginTableBody());

      // The total weight row needs a level result; it sums the TotalWeight of each member's first
      // profile result, so 120 and 80 give 200 before unit conversion.
      if (bayResult != null)
      {
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<td class='left'>{0}</td>", GetString("UMR_TotalWeight"));
        double totalUnitWeight = 0;
        foreach (var item in bayResult.BeamChecks)
        {
          totalUnitWeight += item.ProfileResult[0].TotalWeight;
        }
        if (!isLoads2)
        {
          sb.AppendFormat("<td class='center'>{0}</td>", ToString(totalUnitWeight,
            Pelvilor.Common.UnitConverters.WeightConverter, "default"));
        }
        else
        {
          sb.AppendFormat("<td colspan='2' class='center'>{0}</td>", ToString(totalUnitWeight,
          Pelvilor.Common.UnitConverters.WeightConverter, "default"));
        }
        sb.AppendLine(HtmlHelper.EndTableRow());
      }

      sb.AppendLine(HtmlHelper.BeginTableRow());
      sb.AppendFormat("<td class='left'>{0}</td>", GetString("UMR_NumberOfBays"));
      // The bay count is the number of members in the geometry.
      if (!isLoads2)
        sb.AppendFormat("<td class='center'>{0}</td>", data.Geometry.Members.Count);
      else
        sb.AppendFormat("<td colspan='2' class='center'>{0}</td>", data.Geometry.Members.Count);

      sb.AppendLine(HtmlHelper.EndTableRow());

      // Only floors show the load category, mapped by GetLoadingAreaValue.
      if (data.UniversalDataSystem == UniversalDataSystem.Floor)
      {
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<td>{0}</td>", GetString("MF_LoadCategory"));
        if (!isLoads2)
          sb.AppendFormat("<td class='center'>{0}</td>", GetLoadingAreaValue(data.LoadingArea));
        else
          sb.AppendFormat("<td colspan='2' class='center'>{0}</td>", GetLoadingAreaValue(data.LoadingArea));
        sb.AppendLine(HtmlHelper.EndTableRow());
      }

      sb.AppendLine(HtmlHelper.BeginTableRow());
      sb.AppendFormat("<th ><div>{0}</div></th>", GetString("SSR_CharLoads"));
      sb.AppendFormat("<th ><div>{0}</div></th>", GetString("UMR_Typ1"));
      if (isLoads2)
      {
        sb.AppendFormat("<th ><div>{0}</div></th>", GetString("UMR_Typ2"));
      }
      sb.AppendLine(HtmlHelper.EndTableRow());

      // Roof and Floor show dead and supplementary loads; Wall shows cladding type and cladding
      // weight in their place.
      if (data.UniversalDataSystem != UniversalDataSystem.Wall)
      {
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<td class='left'>{0}</td>", GetString("VS_DeadLoad"));
        sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.DeadLoad,
         Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        if (isLoads2)
        {
          sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load2.DeadLoad,
          Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        }
        sb.AppendLine(HtmlHelper.EndTableRow());

        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<td class='left'>{0}</td>", GetString("VS_SupplementaryLoad"));
        sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.SupplementaryLoad,
           Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        if (isLoads2)
        {
          sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load2.SupplementaryLoad,
          Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        }
        sb.AppendLine(HtmlHelper.EndTableRow());
      }
      else
      {
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<td class='left'>{0}</td>", GetString("EB_CladdingType"));
        sb.AppendFormat("<td class='center'>{0}</td>", GetCladdingType(data.Load.CladdingType));
        if (isLoads2)
        {
          sb.AppendFormat("<td class='center'>{0}</td>", GetCladdingType(data.Load2.CladdingType));
        }
        sb.AppendLine(HtmlHelper.EndTableRow());

        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<td class='left'>{0}</td>", GetString("EB_CladdingWeight"));
        sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.CladdingWeight,
          Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        if (isLoads2)
        {
          sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load2.CladdingWeight,
          Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        }
        sb.AppendLine(HtmlHelper.EndTableRow());
      }

      // Roof reports add imposed load, wind, snow and accidental snow rows; the second imposed
      // load row is filled only for Br, and snow only for other countries.
      if (data.UniversalDataSystem == UniversalDataSystem.Roof)
      {
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<td class='left'>{0}</td>", GetImposedLoadName(data.CountryCode));
        sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.ImposedLoad,
         Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        if (isLoads2)
        {
          sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load2.ImposedLoad,
          Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        }
        sb.AppendLine(HtmlHelper.EndTableRow());

        sb.AppendLine(HtmlHelper.BeginTableRow());
        if (data.CountryCode == CountryCode.Br)
        {
          sb.AppendFormat("<td class='left'>{0}</td>", GetString("VS_ImposedLoad2Br"));
          sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.ImposedLoad2,
           Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
          if (isLoads2)
          {
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load2.ImposedLoad2,
            Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
          }
        }
        sb.AppendLine(HtmlHelper.EndTableRow());
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<td class='left'>{0}</td>", GetString("VS_WindUplift"));
        sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.WindUplift,
          Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        if (isLoads2)
        {
          sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.WindUplift,
            Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        }
        sb.AppendLine(HtmlHelper.EndTableRow());

        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<td class='left'>{0}</td>", GetString("VS_WindPressure"));
        sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.WindPressure,
         Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        if (isLoads2)
        {
          sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.WindPressure,
            Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        }
        sb.AppendLine(HtmlHelper.EndTableRow());

        sb.AppendLine(HtmlHelper.BeginTableRow());
        if (data.CountryCode != CountryCode.Br)
        {
          sb.AppendFormat("<td class='left'>{0}</td>", GetString("VS_SnowLoad"));
          sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.SnowLoad,
          Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
          if (isLoads2)
          {
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load2.SnowLoad,
              Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
          }
        }

        sb.AppendLine(HtmlHelper.EndTableRow());

        // The accidental snow row appears only when accidental snow is set on the first load set.
        if (data.Load.IsSnowLoadAc)
        {
          sb.AppendFormat("<td class='left'>{0}</td>", GetString("SS_SnowAc"));
          sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.SnowLoadAc,
         Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
          if (isLoads2)
          {
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load2.SnowLoadAc,
              Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
          }
        }
      }

      // Wall reports list wind uplift and wind pressure.
      if (data.UniversalDataSystem == UniversalDataSystem.Wall)
      {
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<td class='left'>{0}</td>", GetString("VS_WindUplift"));
        sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.WindUplift,
          Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        if (isLoads2)
        {
          sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.WindUplift,
            Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        }
        sb.AppendLine(HtmlHelper.EndTableRow());
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<td class='left'>{0}</td>", GetString("VS_WindPressure"));
        sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.WindPressure,
         Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        if (isLoads2)
        {
          sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.WindPressure,
            Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        }
        sb.AppendLine(HtmlHelper.EndTableRow());
      }
      // Floor reports list the live load.
      if (data.UniversalDataSystem == UniversalDataSystem.Floor)
      {
        sb.AppendLine(HtmlHelper.BeginTableRow());
        sb.AppendFormat("<td class='left'>{0}</td>", GetString("LiveLoad"));
        sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load.LiveLoad,
         Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        if (isLoads2)
        {
          sb.AppendFormat("<td class='center'>{0}</td>", ToString(data.Load2.LiveLoad,
            Pelvilor.Common.UnitConverters.SurfaceLoadConverter, "default"));
        }
        sb.AppendLine(HtmlHelper.EndTableRow());
      }
      sb.AppendLine(HtmlHelper.EndTableBody());
      sb.AppendLine(HtmlHelper.EndTable());

      // Counts every entry in PointForces, not the grouped rows printed below; five entries give 5
      // even if they collapse into fewer rows.
      numberOfLoadForces = data.IsLoadForces ? data.PointForces.Count : 0;
      if (numberOfLoadForces > 0)
      {
        sb.AppendLine(HtmlHelper.NewLine);
        sb.AppendLine(HtmlHelper.BeginTable());
        sb.AppendLine(HtmlHelper.BeginTableHeader());
        sb.AppendLine(HtmlHelper.BeginTableRow());
        // The title spans 10 columns for Roof, 8 for Floor or 9 for Floor in Br, and 7 for Wall.
        if (data.UniversalDataSystem == UniversalDataSystem.Roof)
        {
          if (data.CountryCode != CountryCode.Br)
            sb.AppendFormat("<th class='align_left' colspan='{0}'>{1}</th>", 10, GetString("SSR_CharLoadsInPoint"));
          else
            sb.AppendFormat("<th class='align_left' colspan='{0}'>{1}</th>", 10, GetString("SSR_CharLoadsInPoint"));
        }

        if (data.UniversalDataSystem == UniversalDataSystem.Floor)
        {
          if (data.CountryCode != CountryCode.Br)
            sb.AppendFormat("<th class='align_left' colspan='{0}'>{1}</th>", 8, GetString("SSR_CharLoadsInPoint"));
          else
            sb.AppendFormat("<th class='align_left' colspan='{0}'>{1}</th>", 9, GetString("SSR_CharLoadsInPoint"));
        }

        if (data.UniversalDataSystem == UniversalDataSystem.Wall)
        {
          sb.AppendFormat("<th class='align_left' colspan='{0}'>{1}</th>", 7, GetString("SSR_CharLoadsInPoint"));
        }

        sb.AppendLine(HtmlHelper.EndTableRow());
        sb.AppendLine(HtmlHelper.BeginTableRow());
        // Key, bay and distance columns are common to every system; the load columns after them
        // depend on the system and country, as in the data rows below.
        sb.AppendFormat("<th class=''>{0}</th>", GetString("LoadForcesKey"));
        sb.AppendFormat("<th class=''>{0}</th>", GetString("UMR_bay1"));
        sb.AppendFormat("<th class=''>{0}</th>", $"Dx [{UnitSymbol(Pelvilor.Common.UnitConverters.PLConverter)}]");
        if (data.UniversalDataSystem != UniversalDataSystem.Wall)
        {
          sb.AppendFormat("<th class=''>{0}</th>", $"{GetString("PF_Permanent")} [{UnitSymbol(Pelvilor.Common.UnitConverters.ForceConverter)}]");
          sb.AppendFormat("<th class=''>{0}</th>", $"{GetString("VS_SupplementaryLoad")} [{UnitSymbol(Pelvilor.Common.UnitConverters.ForceConverter)}]");
          if (data.UniversalDataSystem != UniversalDataSystem.Floor && data.CountryCode != CountryCode.Br)
            sb.AppendFormat("<th class=''>{0}</th>", $"{GetString("VS_SnowLoad")} [{UnitSymbol(Pelvilor.Common.UnitConverters.ForceConverter)}]");

        }
        if (data.UniversalDataSystem != UniversalDataSystem.Floor)
        {
          sb.AppendFormat("<th class=''>{0}</th>", $"{GetString("SS_WindPress")} [{UnitSymbol(Pelvilor.Common.UnitConverters.ForceConverter)}]");
          sb.AppendFormat("<th class=''>{0}</th>", $"{GetString("SS_WindUp")} [{UnitSymbol(Pelvilor.Common.UnitConverters.ForceConverter)}]");
        }
        if (data.UniversalDataSystem != UniversalDataSystem.Wall)
        {
          sb.AppendFormat("<th class=''>{0}</th>", $"{GetString("VS_ImposedLoad")} [{UnitSymbol(Pelvilor.Common.UnitConverters.ForceConverter)}]");
          if (data.CountryCode == CountryCode.Br && data.UniversalDataSystem != UniversalDataSystem.Floor)
            sb.AppendFormat("<th class=''>{0}</th>", $"{GetString("VS_ImposedLoad2Br")} [{UnitSymbol(Pelvilor.Common.UnitConverters.ForceConverter)}]");
        }

        // A null resource text is replaced by an empty header cell.
        sb.AppendFormat("<th class=''>{0}</th>", GetString("ConsiderLocalEffects") ?? "");
        sb.AppendLine(HtmlHelper.EndTableRow());
        sb.AppendLine(HtmlHelper.EndTableHeader());

        sb.AppendLine(HtmlHelper.BeginTableBody());

        foreach (var mb in data.Geometry.Members)
        {
          // Forces of one member are grouped by Index, and each group becomes one row, so several
          // load types at one position share a row.
          var forcesAll = data.PointForces.Where(c => c.MemberId == mb.Id).GroupBy(c => c.Index);
          List<PointForceViewModel> forcesSimple = new List<PointForceViewModel>();
          foreach (var group in forcesAll)
          {
            var ma = new PointForceViewModel(0, null, data.CountryCode);
            // Distance, index and local effect are taken from the first force of the group.
            ma.DistanceToPrevious = group.FirstOrDefault().DistanceToPrevious;
            ma.Index = group.FirstOrDefault().Index;
            ma.LocalEffect = group.FirstOrDefault().LocalEffect;
            foreach (var item in group)
            {
              // The first load type places Value and the second places Value2 into a matching
              // slot. A later force in the group overwrites an earlier one for the same slot, and
              // types not listed leave their slot at the default.
              switch (item.TypeOfLoadCase01)
              {
                case TypeOfUILoadCase.PermanentLoad:
                  ma.ValuePDL = item.Value;
                  break;
                case TypeOfUILoadCase.ImposedLoad:
                  ma.ValuePAL = item.Value;
                  break;
                case TypeOfUILoadCase.WindPressurenAC:
                  ma.ValuePWP = item.Value;
                  break;
              }

              switch (item.TypeOfLoadCase02)
              {
                case TypeOfUILoadCase.ImposedLoad2:
                  ma.ValuePIL = item.Value2;
                  break;
                case TypeOfUILoadCase.SnowLoadAC:
                  ma.ValuePSN = item.Value2;
                  break;
                case TypeOfUILoadCase.WindPressurenAC:
                  ma.ValuePWP = item.Value2;
                  break;
                case TypeOfUILoadCase.WindUpliftnAC:
                  ma.ValuePWU = item.Value2;
                  break;
                case TypeOfUILoadCase.LiveLoad:
                  ma.ValuePLL = item.Value2;
                  break;
              }
            }
            forcesSimple.Add(ma);
          }

          // The counter restarts for each member, so labels are the short force text followed by
          // 1, 2 and so on within each bay.
          int index = 0;
          foreach (var pacFors in forcesSimple)
          {
            index += 1;
            sb.AppendLine(HtmlHelper.BeginTableRow());
            sb.AppendFormat("<td class='center'>{0}{1}</td>", GetString("ForceShort"), index);
            sb.AppendFormat("<td class='center'>{0}</td>",
                    mb.Name);
            sb.AppendFormat("<td class='center'>{0}</td>", ToString(pacFors.DistanceToPrevious, Pelvilor.Common.UnitConverters.PLConverter, "default", false));

            if (data.UniversalDataSystem != UniversalDataSystem.Wall)
            {
              sb.AppendFormat("<td class='center'>{0}</td>", ToString(pacFors.ValuePDL, Pelvilor.Common.UnitConverters.ForceConverter, "default", false));
              sb.AppendFormat("<td class='center'>{0}</td>", ToString(pacFors.ValuePAL, Pelvilor.Common.UnitConverters.ForceConverter, "default", false));
              if (data.UniversalDataSystem != UniversalDataSystem.Floor && data.CountryCode != CountryCode.Br)
                sb.AppendFormat("<td class='center'>{0}</td>", ToString(pacFors.ValuePSN, Pelvilor.Common.UnitConverters.ForceConverter, "default", false));

            }

            if (data.UniversalDataSystem != UniversalDataSystem.Floor)
            {
              sb.AppendFormat("<td class='center'>{0}</td>", ToString(pacFors.ValuePWP, Pelvilor.Common.UnitConverters.ForceConverter, "default", false));
              sb.AppendFormat("<td class='center'>{0}</td>", ToString(pacFors.ValuePWU, Pelvilor.Common.UnitConverters.ForceConverter, "default", false));
            }
            if (data.UniversalDataSystem != UniversalDataSystem.Wall)
            {
              sb.AppendFormat("<td class='center'>{0}</td>", ToString(pacFors.ValuePIL, Pelvilor.Common.UnitConverters.ForceConverter, "default", false));

              if (data.CountryCode == CountryCode.Br && data.UniversalDataSystem != UniversalDataSystem.Floor)
                sb.AppendFormat("<td class='center'>{0}</td>", ToString(pacFors.ValuePLL, Pelvilor.Common.UnitConverters.ForceConverter, "default", false));
            }

            // The local effect flag is printed as a boolean text.
            sb.AppendFormat("<td class='center'>{0}</td>", GetBooleanValue(pacFors.LocalEffect));

            sb.AppendLine(HtmlHelper.EndTableRow());
          }
        }

        sb.AppendLine(HtmlHelper.EndTableBody());
        sb.AppendLine(HtmlHelper.EndTable());
        // The point-force remark follows the table directly, outside any div.
        sb.AppendLine(GetString("SS_PointForceReportComment"));
      }
    }

    /// <summary>
    /// Maps the cladding type to its resource text; any value outside No, SelfBearing and Suspended
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    private object GetCladdingType(WallCladdingType claddingType)
    {
      switch (claddingType)
      {
        case WallCladdingType.No:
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
    /// Living, shopping and storage areas map to their resource texts; any other value gives an
    /// empty cell.
    /// </summary>
    protected string GetLoadingAreaValue(Pelvilor.DataModel.Universal.LoadingArea loadingArea)
    {
      switch (loadingArea)
      {
        case LoadingArea.LivingArea:
          return GetString("MF_LivingArea");
        case LoadingArea.ShoppingArea:
          return GetString("MF_ShoppingArea");
        case LoadingArea.StorageArea:
          return GetString("MF_StoreArea");
        default:
          return string.Empty;
      }
    }
  }
  
}
