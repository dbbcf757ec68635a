/*
 * Builds a finite-element model of cantilevered purlins and its load cases from a CantileverData
 * input. For each profile, the chosen purlin system yields a list of spans. Each span becomes a
 * member of one to three line elements whose cross-sections mark plain, reinforced and overlapped
 * stretches, with a support at the span's end. Uniform, point, tapered and end-zone loads are then
 * put into load cases, and each case's id is recorded against a TypeOfLoadCase in the caller's
 * map, all inside one write transaction on the model container. After the model is confirmed, the
 * span lists are rebuilt with overlaps and returned with the range of member indices each profile
 * occupies.
 */
namespace Pelvilor.CalcController.Purlins
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using CI;
	using CI.Geometry3D;
	using GALVENO.Services.Common;
	using CI.StructModel;
	using CI.StructModel.Libraries.Material;
	using CI.StructModel.Loading;
	using CI.StructModel.Structure;
	using Pelvilor.CalcController.Common;
	using Pelvilor.Common.Helpers;
	using Pelvilor.DataModel;
	using CountryCode = Pelvilor.DataModel.CountryCode;
	using Pelvilor.DataModel.Profiles;
	using Pelvilor.DataModel.Purlins;
	using Pelvilor.Resources;

	public class CantileverStructuralModelBuilder : StructuralModelBuilder, ICantileverStructuralModelBuilder
	{
		/// <summary>
		/// Fraction of the first bay's length covered by reinforcement in the Multi-span and Selsalix
		/// layouts. For example, with Lspan = 6 the reinforced element ends 2 into the bay.
		/// </summary>
		public const double PartialReinforcementEndPosition = 1.0 / 3.0;

		public CantileverStructuralModelBuilder()
		{
		}

		public override IServiceInputParam Build(
			object model,
			string projectWorkingPath,
			out IDictionary<IElement1D, CI.StructModel.Libraries.CrossSection.ICrossSection> effectiveStiffnesses)
		{
			// This overload does no work; the overload below, which takes the profile list and the
			// load-case map, builds the model.
			throw new NotImplementedException();
		}

		/// <summary>
		/// Returns the service input and, for each entry of _profiles in order, its spans with the
		/// first and last member index. The map receives one entry per load case created, added
		/// with Dictionary.Add, so it must not already hold any of these ids.
		/// </summary>
		public (
			IServiceInputParam inputParams,
			IList<(IList<VariableSpan> profileSpan, int femIndexStartLeft, int femIndexLastLeft)> spanProfileIndices)
			Build(object model, string projectWorkingPath, IList<ProfileChars> _profiles, ref Dictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap)

		{
			// Any model that is not a CantileverData, including null, ends here with an
			// ArgumentNullException.
			if (!(model is CantileverData cantileverData))
			{
				throw new ArgumentNullException(nameof(cantileverData));
			}

			var serviceInputParam = CreateServiceInputParam(projectWorkingPath);
			var structuralModel = serviceInputParam.StructuralModel;
			var geomItemFactory = structuralModel.GeomItemFactory;
			var structureItemFactory = structuralModel.StructureItemFactory;
			var loadingItemFactory = structuralModel.LoadingFactory;

			IList<(IList<VariableSpan>, int, int)> result;
			int iMember;

			try
			{
				// Every item below is created inside this write transaction. The finally block
				// closes it even when building throws, and ConfirmModel runs only after it is
				// closed.
				structuralModel.ContainerStorage.BeginTransaction(CI.DataModel.TransactionType.Write);
				var profiles = ProfilesZ.GetInstance(cantileverData.CountryCode);
				DataTools.ReadYieldAndModulus(profiles, out double g_max, out double YieldStrength);
				// One steel material, made from the yield strength and modulus of the country's Z
				// profile table, is shared by every cross-section in the model.
				var steel = CreateMaterial(structuralModel.MaterialFactory, g_max, YieldStrength);
				// Cache handed to the unreinforced and overlap cross-section lookups, so sections
				// can be shared across spans and profiles; the reinforced lookups pass null
				// instead.
				Dictionary<string, CI.StructModel.Libraries.CrossSection.ICrossSection> dictCss = new Dictionary<string, CI.StructModel.Libraries.CrossSection.ICrossSection>();
				// iMember is both the Y coordinate of a purlin's line and its key in
				// spanKey_membersMap. Starting at 1, the first profile's purlin lies at y = 1, the
				// next at y = 2, so the profiles are built as separate parallel lines.
				iMember = 1;
				Dictionary<int, IList<IMember1D>> spanKey_membersMap = new Dictionary<int, IList<IMember1D>>();
				foreach (var profile in _profiles)
				{
					// Geometry is built without the sleeve and HEB overlaps; the result loop
					// rebuilds the spans with them.
					var spans = GetSpans(cantileverData, false, profile);

					// vertex is the running end point: each new element starts at it and then
					// moves it to its own end, so the elements of a purlin chain without gaps.
					var vertex = geomItemFactory.CreatePoint(0, iMember, 0);
					// BegAll is the X of the current span's start. Element ends are measured from
					// it, while vertex only tracks where the last element stopped.
					double BegAll = 0;
					int count = spans.Count;
					// nonOverlaps is indexed in step with spans and supplies the OverlapBeg and
					// OverlapEnd used for the overlap elements below.
					var nonOverlaps = CalculationHelper.GetCantileverSpans(spans, OverlapsType.Ignore);
					IList<IMember1D> membersForSpan = new List<IMember1D>();
					for (int i = 0; i < count; i++)
					{
						var span = spans[i];
						var nonOverlap = nonOverlaps[i];

						List<IElement1D> elements = new List<IElement1D>(3);
						// Every layout starts with this cantilever, so later spans always have a
						// previous span at i - 1. The cantilever is one element over its full
						// length, reinforced when Reinforcement is set.
						if (span is VariableSpanFirstCantilever firstCantilever)
						{
							var end = geomItemFactory.CreatePoint(vertex.X + span.Length, iMember, 0);

							var segment = geomItemFactory.CreateLineSegment(vertex, end);
							var element = structureItemFactory.CreateElement1D();
							element.LineSegment = segment;
							if (firstCantilever.Reinforcement != null)
							{
								var crossSection = GetOrAddCrossSection(span.Profile, firstCantilever.Reinforcement, null, steel, cantileverData.CalculationSettings.StiffForDefl, cantileverData.CountryCode);
								element.CrossSectionEnd = crossSection;
								element.CrossSectionBegin = crossSection;
							}
							else
							{
								var crossSection = GetOrAddCrossSection(span.Profile, dictCss, steel, cantileverData.CalculationSettings.StiffForDefl, cantileverData.CountryCode);
								element.CrossSectionEnd = crossSection;
								element.CrossSectionBegin = crossSection;
							}
							elements.Add(element);
							vertex = end;
						}
						else
						{
							var reinforced = span as VariableSpanReinforced;
							if (reinforced?.Reinforcement != null)
							{
								// Partial reinforcement gets its own element. Example: Lcant 2,
								// Lspan 6, end position 1/3 gives BegAll 2, and the element runs
								// from x = 2 to 2 + 6/3 = 4. A position of 1 or more skips this
								// element, and the whole main element is reinforced instead.
								if (reinforced.ReinforcementEndPosition < 1)
								{
									double position = reinforced.ReinforcementEndPosition * span.Length;
									var end = geomItemFactory.CreatePoint(BegAll + position, iMember, 0);
									var segment = geomItemFactory.CreateLineSegment(vertex, end);

									var element = structureItemFactory.CreateElement1D();
									element.LineSegment = segment;
									var crossSection = GetOrAddCrossSection(span.Profile, reinforced.Reinforcement, null, steel, cantileverData.CalculationSettings.StiffForDefl, cantileverData.CountryCode);
									element.CrossSectionEnd = crossSection;
									element.CrossSectionBegin = crossSection;
									elements.Add(element);
									vertex = end;
								}
							}
							else if (!nonOverlap.OverlapBeg.IsZero(0.009))
							{
								var end = geomItemFactory.CreatePoint(BegAll + nonOverlap.OverlapBeg, iMember, 0);
								var segment = geomItemFactory.CreateLineSegment(vertex, end);
								var element = structureItemFactory.CreateElement1D();
								element.LineSegment = segment;
								var crossSection = GetOrAddCrossSection(spans[i - 1].Profile, span.Profile, dictCss, steel, cantileverData.CalculationSettings.StiffForDefl, cantileverData.CountryCode);
								element.CrossSectionEnd = crossSection;
								element.CrossSectionBegin = crossSection;
								elements.Add(element);
								vertex = end;
							}

							// The last span never gets a trailing overlap, so its main element
							// runs to the span's end.
							double overlapEnd = nonOverlap.OverlapEnd.IsZero(0.009) ? 0 : nonOverlap.OverlapEnd;
							if (i == count - 1)
							{
								overlapEnd = 0;
							}

							{
								// The main element stops overlapEnd short of the span end.
								// Example: BegAll 2, Lspan 6, overlapEnd 0.3 gives an end at x =
								// 7.7.
								var end = geomItemFactory.CreatePoint(BegAll + span.Length - overlapEnd, iMember, 0);
								var segment = geomItemFactory.CreateLineSegment(vertex, end);
								var element = structureItemFactory.CreateElement1D();
								element.LineSegment = segment;
								// Only a reinforcement ending at or beyond the span end makes the
								// main element reinforced; partial reinforcement was already given
								// its own element above.
								if (reinforced?.Reinforcement != null && reinforced.ReinforcementEndPosition >= 1)
								{
									var crossSection = GetOrAddCrossSection(span.Profile, reinforced.Reinforcement, null, steel, cantileverData.CalculationSettings.StiffForDefl, cantileverData.CountryCode);
									element.CrossSectionEnd = crossSection;
									element.CrossSectionBegin = crossSection;
								}
								else
								{
									var crossSection = GetOrAddCrossSection(span.Profile, dictCss, steel, cantileverData.CalculationSettings.StiffForDefl, cantileverData.CountryCode);
									element.CrossSectionEnd = crossSection;
									element.CrossSectionBegin = crossSection;
								}
								elements.Add(element);
								vertex = end;
							}
							// The trailing overlap element fills the last overlapEnd, in the
							// example 7.7 to 8, with a section combined from this profile and the
							// next. Every span therefore ends exactly at BegAll + Length, which
							// the next span's BegAll assumes.
							if (overlapEnd != 0 && i + 1 < count)
							{
								var end = geomItemFactory.CreatePoint(BegAll + span.Length, iMember, 0);
								var segment = geomItemFactory.CreateLineSegment(vertex, end);
								var element = structureItemFactory.CreateElement1D();
								element.LineSegment = segment;
								var crossSection = GetOrAddCrossSection(span.Profile, spans[i + 1].Profile, dictCss, steel, cantileverData.CalculationSettings.StiffForDefl, cantileverData.CountryCode);
								element.CrossSectionEnd = crossSection;
								element.CrossSectionBegin = crossSection;
								elements.Add(element);
								vertex = end;
							}
						}

						// Loads are later placed on each member's Geometry, which is read only
						// after this call.
						var member = structureItemFactory.CreateMember1D();
						member.Elements1D = elements;
						CreateGeometry(member, geomItemFactory);
						member.Name = Localization.SpanString + (i + 1).ToString();

						// The support sits at the end of the span. The first span's end gets the
						// first support, named 2, and every later span end gets a movable hinge,
						// named 1. No support is created at x = 0, so the cantilever's outer end
						// is left without one.
						var supportVertex = structureItemFactory.CreatePointSupportNode();
						supportVertex.GeoPoint = vertex;

						if (i == 0)
						{
							SetAsFirstSupport(supportVertex);
							supportVertex.Name = 2.ToString();
						}
						else
						{
							SetAsMovableHinge(supportVertex);
							supportVertex.Name = 1.ToString();
						}

						BegAll += span.Length;
						membersForSpan.Add(member);
					}
					// Dictionary.Add throws on a repeated key; iMember grows by one per profile,
					// so keys stay unique.
					spanKey_membersMap.Add(iMember, membersForSpan);
					iMember++;
				}

				// Holds the geometry of every member of every profile, so the uniform loads below
				// reach all purlins.
				var purlinMembers = structuralModel.ContainerStorage.GetContainer<IMember1D>().Select(o => o.Geometry).ToArray();

				// Each load case below sets its type, variable, group and name, records its Id in
				// the map, and then gets its loads. Intensities are negated to act downward and
				// multiplied by Centres; wind uplift is the one that is not negated.
				var loadGroups = loadingItemFactory.GetLoadGroups();
				var lcgLoad = loadingItemFactory.CreateLoadCase();
				lcgLoad.LoadType = LoadCaseType.Load;
				lcgLoad.Type = LoadCaseSubType.NotSet;
				lcgLoad.Variable = VariableType.Dead;
				lcgLoad.LoadGroup = loadGroups[Localization.LoadGroupNameDesignLoad];
				SetName(lcgLoad, Localization.LoadCaseNameLG);
				// This case is mapped to SW, but no loads are added to it here.
				loadCaseSM_ToTypeLoadCaseMap.Add(lcgLoad.Id, TypeOfLoadCase.SW);

				lcgLoad = loadingItemFactory.CreateLoadCase();
				lcgLoad.LoadType = LoadCaseType.Load;
				lcgLoad.Type = LoadCaseSubType.NonVaring;
				lcgLoad.Variable = VariableType.Dead;
				lcgLoad.LoadGroup = loadGroups[Localization.LoadGroupNameDesignLoad];
				SetName(lcgLoad, Localization.LoadCaseNameDE);
				loadCaseSM_ToTypeLoadCaseMap.Add(lcgLoad.Id, TypeOfLoadCase.DLr);

				BuildLoadOnLines(loadingItemFactory, lcgLoad, -cantileverData.DeadLoad * cantileverData.Centres, purlinMembers);

				lcgLoad = loadingItemFactory.CreateLoadCase();
				lcgLoad.LoadType = LoadCaseType.Load;
				lcgLoad.Type = LoadCaseSubType.NonVaring;
				lcgLoad.Variable = VariableType.Dead;
				lcgLoad.LoadGroup = loadGroups[Localization.LoadGroupNameDesignLoad];
				SetName(lcgLoad, Localization.LoadCaseNameSD);
				loadCaseSM_ToTypeLoadCaseMap.Add(lcgLoad.Id, TypeOfLoadCase.AL);

				BuildLoadOnLines(loadingItemFactory, lcgLoad, -cantileverData.SupplementaryLoad * cantileverData.Centres, purlinMembers);

				lcgLoad = loadingItemFactory.CreateLoadCase();
				lcgLoad.LoadType = LoadCaseType.ExploatationLoad;
				lcgLoad.Type = LoadCaseSubType.CatHGrassRoof;
				lcgLoad.Variable = VariableType.Imposed_Cat_H;
				lcgLoad.LoadGroup = loadGroups[Localization.LoadGroupNameExploatationLoad];
				SetName(lcgLoad, Localization.LoadCaseNameLT);
				// Both branches add ILh with ImposedLoad, so the result is the same for every
				// country code.
				if (cantileverData.CountryCode == CountryCode.Sk)
				{
					loadCaseSM_ToTypeLoadCaseMap.Add(lcgLoad.Id, TypeOfLoadCase.ILh);
					BuildLoadOnLines(loadingItemFactory, lcgLoad, -cantileverData.ImposedLoad * cantileverData.Centres, purlinMembers);
				}
				else
				{
					loadCaseSM_ToTypeLoadCaseMap.Add(lcgLoad.Id, TypeOfLoadCase.ILh);
					BuildLoadOnLines(loadingItemFactory, lcgLoad, -cantileverData.ImposedLoad * cantileverData.Centres, purlinMembers);
				}

				// Only CountryCode.Sk gets this second imposed case, mapped to ILe and loaded with
				// ImposedLoad2, under the same name as the one before.
				if (cantileverData.CountryCode == CountryCode.Sk)
				{
					lcgLoad = loadingItemFactory.CreateLoadCase();
					lcgLoad.LoadType = LoadCaseType.ExploatationLoad;
					lcgLoad.Type = LoadCaseSubType.CatHGrassRoof;
					lcgLoad.Variable = VariableType.Imposed_Cat_H;
					lcgLoad.LoadGroup = loadGroups[Localization.LoadGroupNameExploatationLoad];
					SetName(lcgLoad, Localization.LoadCaseNameLT);
					loadCaseSM_ToTypeLoadCaseMap.Add(lcgLoad.Id, TypeOfLoadCase.ILe);
					BuildLoadOnLines(loadingItemFactory, lcgLoad, -cantileverData.ImposedLoad2 * cantileverData.Centres, purlinMembers);
				}

				lcgLoad = loadingItemFactory.CreateLoadCase();
				lcgLoad.LoadType = LoadCaseType.ExploatationLoad;
				lcgLoad.Type = LoadCaseSubType.CatHGrassRoof;
				lcgLoad.Variable = VariableType.Imposed_Cat_H;
				lcgLoad.LoadGroup = loadGroups[Localization.LoadGroupNameExploatationLoad];
				SetName(lcgLoad, Localization.LoadCaseNameLTA);
				// PIL is created and mapped even when IsPointForce is false; it then stays without
				// loads.
				loadCaseSM_ToTypeLoadCaseMap.Add(lcgLoad.Id, TypeOfLoadCase.PIL);

				if (cantileverData.IsPointForce)
				{
					foreach (var members in spanKey_membersMap)
					{
						var polyLine = members.Value.Select(m => m.Geometry).ToArray();

						// The break stops after the first member, so each purlin gets one point
						// force at position 0 of its cantilever member, the outer end at x = 0.
						for (int i = 0; i < polyLine.Length; i++)
						{
							BuildPointLoadOnLine(loadingItemFactory, lcgLoad, polyLine[i], 0, -cantileverData.PointForce, Direction.Z);
							break;
						}
					}
				}

				lcgLoad = loadingItemFactory.CreateLoadCase();
				lcgLoad.LoadType = LoadCaseType.ExploatationLoad;
				lcgLoad.Type = LoadCaseSubType.CatHGrassRoof;
				lcgLoad.Variable = VariableType.Snow;
				lcgLoad.LoadGroup = loadGroups[Localization.LoadGroupNameEnvironmentalLoad];
				SetName(lcgLoad, Localization.LoadCaseNameLS);
				// Example: altitude 999 maps to SN1 and 1000 maps to SN2; missing SnowData maps to
				// SN1.
				if (cantileverData.SnowData != null)
				{
					if (cantileverData.SnowData.Altitude < 1000)
					{
						loadCaseSM_ToTypeLoadCaseMap.Add(lcgLoad.Id, TypeOfLoadCase.SN1);
					}
					else
					{
						loadCaseSM_ToTypeLoadCaseMap.Add(lcgLoad.Id, TypeOfLoadCase.SN2);
					}
				}
				else
				{
					loadCaseSM_ToTypeLoadCaseMap.Add(lcgLoad.Id, TypeOfLoadCase.SN1);
				}

				BuildLoadOnLines(loadingItemFactory, lcgLoad, -cantileverData.SnowLoad * cantileverData.Centres, purlinMembers);
				if (cantileverData.IsSnowExtended)
				{
					// Only the excess over the uniform snow is added, so the total starts at
					// SnowAccu. Example: SnowLoad 1, SnowAccu 3 and Centres 1 add -2 at x = 0,
					// tapering to zero at SnowAccuLength.
					CreateDiscretLoad(lcgLoad, -(cantileverData.SnowAccu - cantileverData.SnowLoad) * cantileverData.Centres, cantileverData.SnowAccuLength, loadingItemFactory, spanKey_membersMap);
				}

				lcgLoad = loadingItemFactory.CreateLoadCase();
				lcgLoad.LoadType = LoadCaseType.ExploatationLoad;
				lcgLoad.Type = LoadCaseSubType.CatHGrassRoof;
				lcgLoad.Variable = VariableType.Wind;
				lcgLoad.LoadGroup = loadGroups[Localization.LoadGroupNameWindLoad];
				SetName(lcgLoad, Localization.LoadCaseNameLV);
				loadCaseSM_ToTypeLoadCaseMap.Add(lcgLoad.Id, TypeOfLoadCase.WPr);
				BuildLoadOnLines(loadingItemFactory, lcgLoad, -cantileverData.WindPressure * cantileverData.Centres, purlinMembers);
				if (cantileverData.IsWindExtended)
				{
					// A constant extra of the difference makes the total over
					// WindPressureEndLength equal WindPressureEnd.
					CreateUniformEndLoad(lcgLoad, -(cantileverData.WindPressureEnd - cantileverData.WindPressure) * cantileverData.Centres, cantileverData.WindPressureEndLength, loadingItemFactory, spanKey_membersMap);
				}

				lcgLoad = loadingItemFactory.CreateLoadCase();
				lcgLoad.LoadType = LoadCaseType.ExploatationLoad;
				lcgLoad.Type = LoadCaseSubType.CatHGrassRoof;
				lcgLoad.Variable = VariableType.Wind;
				lcgLoad.LoadGroup = loadGroups[Localization.LoadGroupNameWindLoad];
				SetName(lcgLoad, Localization.LoadCaseNameLV2);
				loadCaseSM_ToTypeLoadCaseMap.Add(lcgLoad.Id, TypeOfLoadCase.WUr);
				// Uplift keeps a positive sign, opposite to the downward cases, and its end-zone
				// extra below follows the same rule.
				BuildLoadOnLines(loadingItemFactory, lcgLoad, cantileverData.WindUplift * cantileverData.Centres, purlinMembers);
				if (cantileverData.IsWindExtended)
				{
					CreateUniformEndLoad(lcgLoad, (cantileverData.WindUpliftEnd - cantileverData.WindUplift) * cantileverData.Centres, cantileverData.WindUpliftEndLength, loadingItemFactory, spanKey_membersMap);
				}

				if (cantileverData.IsSnowLoadAccidental)
				{
					// Homogeneous on purlins
					lcgLoad = loadingItemFactory.CreateLoadCase();
					lcgLoad.LoadType = LoadCaseType.ExploatationLoad;
					lcgLoad.Type = LoadCaseSubType.CatHGrassRoof;
					lcgLoad.Variable = VariableType.Snow;
					lcgLoad.LoadGroup = loadGroups[Localization.LoadGroupNameEnvironmentalLoad];
					SetName(lcgLoad, Localization.LoadCaseNameLN);
					loadCaseSM_ToTypeLoadCaseMap.Add(lcgLoad.Id, TypeOfLoadCase.SAd1);

					BuildLoadOnLines(loadingItemFactory, lcgLoad, -cantileverData.SnowLoadAccidental * cantileverData.Centres, purlinMembers);
					// Same uniform-plus-taper pattern as extended snow: the total at x = 0 equals
					// SnowLoadAccidentalEnd.
					CreateDiscretLoad(lcgLoad, -(cantileverData.SnowLoadAccidentalEnd - cantileverData.SnowLoadAccidental) * cantileverData.Centres, cantileverData.SnowAccidentalLength, loadingItemFactory, spanKey_membersMap);
				}

				if (cantileverData.IsSnowLoadAccidental2)
				{
					// Heterogeneous on purlins
					lcgLoad = loadingItemFactory.CreateLoadCase();
					lcgLoad.LoadType = LoadCaseType.ExploatationLoad;
					lcgLoad.Type = LoadCaseSubType.CatHGrassRoof;
					lcgLoad.Variable = VariableType.Snow;
					lcgLoad.LoadGroup = loadGroups[Localization.LoadGroupNameEnvironmentalLoad];
					SetName(lcgLoad, Localization.LoadCaseNameLN2);
					loadCaseSM_ToTypeLoadCaseMap.Add(lcgLoad.Id, TypeOfLoadCase.SAd2);

					BuildLoadOnLines(loadingItemFactory, lcgLoad, -cantileverData.SnowLoadAccidental2 * cantileverData.Centres, purlinMembers);
					// The total at x = 0 equals SnowLoadAccidentalEnd2, tapering back to the
					// uniform value over SnowAccidentalLength2.
					CreateDiscretLoad(lcgLoad, -(cantileverData.SnowLoadAccidentalEnd2 - cantileverData.SnowLoadAccidental2) * cantileverData.Centres, cantileverData.SnowAccidentalLength2, loadingItemFactory, spanKey_membersMap);
				}
			}
			finally
			{
				structuralModel.ContainerStorage.EndTransaction();
			}

			// Runs after the transaction has closed, on the finished model.
			PrideZa.Core.SectionModelConvertor.ConfirmModel(serviceInputParam.StructuralModel);

			result = new List<(IList<VariableSpan>, int, int)>();

			var membersCount = 0;

			foreach (var profile in _profiles)
			{
				// Spans are rebuilt with overlaps for the result. The geometry above was built
				// with withOverlaps false, which zeroes the sleeve and HEB overlaps; the Selsalix
				// overlaps do not depend on this flag.
				var spans = GetSpans(cantileverData, true, profile);
				// Member indices run across profiles in build order. Example: two Selsalix
				// profiles of eight spans each give 0 to 7 and 8 to 15; two Butt profiles give 0
				// to 1 and 2 to 3. The span counts do not depend on withOverlaps, so these ranges
				// match the members built above.
				var tpl = (spans, membersCount, membersCount + spans.Count - 1);
				result.Add(tpl);
				membersCount += spans.Count;
			}

			return (serviceInputParam, result);
		}

		private static IList<VariableSpan> GetSpans(CantileverData cantileverData, bool withOverlaps, ProfileChars profile)
		{
			var talvedexSystem = cantileverData.PurlinSystem;
			switch (talvedexSystem)
			{
				case TalvedexSystem.Butt:
					// Butt has only the cantilever and one bay with no overlaps, so withOverlaps
					// makes no difference here.
					return GetSpansUni(cantileverData, profile);

				case TalvedexSystem.Sleeved:
					{
						// Half the sleeve overlap goes to the end of bay 1 and half to the start
						// of bay 2; when withOverlaps is false, both are 0.
						var overlap = withOverlaps ? cantileverData.Profile.GetProfileChars(cantileverData.CountryCode).GetSleevedOverlap() / 2 : 0;
						return GetSpanMultiSystem(cantileverData, overlap, profile.Name);
					}

				case TalvedexSystem.Heb:
					{
						// The HEB overlap is used at the first internal support and the sleeve
						// overlap at the later ones, each halved between the two sides.
						var hebOverlap = withOverlaps ? cantileverData.Profile.GetProfileChars(cantileverData.CountryCode).GetHebOverlap() / 2 : 0;
						var extenderOverlap = withOverlaps ? cantileverData.Profile.GetProfileChars(cantileverData.CountryCode).GetSleevedOverlap() / 2 : 0;

						return GetSpanHebMultispan(cantileverData, hebOverlap, extenderOverlap, profile.Name);
					}

				case TalvedexSystem.Selsalix:
					return GetSpanSelsalix(cantileverData, profile.Name);

				default:
					// Any other purlin system throws here.
					throw new System.NotImplementedException();
			}
		}

		private static IList<VariableSpan> GetSpansUni(CantileverData cantileverData, ProfileChars profile)
		{
			// Unlike the other layouts, Butt takes its reinforcement end position from the input
			// rather than PartialReinforcementEndPosition.
			var reinforcement = GetReinforcement(cantileverData, profile.Name);
			IList<VariableSpan> spans = new VariableSpan[]
			{
				new VariableSpanFirstCantilever
				{
					Length = cantileverData.Lcant,
					Profile = profile.Name,
					Struts = cantileverData.StrutsCant,
					Reinforcement = reinforcement,
				},
				new VariableSpanReinforced
				{
					Index = 1,
					Length = cantileverData.Lspan,
					Profile = profile.Name,
					Struts = cantileverData.StrutsFirstBay,
					Reinforcement = reinforcement,
					ReinforcementEndPosition = cantileverData.ReinforcementEndPosition,
				},
			};
			return spans;
		}

		private static IList<VariableSpan> GetSpanHebMultispan(CantileverData cantileverData, double hebOverlap, double extenderOverlap, string profile)
		{
			// HEB reuses the Selsalix layout: hebOverlap is used on both sides of the first
			// internal support, and extenderOverlap at every other internal support.
			return GetSpanSelsalix(cantileverData, hebOverlap, hebOverlap, extenderOverlap, profile);
		}

		private static IList<VariableSpan> GetSpanSelsalix(CantileverData cantileverData, string profile)
		{
			var lSpan = cantileverData.Lspan;

			// All three Selsalix overlaps are derived from the bay length and the elongation
			// settings. They do not depend on withOverlaps.
			double overlapShortSpan = lSpan.GetSelsalixOverlap(cantileverData.CalculationSettings.SelsalixElongation.FirstInternalSupport);
			double overlapFullSpan = lSpan.GetSelsalixOverlapLong(cantileverData.CalculationSettings.SelsalixElongation.FirstInternalSupportLong);
			double overlapMiddleSpan = lSpan.GetSelsalixOverlap(cantileverData.CalculationSettings.SelsalixElongation.InternalSupport);

			return GetSpanSelsalix(cantileverData, overlapShortSpan, overlapFullSpan, overlapMiddleSpan, profile);
		}

		/// <summary>
		/// overlapShortSpan ends bay 1, overlapFullSpan starts bay 2, and overlapMiddleSpan is used
		/// on both sides of every later internal support.
		/// </summary>
		private static IList<VariableSpan> GetSpanSelsalix(CantileverData cantileverData, double overlapShortSpan, double overlapFullSpan, double overlapMiddleSpan, string profile)
		{
			var reinforcement = GetReinforcement(cantileverData, profile);

			// The Selsalix layout is the cantilever plus bays 1 to 7, eight spans in total. Only the
			// first bay is partly reinforced.
			var spans = new List<VariableSpan>(7)
			{
				new VariableSpanFirstCantilever
				{
					Length = cantileverData.Lcant,
					Profile = profile,
					Struts = cantileverData.StrutsCant,
					Reinforcement = reinforcement,
				},
				new VariableSpanReinforced
				{
					Index = 1,
					Length = cantileverData.Lspan,
					Profile = profile,
					Struts = cantileverData.StrutsFirstBay,
					OverlapEnd = overlapShortSpan,
					Reinforcement = reinforcement,
					ReinforcementEndPosition = PartialReinforcementEndPosition,
				},
				new VariableSpan
				{
					Index = 2,
					Length = cantileverData.Lspan,
					Profile = cantileverData.Profile,
					Struts = cantileverData.StrutsSecondBay,
					OverlapBeg = overlapFullSpan,
					OverlapEnd = overlapMiddleSpan,
				},
			};

			// Enumerable.Range(3, 4) yields bays 3, 4, 5 and 6; bay 7 is added after them with the
			// same overlaps.
			spans.AddRange(Enumerable.Range(3, 4).Select(i => new VariableSpan
			{
				Index = i,
				Length = cantileverData.Lspan,
				Profile = cantileverData.Profile,
				Struts = cantileverData.StrutsSecondBay,
				OverlapBeg = overlapMiddleSpan,
				OverlapEnd = overlapMiddleSpan,
			}));

			spans.Add(new VariableSpan
			{
				Index = 7,
				Length = cantileverData.Lspan,
				Profile = cantileverData.Profile,
				Struts = cantileverData.StrutsSecondBay,
				OverlapBeg = overlapMiddleSpan,
				OverlapEnd = overlapMiddleSpan,
			});

			return spans.ToArray();
		}

		private static IList<VariableSpan> GetSpanMultiSystem(CantileverData cantileverData, double overlapEnd, string profile)
		{
			// Sleeved has three spans; overlapEnd is used both as bay 1's end overlap and as bay
			// 2's start overlap.
			var reinforcement = GetReinforcement(cantileverData, profile);
			IList<VariableSpan> spans = new VariableSpan[]
			{
				new VariableSpanFirstCantilever
				{
					Length = cantileverData.Lcant,
					Profile = profile,
					Struts = cantileverData.StrutsCant,
					Reinforcement = reinforcement,
				},
				new VariableSpanReinforced
				{
					Index = 1,
					Length = cantileverData.Lspan,
					Profile = profile,
					Struts = cantileverData.StrutsFirstBay,
					OverlapEnd = overlapEnd,
					Reinforcement = reinforcement,
					ReinforcementEndPosition = PartialReinforcementEndPosition,
				},
				new VariableSpan
				{
					Index = 2,
					Length = cantileverData.Lspan,
					Profile = cantileverData.Profile,
					Struts = cantileverData.StrutsSecondBay,
					OverlapBeg = overlapEnd,
				},
			};
			return spans;
		}

		private static string GetReinforcement(CantileverData cantileverData, string profile)
		{
			// A null result marks the spans as unreinforced; Build checks each span's
			// reinforcement for null.
			return cantileverData.IsReinforcement ? profile : null;
		}

		/// <summary>
		/// Applies a load decreasing linearly from the given value to zero over the given length from the start of each purlin.
		/// </summary>
		private static void CreateDiscretLoad(ILoadCase loadCase, double value, double length, ILoadingItemFactory loadingItemFactory, Dictionary<int, IList<IMember1D>> spanKey_membersMap)
		{
			foreach (var members in spanKey_membersMap)
			{
				// Members are listed in span order, so the walk starts at x = 0, the cantilever's
				// outer end.
				var polyLines = members.Value.Select(m => m.Geometry).ToArray();
				double startValue = value;
				double remainingLength = length;
				foreach (var polyLine in polyLines)
				{
					double polyLineLength = GeomOperation.GetLength(polyLine);
					// When the remaining length ends inside this member, the load tapers from
					// startValue to zero over that fraction of it, and the walk stops for this
					// purlin.
					if (remainingLength < polyLineLength)
					{
						BuildLoadOnLine(loadingItemFactory, loadCase, startValue, 0, polyLine, 0, remainingLength / polyLineLength);
						break;
					}

					// The value at the member's end is interpolated along the taper. Example:
					// value -1 and length 5 over a cantilever of 2 give -0.6; with 3 remaining, a
					// 6 m bay then gets -0.6 to 0 over its first half. If length exceeds the whole
					// purlin, the load never reaches zero.
					double endValue = MathHelper.Interpolate(0, startValue, remainingLength, 0, polyLineLength);
					BuildLoadOnLine(loadingItemFactory, loadCase, startValue, endValue, polyLine, 0, 1);
					remainingLength -= polyLineLength;
					startValue = endValue;
				}
			}
		}

		/// <summary>
		/// Applies a constant load over the given length from the start of each purlin.
		/// </summary>
		private static void CreateUniformEndLoad(ILoadCase loadCase, double value, double length, ILoadingItemFactory loadingItemFactory, Dictionary<int, IList<IMember1D>> spanKey_membersMap)
		{
			foreach (var members in spanKey_membersMap)
			{
				var polyLines = members.Value.Select(m => m.Geometry).ToArray();
				double remainingLength = length;
				foreach (var polyLine in polyLines)
				{
					double polyLineLength = GeomOperation.GetLength(polyLine);
					if (remainingLength < polyLineLength)
					{
						// Example: length 3 over a cantilever of 2 loads the whole cantilever and
						// then the first 1/6 of a 6 m bay.
						BuildLoadOnLine(loadingItemFactory, loadCase, value, polyLine, 0, remainingLength / polyLineLength, Direction.Z, LoadDirection.Global);
						break;
					}

					BuildLoadOnLine(loadingItemFactory, loadCase, value, polyLine, 0, 1, Direction.Z, LoadDirection.Global);
					remainingLength -= polyLineLength;
				}
			}
		}
	}
}
