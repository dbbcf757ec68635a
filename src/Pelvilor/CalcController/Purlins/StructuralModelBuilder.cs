/*
 * Provides shared building blocks that concrete model builders use to assemble an analysis model:
 * cross-sections filled from profile tables and cached by name, steel material, support settings,
 * load groups, and line and point loads placed by relative position along polylines. When a cache
 * dictionary is passed, each cross-section is created once per key and gets an Id equal to the
 * cache count at insertion. Distributed loads are merged on one sorted list of positions:
 * AddLoadAndPos records known values, UpdateDataLoad fills gaps and carries polylines forward, and
 * AddDistributedLineloadsForPositions turns each consecutive pair into a line load. The trace
 * methods log members, supports and loads of a finished model.
 */
using CI;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Services.Common;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.CrossSection.Fibres;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using SyneLin.IdeaProject;
using SyneLin.MprlManager;
using PrideZa.Diagnostics;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using static Pelvilor.CalcController.Purlins.StructuralModelBuilder;

namespace Pelvilor.CalcController.Purlins
{
	/// <summary>
	/// Subclasses supply Build; everything else here is static and shares no state apart from the
	/// logger.
	/// </summary>
	public abstract class StructuralModelBuilder : IStructuralModelBuilder
	{
		/// <summary>
		/// Chooses which global force component the load helpers fill; CreateLoadDistributedNormal
		/// reads Z as the member's own normal instead.
		/// </summary>
		public enum Direction
		{
			X,
			Y,
			Z
		}

		public const string WindUpliftLoadCaseName = "Wind uplift";

		public const string WindPressureLoadCaseName = "Wind pressure";

		public const string SnowLoadCaseName = "Snow load";

		public const string SnowLoadCaseNameAcc1 = "Snow load Acc1";

		public const string SnowLoadCaseNameAcc2 = "Snow load Acc2";

		public const string ImposedPointLoad = "Imposed point load";

		public const string ImposedLoad = "Imposed load";

		public const string DeadLoad = "Dead load";

		public const string SupplementaryLoad = "Supplementary load";

		/// <summary>
		/// Shared by every trace method; nothing is written unless trace logging is enabled for
		/// this logger name.
		/// </summary>
		private static readonly IIdeaLogger log = IdeaDiagnostics.GetLogger("UpliftCalc.StructuralModelBuilder");

		/// <summary>
		/// Besides the service input, an implementation must assign the out map from each element
		/// to the cross-section that represents its effective stiffness.
		/// </summary>
		public abstract IServiceInputParam Build(object model, string projectWorkingPath, out IDictionary<IElement1D, ICrossSection> effectiveStiffnesses);

		/// <summary>
		/// Caches by profile name alone, so the effective flag only matters when the entry is first
		/// created; a later call with the other flag returns the stored section unchanged.
		/// </summary>
		internal static ICrossSection GetOrAddCrossSection(string pfCss, IDictionary<string, ICrossSection> dictOfCS, IMaterial material, bool effective, CountryCode countryCode)
		{
			ICrossSection crossSection;

			// With no cache, a fresh uncached section comes back with its Id left at the default.
			if (dictOfCS is null)
			{
				crossSection = CreateCrossSection(pfCss, material, effective, countryCode);
				SetName(crossSection, pfCss);
			}
			else
			{
				if (!dictOfCS.TryGetValue(pfCss, out crossSection))
				{
					crossSection = CreateCrossSection(pfCss, material, effective, countryCode);
					// Ids follow insertion order: the first section added gets 0, the second 1,
					// and so on, as long as nothing is removed from the dictionary.
					crossSection.Id = dictOfCS.Count;
					SetName(crossSection, pfCss);
					dictOfCS.Add(pfCss, crossSection);
				}
			}

			return crossSection;
		}

		/// <summary>
		/// Builds one section from two profiles combined through ProfileChars.Add and caches it
		/// under "top / bottom", so swapping the two names gives a different cache entry.
		/// </summary>
		internal static ICrossSection GetOrAddCrossSection(string pFCssTop, string pFCssBot, IDictionary<string, ICrossSection> dictOfCS, IMaterial material, bool isEffective, CountryCode countryCode)
		{
			// For example "Z200 / Z250"; this string is both the cache key and the section name.
			string name = string.Format("{0} / {1}", pFCssTop, pFCssBot);

			ICrossSection crossSection;

			if (dictOfCS is null)
			{
				ProfileChars chars = pFCssTop.GetProfileChars(countryCode);
				ProfileChars chars2 = pFCssBot.GetProfileChars(countryCode);
				ProfileChars profile = chars.Add(chars2, name);
				ProfileCharacteristics characteristics = new ProfileCharacteristics();
				characteristics.ApplyProfileChars(profile, isEffective);
				ProfileCrossSection profileCrossSection = new ProfileCrossSection(material);
				profileCrossSection.CssCharact = characteristics;
				crossSection = profileCrossSection;
				// Unlike the other overloads, an uncached combined section is marked with Id -1 so
				// it can be told apart from cached ones, whose Ids start at 0.
				crossSection.Id = -1;
				SetName(crossSection, name);
			}
			else
			{
				if (!dictOfCS.TryGetValue(name, out crossSection))
				{
					ProfileChars chars = pFCssTop.GetProfileChars(countryCode);
					ProfileChars chars2 = pFCssBot.GetProfileChars(countryCode);
					ProfileChars profile = chars.Add(chars2, name);
					ProfileCharacteristics characteristics = new ProfileCharacteristics();
					characteristics.ApplyProfileChars(profile, isEffective);
					ProfileCrossSection profileCrossSection = new ProfileCrossSection(material);
					profileCrossSection.CssCharact = characteristics;
					crossSection = profileCrossSection;
					crossSection.Id = dictOfCS.Count;
					SetName(crossSection, name);
					dictOfCS.Add(name, crossSection);
				}
			}

			return crossSection;
		}

		/// <summary>
		/// Same caching as the bool overload, but the stiffness type decides which table slots fill
		/// Ix and Iy; the key is still the profile name alone.
		/// </summary>
		internal static ICrossSection GetOrAddCrossSection(string pFCss, IDictionary<string, ICrossSection> dictOfCS, IMaterial material, StiffnessesType stiffType, CountryCode countryCode)
		{
			ICrossSection crossSection;

			if (dictOfCS is null)
			{
				crossSection = CreateCrossSection(pFCss, material, stiffType, countryCode);
				SetName(crossSection, pFCss);
			}
			else
			{
				if (!dictOfCS.TryGetValue(pFCss, out crossSection))
				{
					crossSection = CreateCrossSection(pFCss, material, stiffType, countryCode);
					crossSection.Id = dictOfCS.Count;
					SetName(crossSection, pFCss);
					dictOfCS.Add(pFCss, crossSection);
				}
			}

			return crossSection;
		}

		/// <summary>
		/// Combined top and bottom profile with a stiffness type; an uncached result keeps the
		/// default Id rather than -1.
		/// </summary>
		internal static ICrossSection GetOrAddCrossSection(string pFCssTop, string pFCssBot, IDictionary<string, ICrossSection> dictOfCS, IMaterial material, StiffnessesType stiffnessesType, CountryCode countryCode)
		{
			string name = string.Format("{0} / {1}", pFCssTop, pFCssBot);

			ICrossSection crossSection;

			if (dictOfCS is null)
			{
				ProfileChars chars = pFCssTop.GetProfileChars(countryCode);
				ProfileChars chars2 = pFCssBot.GetProfileChars(countryCode);
				ProfileChars profile = chars.Add(chars2, name);
				ProfileCharacteristics characteristics = new ProfileCharacteristics();
				characteristics.ApplyProfileChars(profile, stiffnessesType);
				ProfileCrossSection profileCrossSection = new ProfileCrossSection(material);
				profileCrossSection.CssCharact = characteristics;
				crossSection = profileCrossSection;
				SetName(crossSection, name);
			}
			else
			{
				if (!dictOfCS.TryGetValue(name, out crossSection))
				{
					ProfileChars chars = pFCssTop.GetProfileChars(countryCode);
					ProfileChars chars2 = pFCssBot.GetProfileChars(countryCode);
					ProfileChars profile = chars.Add(chars2, name);
					ProfileCharacteristics characteristics = new ProfileCharacteristics();
					characteristics.ApplyProfileChars(profile, stiffnessesType);
					ProfileCrossSection profileCrossSection = new ProfileCrossSection(material);
					profileCrossSection.CssCharact = characteristics;
					crossSection = profileCrossSection;
					crossSection.Id = dictOfCS.Count;
					SetName(crossSection, name);
					dictOfCS.Add(name, crossSection);
				}
			}
			return crossSection;
		}

		/// <summary>
		/// Adds a uniform load, with equal begin and end impulse, over the part of the polyline
		/// between the two relative positions, which default to the whole line.
		/// </summary>
		protected static void BuildLoadOnLine(ILoadingItemFactory lif, ILoadCase loadCase, double load, IPolyLine3D polyline, double begRelPos = 0.0, double endRelPos = 1.0, Direction direction = Direction.Z, LoadDirection loadDirection = (LoadDirection)1)
		{
			// A zero load adds nothing, so callers can pass empty load values without filtering
			// them first.
			if (load == 0.0)
			{
				return;
			}

			ILoadOnLine loadOnLine = lif.CreateLoadOnLine();
			// Only the chosen component is non-zero; both ends share one LoadImpulse instance.
			switch (direction)
			{
				case Direction.X:
					loadOnLine.Bimp = (loadOnLine.Eimp = new LoadImpulse(load, 0.0, 0.0));
					break;
				case Direction.Y:
					loadOnLine.Bimp = (loadOnLine.Eimp = new LoadImpulse(0.0, load, 0.0));
					break;
				case Direction.Z:
					loadOnLine.Bimp = (loadOnLine.Eimp = new LoadImpulse(0.0, 0.0, load));
					break;
			}

			loadOnLine.Direction = loadDirection;
			loadOnLine.Type = (LoadType)0;
			loadOnLine.GeometryPolyLine = polyline;
			loadOnLine.RelativeBeginPosition = begRelPos;
			loadOnLine.RelativeEndPosition = endRelPos;

			loadCase.LoadsOnLine.Add(loadOnLine);
		}

		/// <summary>
		/// Adds a linearly varying load in Z from begLoad to endLoad between the relative
		/// positions; it is skipped only when both ends are zero, so a load that rises from zero is
		/// still kept.
		/// </summary>
		protected static void BuildLoadOnLine(ILoadingItemFactory lif, ILoadCase loadCase, double begLoad, double endLoad, IPolyLine3D polyline, double begRelPos = 0.0, double endRelPos = 1.0)
		{
			if (begLoad == 0.0 && endLoad == 0.0)
			{
				return;
			}

			ILoadOnLine loadOnLine = lif.CreateLoadOnLine();
			loadOnLine.Bimp = new LoadImpulse(0.0, 0.0, begLoad);
			loadOnLine.Eimp = new LoadImpulse(0.0, 0.0, endLoad);
			loadOnLine.Direction = (LoadDirection)1;
			loadOnLine.Type = (LoadType)0;
			loadOnLine.GeometryPolyLine = polyline;
			loadOnLine.RelativeBeginPosition = begRelPos;
			loadOnLine.RelativeEndPosition = endRelPos;

			loadCase.LoadsOnLine.Add(loadOnLine);
		}

		/// <summary>
		/// Puts the same uniform Z load on every polyline; a zero load returns before the loop.
		/// </summary>
		protected static void BuildLoadOnLines(ILoadingItemFactory lif, ILoadCase loadCase, double load, IPolyLine3D[] polylines)
		{
			if (load == 0.0)
			{
				return;
			}
			foreach (IPolyLine3D polyline in polylines)
			{
				BuildLoadOnLine(lif, loadCase, load, polyline);
			}
		}

		/// <summary>
		/// Each pair supplies its own load and line; zero entries are dropped one by one inside
		/// BuildLoadOnLine.
		/// </summary>
		protected static void BuildLoadOnLines(ILoadingItemFactory lif, ILoadCase loadCase, IEnumerable<Tuple<double, IPolyLine3D>> loads)
		{
			foreach (var (load, polyline) in loads)
			{
				BuildLoadOnLine(lif, loadCase, load, polyline);
			}
		}

		/// <summary>
		/// Places each force at the running sum of DistanceToPrevious divided by the line length,
		/// and routes it to the load case mapped from its type; the force is fceMultipier times
		/// fce.
		/// </summary>
		protected static void BuildPointsLoadsOnLine(ILoadingItemFactory lif, IContainer<ILoadCase> loadCases, IPolyLine3D[] lines, IList<LoadForce> loadForces, IDictionary<int, TypeOfLoadCase> loadCaseSM_ToTypeLoadCaseMap, Func<LoadForce, double> fce, Func<LoadForce, TypeOfLoadCase> getTypeOfLoadCase, Func<LoadForce, double> fceMultipier)
		{
			// Forces with BayIndex 0 are placed on every line; the second pass adds only the
			// forces whose BayIndex matches the line's Id.
			IList<LoadForce> forces = loadForces.Where(x => x.BayIndex == 0).ToList();
			foreach (IPolyLine3D line in lines)
			{
				double length = GeomOperation.GetLength(line);
				double distFromBeg = 0;
				foreach (LoadForce loadForce in forces)
				{
					// Finds the first map entry whose value is the force's type; with no match
					// FirstOrDefault yields key 0.
					int loadCaseId = loadCaseSM_ToTypeLoadCaseMap.FirstOrDefault((KeyValuePair<int, TypeOfLoadCase> x) => x.Value == getTypeOfLoadCase(loadForce)).Key;
					loadCases.GetElements().TryGetValue(loadCaseId, out ILoadCase loadCase);
					// Worked example: on a 6 m line, distances 1.5 and 3 give relative positions
					// 0.25 and then 0.75, because each force is measured from the one before it.
					BuildPointLoadOnLine(lif, loadCase, line, distFromBeg + loadForce.DistanceToPrevious / length, fceMultipier(loadForce) * fce(loadForce));
					distFromBeg += loadForce.DistanceToPrevious / length;
				}
			}

			// The running position restarts at 0 on every line, so bay forces are measured from
			// that line's own start.
			foreach (IPolyLine3D polyLine3D in lines)
			{
				double length = GeomOperation.GetLength(polyLine3D);
				forces = loadForces.Where(x => x.BayIndex == polyLine3D.Id).ToList();
				double distFromBeg = 0;
				foreach (LoadForce loadForce in forces)
				{
					int loadCaseId = loadCaseSM_ToTypeLoadCaseMap.FirstOrDefault((KeyValuePair<int, TypeOfLoadCase> x) => x.Value == getTypeOfLoadCase(loadForce)).Key;
					loadCases.GetElements().TryGetValue(loadCaseId, out ILoadCase loadCase);
					BuildPointLoadOnLine(lif, loadCase, polyLine3D, distFromBeg + loadForce.DistanceToPrevious / length, fceMultipier(loadForce) * fce(loadForce));
					distFromBeg += loadForce.DistanceToPrevious / length;
				}
			}
		}

		/// <summary>
		/// Same placement rules as BuildPointsLoadsOnLine, but every force goes to the single given
		/// load case.
		/// </summary>
		protected static void BuildPointsLoadOnLine(ILoadingItemFactory lif, ILoadCase loadCase, IPolyLine3D[] lines, IList<LoadForce> loadForces, Func<LoadForce, double> fce)
		{
			IList<LoadForce> forces = loadForces.Where(x => x.BayIndex == 0).ToList();
			foreach (IPolyLine3D line in lines)
			{
				double length = GeomOperation.GetLength(line);
				double distFromBeg = 0;
				foreach (LoadForce loadForce in forces)
				{
					// The sign is flipped, so an fce result of 2 becomes Fz = -2.
					BuildPointLoadOnLine(lif, loadCase, line, distFromBeg + loadForce.DistanceToPrevious / length, 0 - fce(loadForce));
					distFromBeg += loadForce.DistanceToPrevious / length;
				}
			}

			foreach (IPolyLine3D polyLine3D in lines)
			{
				double length = GeomOperation.GetLength(polyLine3D);
				forces = loadForces.Where(x => x.BayIndex == polyLine3D.Id).ToList();
				double distFromBeg = 0;
				foreach (LoadForce loadForce in forces)
				{
					BuildPointLoadOnLine(lif, loadCase, polyLine3D, distFromBeg + loadForce.DistanceToPrevious / length, 0 - fce(loadForce));
					distFromBeg += loadForce.DistanceToPrevious / length;
				}
			}
		}

		/// <summary>
		/// Adds one point force at relPos on the line, setting only the component picked by
		/// direction; a zero force adds nothing.
		/// </summary>
		protected static void BuildPointLoadOnLine(ILoadingItemFactory lif, ILoadCase loadCase, IPolyLine3D line, double relPos, double f, Direction direction = Direction.Z)
		{
			if (f == 0.0)
			{
				return;
			}

			IPointLoadOnLine pointLoadOnLine = lif.CreatePoinLoadOnLine();
			pointLoadOnLine.GeometryPolyLine = line;
			pointLoadOnLine.RelativePosition = relPos;
			switch (direction)
			{
				case Direction.X:
					pointLoadOnLine.Fx = f;
					break;
				case Direction.Y:
					pointLoadOnLine.Fy = f;
					break;
				case Direction.Z:
					pointLoadOnLine.Fz = f;
					break;
			}

			loadCase.PointLoadsOnLine.Add(pointLoadOnLine);
		}

		/// <summary>
		/// A point force normal to the member: Direction.Z is the member's own z, across it in the XZ
		/// plane and pointing up (global Z on a member along X either way, global -X on one standing
		/// along Z); X and Y stay global.
		/// </summary>
		protected static void CreateLoadDistributedNormal(ILoadingItemFactory lif, ILoadCase loadCase, IPolyLine3D line, double relPos, double f, Direction direction)
		{
			// Only Z is turned into the member normal; X and Y go straight through as global
			// components.
			if (direction != Direction.Z)
			{
				BuildPointLoadOnLine(lif, loadCase, line, relPos, f, direction);
				return;
			}
			// Uses the chord from the first segment's start to the last segment's end, so
			// intermediate bends do not change the direction of the force.
			IPoint3D begin = line.Segments[0].StartPoint;
			IPoint3D end = line.Segments[line.Segments.Count - 1].EndPoint;
			// Length of the chord projected on the XZ plane; Y offsets are ignored, and the start
			// and end must differ in X or Z.
			double length = Math.Sqrt((end.X - begin.X) * (end.X - begin.X) + (end.Z - begin.Z) * (end.Z - begin.Z));
			// Flipping the sign for members drawn towards -X keeps the normal pointing up
			// whichever way the member runs.
			double up = end.X < begin.X ? -f : f;
			// Worked example: from (0,0,0) to (3,0,4) the length is 5, so Fx = -0.8f and Fz =
			// 0.6f; a zero f skips both calls.
			BuildPointLoadOnLine(lif, loadCase, line, relPos, -up * (end.Z - begin.Z) / length, Direction.X);
			BuildPointLoadOnLine(lif, loadCase, line, relPos, up * (end.X - begin.X) / length, Direction.Z);
		}

		/// <summary>
		/// Fills characteristics from the profile table with the effective or gross stiffness slots
		/// and wraps them in a minimal section that carries the material.
		/// </summary>
		protected static ICrossSection CreateCrossSection(string pfCss, IMaterial material, bool effective, CountryCode countryCode)
		{
			ProfileChars profile = pfCss.GetProfileChars(countryCode);
			ProfileCharacteristics characteristics = new ProfileCharacteristics();
			characteristics.ApplyProfileChars(profile, effective);
			ProfileCrossSection crossSection = new ProfileCrossSection(material);
			crossSection.CssCharact = characteristics;

			return crossSection;
		}

		/// <summary>
		/// Same as the bool overload, with Gross, Effective and Reduced picking the stiffness
		/// slots.
		/// </summary>
		protected static ICrossSection CreateCrossSection(string pfCss, IMaterial material, StiffnessesType stiffType, CountryCode countryCode)
		{
			ProfileChars profile = pfCss.GetProfileChars(countryCode);
			ProfileCharacteristics characteristics = new ProfileCharacteristics();
			characteristics.ApplyProfileChars(profile, stiffType);
			ProfileCrossSection crossSection = new ProfileCrossSection(material);
			crossSection.CssCharact = characteristics;

			return crossSection;
		}

		/// <summary>
		/// Joins the element segments in their list order, so the elements must already run end to
		/// end from the member start.
		/// </summary>
		protected static void CreateGeometry(IMember1D member, IGeomItemFactory3D gif)
		{
			IPolyLine3D polyLine3D = gif.CreatePolyline();
			foreach (IElement1D element in member.Elements1D)
			{
				polyLine3D.Add(element.LineSegment);
			}
			member.Geometry = polyLine3D;
		}

		/// <summary>
		/// Five groups keyed by their names; Wind and Snow are Exclusive, while Permanent, Accident
		/// and Imposed are Standard.
		/// </summary>
		protected static IDictionary<string, ILoadGroup> CreateLoadGroups(ILoadingItemFactory lif)
		{
			ILoadGroupEC permanent = lif.CreateLoadGroup() as ILoadGroupEC;
			permanent.GroupType = LoadGroupType.Permanent;
			permanent.Relation = Relation.Standard;
			SetName(permanent, "Permanent");

			ILoadGroupEC wind = lif.CreateLoadGroup() as ILoadGroupEC;
			wind.GroupType = LoadGroupType.Variable;
			wind.Relation = Relation.Exclusive;
			SetName(wind, "Wind");

			ILoadGroupEC accident = lif.CreateLoadGroup() as ILoadGroupEC;
			accident.GroupType = LoadGroupType.Variable;
			accident.Relation = Relation.Standard;
			SetName(accident, "Accident");

			ILoadGroupEC snow = lif.CreateLoadGroup() as ILoadGroupEC;
			snow.GroupType = LoadGroupType.Variable;
			snow.Relation = Relation.Exclusive;
			SetName(snow, "Snow");

			ILoadGroupEC imposed = lif.CreateLoadGroup() as ILoadGroupEC;
			imposed.GroupType = LoadGroupType.Variable;
			imposed.Relation = Relation.Standard;
			SetName(imposed, "Imposed");

			return new Dictionary<string, ILoadGroup>
			{
				{ "Permanent", permanent },
				{ "Wind", wind },
				{ "Accident", accident },
				{ "Snow", snow },
				{ "Imposed", imposed }
			};
		}

		/// <summary>
		/// Only fy and E come from the caller; fu is fixed, Poisson is 0.3 and G is derived from
		/// them.
		/// </summary>
		protected static IMatSteel CreateMaterial(IMaterialFactory maf, double fy, double E)
		{
			IMatSteel matSteel = maf.CreateMatSteel(0) as IMatSteel;
			matSteel.fy = fy;
			matSteel.fu = 550000000.0;
			matSteel.E = E;
			matSteel.Poisson = 0.3;
			// The isotropic relation G = E / (2(1 + ν)): for example E = 2.1e11 gives G ≈ 8.08e10.
			matSteel.G = matSteel.E / (2.0 * (1.0 + matSteel.Poisson));
			return matSteel;
		}

		/// <summary>
		/// Opens the project stored in the working directory with a fresh MprlManager each call.
		/// </summary>
		protected static IServiceInputParam CreateServiceInputParam(string projectWorkingPath)
		{
			MprlManager mpManager = new MprlManager();
			return IdeaProjectTools.OpenProjectFromDir(projectWorkingPath, mpManager, null, null, true);
		}

		/// <summary>
		/// Among these four setters, only this one restrains X translation and rotation about X.
		/// </summary>
		protected static void SetAsFirstSupport(ISupportGeneral support)
		{
			support.SupportTypeRX = SupportTypeInDirrection.Rigid;
			support.SupportTypeRY = (support.SupportTypeRZ = SupportTypeInDirrection.Free);
			support.SupportTypeX = (support.SupportTypeY = (support.SupportTypeZ = SupportTypeInDirrection.Rigid));
		}

		/// <summary>
		/// Holds Y and Z and rotation about Y, but leaves X free so the member can move along its
		/// axis.
		/// </summary>
		protected static void SetAsFixed(ISupportGeneral support)
		{
			support.SupportTypeRX = (support.SupportTypeRZ = SupportTypeInDirrection.Free);
			support.SupportTypeRY = SupportTypeInDirrection.Rigid;
			support.SupportTypeX = SupportTypeInDirrection.Free;
			support.SupportTypeY = (support.SupportTypeZ = SupportTypeInDirrection.Rigid);
		}

		/// <summary>
		/// Like SetAsFixed, but rotation about Y is a spring with stiffness stiffRy rather than
		/// rigid.
		/// </summary>
		protected static void SetAsFlexible(ISupportGeneral support, double stiffRy)
		{
			support.SupportTypeRX = (support.SupportTypeRZ = SupportTypeInDirrection.Free);
			support.SupportTypeRY = SupportTypeInDirrection.Flexible;
			support.FlexibleStiffnessRY = stiffRy;
			support.SupportTypeX = SupportTypeInDirrection.Free;
			support.SupportTypeY = (support.SupportTypeZ = SupportTypeInDirrection.Rigid);
		}

		/// <summary>
		/// Holds only Y and Z translations; every rotation and X translation is free.
		/// </summary>
		protected static void SetAsMovableHinge(ISupportGeneral support)
		{
			support.SupportTypeRX = (support.SupportTypeRY = (support.SupportTypeRZ = SupportTypeInDirrection.Free));
			support.SupportTypeX = SupportTypeInDirrection.Free;
			support.SupportTypeY = (support.SupportTypeZ = SupportTypeInDirrection.Rigid);
		}

		protected static void SetName(IModelItem item, string name)
		{
			item.Name = name;
		}

		/// <summary>
		/// Logs structure first and loads second, each under its own header.
		/// </summary>
		protected static void TraceAll(IStructuralModel model)
		{
			log.LogTrace("Model trace: ");
			TraceStructure(model);
			TraceLoad(model);
		}

		/// <summary>
		/// First lists every case with its Id, then, for cases that have loads, their distributed
		/// and point loads.
		/// </summary>
		protected static void TraceLoad(IStructuralModel model)
		{
			IContainer<ILoadCase> loadCases = model.ContainerStorage.GetContainer<ILoadCase>();
			log.LogTrace($"Loads ({loadCases.Count()})");
			foreach (ILoadCase loadCase in loadCases)
			{
				log.LogTrace($"Case {loadCase.Name}: {loadCase.Id}");
			}
			log.LogTrace("All loads");
			foreach (ILoadCase loadCase in loadCases)
			{
				if (loadCase.LoadsOnLine.Any() || loadCase.PointLoadsOnLine.Any())
				{
					log.LogTrace($"Case {loadCase.Name}: {loadCase.Id}");
				}

				// Each distributed load logs two lines: X positions with Z impulses, then Y
				// positions with Y impulses, each followed by the polyline Id.
				if (loadCase.LoadsOnLine.Any()) log.LogTrace("Dist loads on line");

				foreach (ILoadOnLine loadOnLine in loadCase.LoadsOnLine)
				{
					IPolyLine3D polyLine = loadOnLine.GeometryPolyLine;
					IPoint3D p1 = GeomOperation.GetPointOnPolyLine(polyLine, loadOnLine.RelativeBeginPosition);
					IPoint3D p2 = GeomOperation.GetPointOnPolyLine(polyLine, loadOnLine.RelativeEndPosition);
					log.LogTrace($"{p1.X};{p2.X};{loadOnLine.Bimp.Z};{loadOnLine.Eimp.Z};{polyLine.Id}");
					log.LogTrace($"{p1.Y};{p2.Y};{loadOnLine.Bimp.Y};{loadOnLine.Eimp.Y};{polyLine.Id}");
				}

				if (loadCase.PointLoadsOnLine.Any()) log.LogTrace("Point loads on line");

				// Point loads log only the X position and Fz; Fx and Fy are not written.
				foreach (IPointLoadOnLine pointLoad in loadCase.PointLoadsOnLine)
				{
					IPoint3D p1 = GeomOperation.GetPointOnPolyLine(pointLoad.GeometryPolyLine, pointLoad.RelativePosition);
					log.LogTrace($"{p1.X};{pointLoad.Fz}");
				}
			}
		}

		/// <summary>
		/// Logs each member with its XZ chord length and the section of each element, then every
		/// point support with its six restraint codes.
		/// </summary>
		protected static void TraceStructure(IStructuralModel model)
		{
			IContainer<IMember1D> containerMembers = model.ContainerStorage.GetContainer<IMember1D>();
			log.LogTrace($"Members ({containerMembers.Count()})");
			foreach (IMember1D member in containerMembers)
			{
				// First() and Last() throw on a member with no elements.
				IPoint3D firstPoint = member.Elements1D.First().LineSegment.StartPoint;
				IPoint3D lastPoint = member.Elements1D.Last().LineSegment.EndPoint;
				Point firstPoint2 = new Point(firstPoint.X, firstPoint.Z);
				// Length is measured in the XZ plane between the member ends, ignoring Y and any
				// bends.
				double memberLength = (new Point(lastPoint.X, lastPoint.Z) - firstPoint2).Length;
				log.LogTrace($"Member {member.Name}: {member.Id}, length = {memberLength}, hingeBegin = {member.HingeBegin != null}");
				foreach (IElement1D element in member.Elements1D)
				{
					ICrossSection crossSection = element.CrossSectionBegin;
					ICssCharacteristics css = crossSection.CssCharact;
					// The invariant culture keeps decimal points fixed so logs read the same on
					// any machine; only the begin cross-section of each element is shown.
					log.LogTrace(string.Format(CultureInfo.InvariantCulture, "Element {0};{1} cs {2}: {3} a {4} ixx", element.LineSegment.StartPoint.X, element.LineSegment.EndPoint.X, crossSection.Name, crossSection.Id, css.A, css.Ix));
				}
			}

			IContainer<IPointSupportNode> containerNodes = model.ContainerStorage.GetContainer<IPointSupportNode>();
			log.LogTrace($"Supports ({containerNodes.Count()})");
			log.LogTrace("Supports in X;Y;Z;RX;RY;RZ");
			// Restraint enums are written as integers, followed by the support's X coordinate and
			// Id.
			foreach (IPointSupportNode support in containerNodes)
			{
				ISupportGeneral supportGeneral = support;
				log.LogTrace(string.Format("{0};{1};{2};{3};{4};{5}: {6};{7}", new object[8]
				{
					(int)supportGeneral.SupportTypeX,
					(int)supportGeneral.SupportTypeY,
					(int)supportGeneral.SupportTypeZ,
					(int)supportGeneral.SupportTypeRX,
					(int)supportGeneral.SupportTypeRY,
					(int)supportGeneral.SupportTypeRZ,
					support.GeoPoint.X,
					support.Id
				}));
			}
		}

		/// <summary>
		/// Adds the load and the position to the member.
		/// </summary>
		/// <param name="pos">The position.</param>
		/// <param name="value">The value.</param>
		/// <param name="dxList">The current member.</param>
		public static void AddLoadAndPos(double pos, double value, SortedList<double, MemberLoadMerge> dxList)
		{
			// Key matching follows the comparer the list was created with; an existing entry keeps
			// its Polyline, Length and Start and gets only a new Load.
			if (dxList.ContainsKey(pos))
			{
				dxList[pos].Load = value;
				return;
			}

			// A new entry carries only the load, so UpdateDataLoad must supply its polyline before
			// line loads are built.
			dxList.Add(pos, new MemberLoadMerge { Load = value });
		}

		/// <summary>
		/// Adding the line loads.
		/// </summary>
		/// <param name="lif">The loadItemFactory.</param>
		/// <param name="loadCase">Specify the load case.</param>
		/// <param name="dxList">List of the all required positions.</param>
		public static void AddDistributedLineloadsForPositions(ILoadingItemFactory lif, ILoadCase loadCase, SortedList<double, MemberLoadMerge> dxList)
		{
			// Use this value to calculate local coordinates of polyline.
			double startPos = 0;
			// Relative positions are measured from the last entry flagged Start, so the first
			// entry must be a Start that has a Length; otherwise the divisor stays 0.
			double memberLength = 0;

			// Works on consecutive pairs, so n positions give at most n - 1 loads.
			for (int i = 0; i < dxList.Keys.Count - 1; i++)
			{
				double position = dxList.Keys[i];
				MemberLoadMerge current = dxList.Values[i];

				// Update helper value.
				if (current.Start)
				{
					// Worked example: a member starting at 2.0 with length 4 maps positions 2.0
					// and 3.0 to relative positions 0 and 0.25.
					startPos = position;
					memberLength = current.Length.Value;
				}

				// Casting Load to double throws when it has no value, so UpdateDataLoad must fill
				// every load before this runs.
				double nextPosition = dxList.Keys[i + 1];
				MemberLoadMerge next = dxList.Values[i + 1];

				// Skip segments of negligible length.
				if (position.IsEqual(nextPosition, 1e-10) || Math.Abs(nextPosition - position) < 0.001)
				{
					// Pairs closer than 0.001 apart are dropped, so a load is never built on a
					// near-zero span.
					continue;
				}

				// Add line load for current member.
				BuildLoadOnLine(lif, loadCase, (double)current.Load, (double)next.Load, current.Polyline, (position - startPos) / memberLength, (nextPosition - startPos) / memberLength);
			}
		}

		/// <summary>
		/// Updates load value from upper elements, where is value not present for some position.
		/// </summary>
		/// <param name="dxList">List of positions for the all dx.</param>
		public static void UpdateDataLoad(SortedList<double, MemberLoadMerge> dxList)
		{
			// Walks forward so that each filled entry becomes the known left point for the next
			// one, which requires the first entry to have a load.
			for (int i = 0; i < dxList.Keys.Count - 1; i++)
			{
				double dx = dxList.Keys[i];
				MemberLoadMerge current = dxList.Values[i];
				double nextDx = dxList.Keys[i + 1];
				MemberLoadMerge next = dxList.Values[i + 1];

				// Looks ahead for the first later entry that has a load; if none exists, this
				// entry stays without a load.
				if (!next.Load.HasValue)
				{
					for (int j = i + 2; j < dxList.Keys.Count; j++)
					{
						MemberLoadMerge other = dxList.Values[j];
						if (other.Load.HasValue)
						{
							// MathHelper.Interpolate receives the known left point, the known
							// right point and nextDx as the position to evaluate.
							double load = MathHelper.Interpolate(dx, current.Load.Value, dxList.Keys[j], other.Load.Value, nextDx);
							next.Load = load;
							break;
						}
					}
				}

				// Each entry without a polyline inherits the previous one, so it continues to load
				// the member that began before it.
				if (next.Polyline == null)
				{
					next.Polyline = current.Polyline;
				}
			}
		}

		/// <summary>
		/// A minimal section that holds only the material component, the characteristics, Id and
		/// Name; CrossSectionRotation reads 0, and any other member throws NotSupportedException,
		/// so code that consumes these sections must not touch anything else.
		/// </summary>
		[System.Diagnostics.DebuggerDisplay("{Name}")]
		private sealed class ProfileCrossSection : ICrossSection, ICloneable, IModelItem, IComparable
		{
			/// <summary>
			/// Wraps the material in a single component, which is all the section exposes through
			/// Components.
			/// </summary>
			public ProfileCrossSection(IMaterial material)
			{
				MaterialCssComponent component = new MaterialCssComponent { Material = material };
				Components = new CssComponentList();
				Components.Items.Add(component);
			}

			public Rect Bounds => throw new NotSupportedException();

			public ICssComponents Components { get; private set; }

			public Guid ContainerID => throw new NotSupportedException();

			public double CrossSectionRotation
			{
				get { return 0.0; }
				set { throw new NotSupportedException(); }
			}

			public CrossSectionType CrossSectionType
			{
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			public ICssCharacteristics CssCharact { get; set; }

			public ICssCuts Cuts => throw new NotSupportedException();

			public FabricationType Fabrication
			{
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			public IList<ICssFibre> Fibres
			{
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			public int Id { get; set; }

			public IList<ICssJoint> Joints
			{
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			public string MPRLName
			{
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			public Guid MprlTableID
			{
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			public string Name { get; set; }

			public int NumberOfPhases => throw new NotSupportedException();

			public bool RecalcCharacteristic
			{
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			public bool RecalculateJoints
			{
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			public IList<IComponentWeld> Welds
			{
				get { throw new NotSupportedException(); }
				set { throw new NotSupportedException(); }
			}

			public void ActualSelectedComponentEvent(int cssInx, int openingInx)
			{
				throw new NotSupportedException();
			}

			public void ActualSelectedJointEvent(int jointId)
			{
				throw new NotSupportedException();
			}

			public object Clone()
			{
				throw new NotSupportedException();
			}

			public int CompareTo(object obj)
			{
				throw new NotSupportedException();
			}

			public IRegions2D ConvertCompositeShapes()
			{
				throw new NotSupportedException();
			}

			public bool CopyTo(ICrossSection to)
			{
				throw new NotSupportedException();
			}

			public string ExtractUserName()
			{
				throw new NotSupportedException();
			}

			public void Modify()
			{
				throw new NotSupportedException();
			}

			public void NotifyAllChanges()
			{
				throw new NotSupportedException();
			}

			public void ShiftOrigin(double x, double y)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Carries only Material and Id; every other member throws.
			/// </summary>
			private class MaterialCssComponent : ICssComponent, IModelItem, IComparable, ICloneable
			{
				public MaterialAttribute Attribute => throw new NotSupportedException();

				public Guid ContainerID => throw new NotSupportedException();

				public ICssCharacteristics CssCharact
				{
					get { throw new NotSupportedException(); }
					set { throw new NotSupportedException(); }
				}

				public IRegion2D Geometry
				{
					get { throw new NotSupportedException(); }
					set { throw new NotSupportedException(); }
				}

				public int Id { get; set; }

				public IMaterial Material { get; set; }

				public int? MaterialId => throw new NotSupportedException();

				public string Name
				{
					get { throw new NotSupportedException(); }
					set { throw new NotSupportedException(); }
				}

				public int Phase
				{
					get { throw new NotSupportedException(); }
					set { throw new NotSupportedException(); }
				}

				public object Clone()
				{
					throw new NotSupportedException();
				}

				public int CompareTo(object obj)
				{
					throw new NotSupportedException();
				}

				public void Modify()
				{
					throw new NotSupportedException();
				}

				public void NotifyAllChanges()
				{
					throw new NotSupportedException();
				}

				public void SetParentElement(object parent)
				{
					throw new NotSupportedException();
				}
			}

			/// <summary>
			/// Items returns the list itself, so adding to Items adds directly to the component
			/// list.
			/// </summary>
			private class CssComponentList : List<ICssComponent>, ICssComponents
			{
				public IList<ICssComponent> Items => this;
			}
		}

		/// <summary>
		/// Plain property bag; only the values set by ApplyProfileChars are filled, and the rest
		/// stay 0, except Ip, which throws.
		/// </summary>
		[System.Diagnostics.DebuggerDisplay("{A}")]
		private sealed class ProfileCharacteristics : ICssCharacteristics
		{
			public double A { get; set; }

			public double Alpha { get; set; }

			public double Av1 { get; set; }

			public double Av2 { get; set; }

			public double C { get; set; }

			public double Cgx { get; set; }

			public double Cgy { get; set; }

			public double I1 { get; set; }

			public double I2 { get; set; }

			public double It { get; set; }

			public double Iw { get; set; }

			public double Ix { get; set; }

			public double Ixy { get; set; }

			public double Iy { get; set; }

			public double PaintingSurface { get; set; }

			public double Rg1 { get; set; }

			public double Rg2 { get; set; }

			public double Rgx { get; set; }

			public double Rgy { get; set; }

			public double Sx { get; set; }

			public double Sy { get; set; }

			public double Wel1 { get; set; }

			public double Wel2 { get; set; }

			public double Wpl1 { get; set; }

			public double Wpl2 { get; set; }

			public double x0 { get; set; }

			public double y0 { get; set; }

			public double Ip => throw new NotSupportedException();

			/// <summary>
			/// A true flag picks the same Ix and Iy slots as StiffnessesType.Effective, and false
			/// picks the Gross slots.
			/// </summary>
			public void ApplyProfileChars(ProfileChars profile, bool effective)
			{
				// Area comes from the same table slot whatever stiffness is chosen, so only the
				// bending values change.
				A = profile.Values[12];
				if (effective)
				{
					Ix = profile.Values[16];
					Iy = profile.Values[27];
				}
				else
				{
					Ix = profile.Values[0];
					Iy = profile.Values[1];
				}
				It = profile.Values[3];
				Iw = profile.Values[2];
				// Av2 is the product of two table values, and I1 always mirrors the chosen Ix.
				Av2 = profile.Values[6] * profile.Values[11];
				I1 = Ix;
			}

			public void ApplyProfileChars(ProfileChars profile, StiffnessesType stiffnessesType)
			{
				A = profile.Values[12];
				// Reduced shares Iy with Effective and differs only in its Ix slot; a value
				// outside these three cases leaves Ix, Iy and I1 at 0.
				switch (stiffnessesType)
				{
					case StiffnessesType.Gross:
						Ix = profile.Values[0];
						Iy = profile.Values[1];
						break;
					case StiffnessesType.Effective:
						Ix = profile.Values[16];
						Iy = profile.Values[27];
						break;
					case StiffnessesType.Reduced:
						Ix = profile.Values[21];
						Iy = profile.Values[27];
						break;
				}
				It = profile.Values[3];
				Iw = profile.Values[2];
				Av2 = profile.Values[6] * profile.Values[11];
				I1 = Ix;
			}
		}

		/// <summary>
		/// Compare values with small deviance.
		/// </summary>
		public class ComparerDouble : IComparer<double>
		{
			/// <summary>
			/// Treats values within 5e-06 of each other, by IsEqual, as equal; otherwise it uses
			/// ordinary ordering.
			/// </summary>
			public int Compare(double x1, double x2)
			{
				if (x1.IsEqual(x2, 5e-06))
				{
					return 0;
				}
				if (x1 < x2)
				{
					return -1;
				}
				return 1;
			}
		}

		/// <summary>
		/// Load and position data.
		/// </summary>
		[System.Diagnostics.DebuggerDisplay("Load {Load}, Polyline {Polyline}")]
		public class MemberLoadMerge
		{
			/// <summary>
			/// Associated with member.
			/// PolyLine could be null.
			/// </summary>
			public IPolyLine3D Polyline { get; set; }

			/// <summary>
			/// Associated length.
			/// </summary>
			public double? Length { get; set; }

			/// <summary>
			/// Associated with load.
			/// Load could be null.
			/// </summary>
			public double? Load { get; set; }

			/// <summary>
			/// Is true if is associated with begin of the member.
			/// </summary>
			public bool Start { get; internal set; }
		}
	}
}
