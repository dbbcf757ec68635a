/*
 * Holds two nested helpers for the universal module controller: GroupOfProfilesDepth, a settable
 * bag holding a group name, a list of profile-depth strings and a Min/Max pair, and DelegateCache,
 * a set of one-line accessors and predicates over calculation data. Each DelegateCache method
 * reads a single field or runs one comparison on a SectionForces3D, MemberData,
 * MemberImportantPoint, BeamChecks, LoadCaseCalc, ZoneData or profile dictionary entry. That makes
 * them fit for use as selectors, filters and pairwise equality tests. The public static Func
 * fields have matching signatures and are shared by every instance. Many methods return the same
 * value under different names, so choosing one or another gives identical results.
 */
using System;
using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;

namespace Pelvilor.CalcController.Universal
{
	public partial class UniversalModuleController : CalculationController
	{
		public partial class GroupOfProfilesDepth
		{
			/// <summary>
			/// Starts as an empty list, so ProfileDepths is not null unless a caller assigns null
			/// through the setter, which replaces the reference without copying.
			/// </summary>
			private IList<string> profileDepthList = new List<string>();

			/// <summary>
			/// Leaves every value at its default except the list, which the field initializer has
			/// already created.
			/// </summary>
			public GroupOfProfilesDepth()
			{
			}

			/// <summary>
			/// Reads and writes groupName directly with no check, so null or empty names are stored
			/// as given.
			/// </summary>
			public string Name
			{
				get { return groupName; }
				set { groupName = value; }
			}

			/// <summary>
			/// Hands out the live list, so a caller adding or removing entries changes this group's
			/// contents.
			/// </summary>
			public IList<string> ProfileDepths
			{
				get { return profileDepthList; }
				set { profileDepthList = value; }
			}

			/// <summary>
			/// Min and Max are set independently; nothing here keeps Min at or below Max.
			/// </summary>
			public double Min
			{
				get { return minValue; }
				set { minValue = value; }
			}

			public double Max
			{
				get { return maxValue; }
				set { maxValue = value; }
			}
		}

		[Serializable]
		internal sealed partial class DelegateCache
		{
			/// <summary>
			/// Each static field is shared across all instances and starts as null, so invoking one
			/// before it has been assigned throws NullReferenceException. Their types mirror the
			/// instance methods below; for example, SectionNxSelector has the shape of GetNx.
			/// </summary>
			public static Func<MemberData, int> MemberLevelSelector;
			public static Func<SectionForces3D, double> SectionNxSelector;
			public static Func<SectionForces3D, double> SectionVySelector;
			public static Func<SectionForces3D, double> SectionVzSelector;
			public static Func<SectionForces3D, double> SectionMySelector;
			public static Func<SectionForces3D, double> SectionMzSelector;
			public static Func<SectionForces3D, double> SectionWySelector;
			public static Func<SectionForces3D, double> SectionWzSelector;
			public static Func<SectionForces3D, bool> SectionFlagFilter1;
			public static Func<SectionForces3D, double> SectionValueSelector1;
			public static Func<SectionForces3D, double> SectionValueSelector2;
			public static Func<SectionForces3D, double> SectionValueSelector3;
			public static Func<SectionForces3D, bool> SectionFlagFilter2;
			public static Func<SectionForces3D, bool> SectionFlagFilter3;
			public static Func<ProfileMemberWeight, double> ProfileWeightSelector;
			public static Func<MemberData, int> MemberIdSelector1;
			/// <summary>
			/// Two-argument bool delegates such as this one have the shape of the pairwise tests
			/// HasSameBeginPos and HasSameSectionId.
			/// </summary>
			public static Func<MemberImportantPoint, MemberImportantPoint, bool> ImportantPointSamePosition;
			public static Func<MemberImportantPoint, bool> ImportantPointFilter1;
			public static Func<LoadCaseCalc, bool> LoadCaseFilter1;
			public static Func<SectionForces3D, bool> SectionFlagFilter4;
			public static Func<SectionForces3D, SectionForces3D, bool> SectionPairComparer1;
			public static Func<SectionForces3D, double?> SectionNullableSelector1;
			public static Func<SectionForces3D, bool> SectionFlagFilter5;
			public static Func<SectionForces3D, double?> SectionNullableSelector2;
			public static Func<SectionForces3D, double?> SectionNullableSelector3;
			public static Func<SectionForces3D, double> SectionValueSelector4;
			public static Func<SectionForces3D, double> SectionValueSelector5;
			public static Func<SectionForces3D, double> SectionValueSelector6;
			public static Func<SectionForces3D, double> SectionValueSelector7;
			public static Func<MemberImportantPoint, MemberImportantPoint, bool> ImportantPointPairComparer;
			public static Func<MemberImportantPoint, bool> ImportantPointFilter2;
			public static Func<MemberImportantPoint, double> ImportantPointValueSelector;
			public static Func<SectionForces3D, double> SectionValueSelector8;
			public static Func<SectionForces3D, double> SectionValueSelector9;
			public static Func<SectionForces3D, double> SectionValueSelector10;
			public static Func<SectionForces3D, double> SectionValueSelector11;
			public static Func<MemberData, int> MemberIdSelector2;
			public static Func<MemberImportantPoint, bool> ImportantPointFilter3;
			public static Func<MemberImportantPoint, bool> ImportantPointFilter4;
			public static Func<MemberData, int> MemberIdSelector3;
			public static Func<MemberData, int> MemberIdSelector4;
			public static Func<BeamChecks, bool> BeamChecksFilter1;
			public static Func<BeamChecks, bool> BeamChecksFilter2;
			public static Func<BeamChecks, bool> BeamChecksFilter3;
			public static Func<MemberData, int> MemberIdSelector5;
			public static Func<SectionForces3D, double> SectionValueSelector12;
			public static Func<SectionForces3D, double> SectionValueSelector13;
			public static Func<SectionForces3D, double> SectionValueSelector14;
			public static Func<SectionForces3D, bool> SectionFlagFilter6;
			public static Func<SectionForces3D, double> SectionValueSelector15;
			public static Func<SectionForces3D, bool> SectionFlagFilter7;
			public static Func<LoadCaseCalc, bool> LoadCaseFilter2;
			public static Func<SectionForces3D, bool> SectionFlagFilter8;
			public static Func<SectionForces3D, SectionForces3D, bool> SectionPairComparer2;
			public static Func<SectionForces3D, bool> SectionFlagFilter9;
			public static Func<SectionForces3D, double> SectionValueSelector16;
			public static Func<ZoneData, double> ZoneDistanceSelector1;
			public static Func<ZoneData, double> ZoneDistanceSelector2;
			public static Func<MemberData, int> MemberIdSelector6;
			public static Func<MemberData, int> MemberIdSelector7;
			public static Func<MemberData, int> MemberIdSelector8;
			/// <summary>
			/// Takes a string-keyed dictionary entry, the shape of GetProfileCharSix and
			/// GetProfileChars, which ignore the key.
			/// </summary>
			public static Func<KeyValuePair<string, ProfileChars>, double> ProfileCharSelector1;
			public static Func<MemberData, int> MemberIdSelector9;
			public static Func<KeyValuePair<string, ProfileChars>, ProfileChars> ProfileCharsSelector;
			public static Func<KeyValuePair<string, ProfileChars>, double> ProfileCharSelector2;
			public static Func<MemberData, int> MemberIdSelector10;
			public static Func<string, string> NameTransform;

			/// <summary>
			/// Created once when the type initializes; the instance methods read no instance state,
			/// so this one object can serve every caller.
			/// </summary>
			public static readonly DelegateCache DefaultInstance = new DelegateCache();

			public DelegateCache()
			{
			}

			/// <summary>
			/// Like most accessors here, it dereferences its argument without a null check, so a
			/// null member throws NullReferenceException.
			/// </summary>
			internal int GetLevelOfCalculation(MemberData member)
			{
				return member.LevelOfCalculation;
			}

			internal double GetNx(SectionForces3D section)
			{
				return section.Nx;
			}

			internal double GetVy(SectionForces3D section)
			{
				return section.Vy;
			}

			internal double GetVz(SectionForces3D section)
			{
				return section.Vz;
			}

			internal double GetMy(SectionForces3D section)
			{
				return section.My;
			}

			internal double GetMz(SectionForces3D section)
			{
				return section.Mz;
			}

			internal double GetWy(SectionForces3D section)
			{
				return section.Wy;
			}

			internal double GetWz(SectionForces3D section)
			{
				return section.Wz;
			}

			/// <summary>
			/// Returns the CheckSection flag, so used as a filter it keeps only sections marked for
			/// checking.
			/// </summary>
			internal bool IsSectionChecked(SectionForces3D section)
			{
				return section.CheckSection;
			}

			/// <summary>
			/// Returns exactly what GetVz returns; the numbered duplicates throughout this class
			/// are interchangeable.
			/// </summary>
			internal double GetVz2(SectionForces3D section)
			{
				return section.Vz;
			}

			internal double GetMy2(SectionForces3D section)
			{
				return section.My;
			}

			internal double GetWz2(SectionForces3D section)
			{
				return section.Wz;
			}

			internal bool IsSectionChecked2(SectionForces3D section)
			{
				return section.CheckSection;
			}

			internal bool IsSectionChecked3(SectionForces3D section)
			{
				return section.CheckSection;
			}

			internal double GetProfileWeight(ProfileMemberWeight weight)
			{
				return weight.SumWeight;
			}

			internal int GetMemberId(MemberData member)
			{
				return member.Id;
			}

			/// <summary>
			/// Compares BeginPos with exact equality, so positions that differ only by rounding,
			/// such as 0.1 + 0.2 against 0.3, count as different.
			/// </summary>
			internal bool HasSameBeginPos(MemberImportantPoint first, MemberImportantPoint second)
			{
				return first.BeginPos == second.BeginPos;
			}

			/// <summary>
			/// Negates AdditionalPoint(), so points reporting true there are dropped when this is
			/// used as a filter.
			/// </summary>
			internal bool IsNotAdditionalPoint(MemberImportantPoint point)
			{
				return !point.AdditionalPoint();
			}

			/// <summary>
			/// True only when TypeOfLoadCase is Permanent; every other load case type gives false.
			/// </summary>
			internal bool IsDefaultLoadCase(LoadCaseCalc loadCase)
			{
				return loadCase.TypeOfLoadCase == TypeOfLoadCase.Permanent;
			}

			/// <summary>
			/// Unlike the accessors, it accepts null and returns false for it.
			/// </summary>
			internal bool HasSection(SectionForces3D section)
			{
				return section != null;
			}

			/// <summary>
			/// Uses null-conditional access, so two null sections compare equal (null == null), a
			/// null against a non-null section gives false, and neither case throws.
			/// </summary>
			internal bool HasSameSectionId(SectionForces3D first, SectionForces3D second)
			{
				return first?.SectionId == second?.SectionId;
			}

			/// <summary>
			/// Yields null for a null section instead of throwing, which lets it feed operations
			/// over nullable values.
			/// </summary>
			internal double? GetSectionIdOrNull(SectionForces3D section)
			{
				return section?.SectionId;
			}

			/// <summary>
			/// Passes SectionId, 0 and 1e-10 to MemberDataHelper.IsEqualD rather than using ==; it
			/// dereferences section, so null throws.
			/// </summary>
			internal bool IsSectionIdZero(SectionForces3D section)
			{
				return MemberDataHelper.IsEqualD(section.SectionId, 0d, 1e-10);
			}

			internal double? GetSectionIdOptional(SectionForces3D section)
			{
				return section?.SectionId;
			}

			internal double? GetSectionIdOrNull2(SectionForces3D section)
			{
				return section?.SectionId;
			}

			/// <summary>
			/// Returns the magnitude of Vz, discarding its sign: a Vz of -3.5 and one of 3.5 both
			/// give 3.5.
			/// </summary>
			internal double GetAbsVz(SectionForces3D section)
			{
				return Math.Abs(section.Vz);
			}

			internal double GetAbsVz2(SectionForces3D section)
			{
				return Math.Abs(section.Vz);
			}

			internal double GetAbsVz3(SectionForces3D section)
			{
				return Math.Abs(section.Vz);
			}

			internal double GetAbsVz4(SectionForces3D section)
			{
				return Math.Abs(section.Vz);
			}

			internal bool HasSameBeginPos2(MemberImportantPoint first, MemberImportantPoint second)
			{
				return first.BeginPos == second.BeginPos;
			}

			/// <summary>
			/// True when FromPointForces is false, so as a filter it keeps points that did not come
			/// from point forces.
			/// </summary>
			internal bool HasNoPointForces(MemberImportantPoint point)
			{
				return !point.FromPointForces;
			}

			internal double GetBeginPos(MemberImportantPoint point)
			{
				return point.BeginPos;
			}

			internal double GetNx2(SectionForces3D section)
			{
				return section.Nx;
			}

			internal double GetMy3(SectionForces3D section)
			{
				return section.My;
			}

			internal double GetMz2(SectionForces3D section)
			{
				return section.Mz;
			}

			internal double GetVz5(SectionForces3D section)
			{
				return section.Vz;
			}

			internal int GetLevelOfCalculation2(MemberData member)
			{
				return member.LevelOfCalculation;
			}

			internal bool IsNotAdditionalPoint2(MemberImportantPoint point)
			{
				return !point.AdditionalPoint();
			}

			internal bool IsNotAdditionalPoint3(MemberImportantPoint point)
			{
				return !point.AdditionalPoint();
			}

			internal int GetMemberId2(MemberData member)
			{
				return member.Id;
			}

			internal int GetMemberId3(MemberData member)
			{
				return member.Id;
			}

			/// <summary>
			/// Returns true when Status is false.
			/// </summary>
			internal bool IsNotExcluded(BeamChecks checks)
			{
				return !checks.Status;
			}

			/// <summary>
			/// When Status is true it returns false without touching ProfileResult. When Status is
			/// false it reads ProfileResult[0], so that list must hold at least one entry. It then
			/// compares Check strictly against 1.03: a Check of 1.02 or 1.03 gives false and 1.05
			/// gives true.
			/// </summary>
			internal bool HasFailingCheck(BeamChecks checks)
			{
				if (!checks.Status)
				{
					return checks.ProfileResult[0].Check > 1.03;
				}
				return false;
			}

			/// <summary>
			/// Same logic and threshold as HasFailingCheck, with the same requirement on
			/// ProfileResult.
			/// </summary>
			internal bool HasFailingCheck2(BeamChecks checks)
			{
				if (!checks.Status)
				{
					return checks.ProfileResult[0].Check > 1.03;
				}
				return false;
			}

			internal int GetMemberId4(MemberData member)
			{
				return member.Id;
			}

			internal double GetSectionId(SectionForces3D section)
			{
				return section.SectionId;
			}

			internal double GetMy4(SectionForces3D section)
			{
				return section.My;
			}

			internal double GetMz3(SectionForces3D section)
			{
				return section.Mz;
			}

			internal bool IsSectionChecked4(SectionForces3D section)
			{
				return section.CheckSection;
			}

			internal double GetMy5(SectionForces3D section)
			{
				return section.My;
			}

			internal bool IsSectionChecked5(SectionForces3D section)
			{
				return section.CheckSection;
			}

			internal bool IsDefaultLoadCase2(LoadCaseCalc loadCase)
			{
				return loadCase.TypeOfLoadCase == TypeOfLoadCase.Permanent;
			}

			internal bool HasSection2(SectionForces3D section)
			{
				return section != null;
			}

			/// <summary>
			/// Unlike HasSameSectionId, it dereferences both arguments, so a null on either side
			/// throws instead of comparing.
			/// </summary>
			internal bool HasSameSectionId2(SectionForces3D first, SectionForces3D second)
			{
				return first.SectionId == second.SectionId;
			}

			/// <summary>
			/// True when ConnectionSection is false, so as a filter it keeps non-connection
			/// sections.
			/// </summary>
			internal bool IsNotConnectionSection(SectionForces3D section)
			{
				return !section.ConnectionSection;
			}

			internal double GetSectionId2(SectionForces3D section)
			{
				return section.SectionId;
			}

			/// <summary>
			/// Returns Distance unchanged; GetZoneDistance2 returns the same value.
			/// </summary>
			internal double GetZoneDistance(ZoneData zone)
			{
				return zone.Distance;
			}

			internal double GetZoneDistance2(ZoneData zone)
			{
				return zone.Distance;
			}

			internal int GetLevelOfCalculation3(MemberData member)
			{
				return member.LevelOfCalculation;
			}

			internal int GetLevelOfCalculation4(MemberData member)
			{
				return member.LevelOfCalculation;
			}

			internal int GetMemberId5(MemberData member)
			{
				return member.Id;
			}

			/// <summary>
			/// Reads the Height entry through the ProfileChars indexer of the pair's value; the
			/// string key plays no part in the result.
			/// </summary>
			internal double GetProfileCharSix(KeyValuePair<string, ProfileChars> pair)
			{
				return pair.Value[ProfileChar.Height];
			}

			internal int GetLevelOfCalculation5(MemberData member)
			{
				return member.LevelOfCalculation;
			}

			/// <summary>
			/// Returns the ProfileChars from the dictionary entry, dropping the key.
			/// </summary>
			internal ProfileChars GetProfileChars(KeyValuePair<string, ProfileChars> pair)
			{
				return pair.Value;
			}

			internal double GetProfileCharSix2(KeyValuePair<string, ProfileChars> pair)
			{
				return pair.Value[ProfileChar.Height];
			}

			internal int GetLevelOfCalculation6(MemberData member)
			{
				return member.LevelOfCalculation;
			}
		}
	}
}
