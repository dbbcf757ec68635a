/*
 * Keeps, for a 3D member, the section index at which each Vz, Mz and Wz minimum and maximum
 * occurred, with -1 meaning none, and later turns those indices back into SectionForces3D entries.
 * The constructor takes the indices from an existing CombinationResultsExtremeSectionForces, and
 * Init looks them up in a results list after the base class has filled its own slots.
 * AddSectionForces refills the six Vz, Mz and Wz slots through the inherited helper after the base
 * call. SumWithCoeff combines each extreme in resultC with its counterpart in resultSW using
 * coeff. It then divides the Wz component, and for most extremes also Wy, by E * Idefl in place.
 */
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common.Results;
using System;
using System.Collections.Generic;

namespace Pelvilor.CalcController.Universal
{
	/// <summary>
	/// Extrémní stavy 
	/// </summary>
	public class CombinationResultsExtremeIndex3D : CombinationResultsExtremeIndex
	{
		/// <summary>
		/// Every index starts at -1, the sentinel that Init tests with &gt;= 0 to mean that no
		/// section was recorded for that extreme.
		/// </summary>
		internal int minVz { get; set; } = -1;
		internal int maxVz { get; set; } = -1;
		internal int minMz { get; set; } = -1;
		internal int maxMz { get; set; } = -1;
		internal int minWz { get; set; } = -1;
		internal int maxWz { get; set; } = -1;
		/// <summary>
		/// Init reads minRVy and maxRVy into MinVy and MaxVy. The constructor does not set them, so
		/// unless they are assigned through their internal setters they stay -1 and Init leaves
		/// those two slots untouched.
		/// </summary>
		internal int minRVy { get; set; } = -1;
		internal int maxRVy { get; set; } = -1;
		internal int minMx { get; set; } = -1;
		internal int maxMx { get; set; } = -1;

		public CombinationResultsExtremeIndex3D(
			CombinationResultsExtremeSectionForces resultC)
			: base(resultC)
		{
			// Only non-null extremes replace the -1 default. For example, a null MinVz leaves
			// minVz at -1, so Init later skips that slot instead of indexing the list.
			if (resultC.MinVz != null)
			{
				this.minVz = resultC.MinVz.SectionIndex;
			}

			if (resultC.MaxVz != null)
			{
				this.maxVz = resultC.MaxVz.SectionIndex;
			}

			if (resultC.MinMz != null)
			{
				this.minMz = resultC.MinMz.SectionIndex;
			}

			if (resultC.MaxMz != null)
			{
				this.maxMz = resultC.MaxMz.SectionIndex;
			}

			if (resultC.MinWz != null)
			{
				this.minWz = resultC.MinWz.SectionIndex;
			}

			if (resultC.MaxWz != null)
			{
				this.maxWz = resultC.MaxWz.SectionIndex;
			}
		}

		/// <summary>
		/// Each call hands back a new, empty container through the out parameter rather than
		/// reusing one.
		/// </summary>
		public override void InitSectionForces(out CombinationResultsExtremeSectionForces resultSW)
		{
			resultSW = new CombinationResultsExtremeSectionForces();
		}

		public override void Init(ref CombinationResultsExtremeSectionForces resultC, IList<SectionForces3D> results)
		{
			// The base class fills its own extremes first, and the lookups below then add the Vy,
			// Vz, Mz and Wz slots on top.
			base.Init(ref resultC, results);

			// Example: with minRVy = 2, MinVy becomes results[2]. A stored index at or beyond
			// results.Count makes the list indexer throw, so every recorded index must fit the
			// list passed here.
			if (this.minRVy >= 0)
			{
				resultC.MinVy = results[this.minRVy];
			}

			if (this.maxRVy >= 0)
			{
				resultC.MaxVy = results[this.maxRVy];
			}

			if (this.minVz >= 0)
			{
				resultC.MinVz = results[this.minVz];
			}

			if (this.maxVz >= 0)
			{
				resultC.MaxVz = results[this.maxVz];
			}

			if (this.minMz >= 0)
			{
				resultC.MinMz = results[this.minMz];
			}

			if (this.maxMz >= 0)
			{
				resultC.MaxMz = results[this.maxMz];
			}

			if (this.minWz >= 0)
			{
				resultC.MinWz = results[this.minWz];
			}

			if (this.maxWz >= 0)
			{
				resultC.MaxWz = results[this.maxWz];
			}
		}

		public override void AddSectionForces(
			Func<double, SectionForces3D> f,
			Func<double, double> fuz,
			CombinationResultsExtremeSectionForces cresSectionForces,
			CombinationResultsExtremeSectionForces cresSectionForcesI2,
			LoadCaseCombiResults results)
		{
			// The base extremes are handled before the six Vz, Mz and Wz slots below, each of
			// which is rebuilt from its stored index.
			base.AddSectionForces(f, fuz, cresSectionForces, cresSectionForcesI2, results);

			// A null cresSectionForcesI2 selects the branch that passes null as the existing value
			// to the inherited helper. Otherwise the value already held in the matching slot of
			// cresSectionForces is passed in. In both branches the helper's return value replaces
			// that slot, even when the stored index is -1.
			if (cresSectionForcesI2 == null)
			{
				// minVz
				cresSectionForces.MinVz = AddSectionForces(
					f,
					fuz,
					null,
					results,
					this.minVz);
				//// maxVz
				cresSectionForces.MaxVz = AddSectionForces(
					f,
					fuz,
					null,
					results,
					this.maxVz);
				//// minMz
				cresSectionForces.MinMz = AddSectionForces(
					f,
					fuz,
					null,
					results,
					this.minMz);
				//// maxMz
				cresSectionForces.MaxMz = AddSectionForces(
					f,
					fuz,
					null,
					results,
					this.maxMz);
				//// minWz
				cresSectionForces.MinWz = AddSectionForces(
					f,
					fuz,
					null,
					results,
					this.minWz);
				//// maxWz
				cresSectionForces.MaxWz = AddSectionForces(
					f,
					fuz,
					null,
					results,
					this.maxWz);
			}
			else
			{
				// minVz
				cresSectionForces.MinVz = AddSectionForces(
					f,
					fuz,
					cresSectionForces.MinVz,
					results,
					this.minVz);
				//// maxVz
				cresSectionForces.MaxVz = AddSectionForces(
					f,
					fuz,
					cresSectionForces.MaxVz,
					results,
					this.maxVz);
				//// minMz
				cresSectionForces.MinMz = AddSectionForces(
					f,
					fuz,
					cresSectionForces.MinMz,
					results,
					this.minMz);
				//// maxMz
				cresSectionForces.MaxMz = AddSectionForces(
					f,
					fuz,
					cresSectionForces.MaxMz,
					results,
					this.maxMz);
				//// minWz
				cresSectionForces.MinWz = AddSectionForces(
					f,
					fuz,
					cresSectionForces.MinWz,
					results,
					this.minWz);
				//// maxWz
				cresSectionForces.MaxWz = AddSectionForces(
					f,
					fuz,
					cresSectionForces.MaxWz,
					results,
					this.maxWz);
			}

		}

		public override void SumWithCoeff(
			CombinationResultsExtremeSectionForces resultC,
			CombinationResultsExtremeSectionForces resultSW,
			float coeff,
			double E, double Idefl)
		{
			// Every extreme follows two steps: the entry is combined with its resultSW counterpart
			// by coeff, then divided by E * Idefl. Example: Wz = 12 with E * Idefl = 4 leaves Wz =
			// 3. If the product is zero, the double division yields infinity or NaN.
			if (resultC.MinNx != null)
			{
				SectionForcesHelper.SumWithCoeff(resultC.MinNx, resultSW.MinNx, coeff);
			}

			// The division runs whenever resultC.MinNx exists, so calling SumWithCoeff twice on
			// the same resultC divides Wz twice. It must therefore run once per result set.
			if (resultC.MinNx != null)
			{
				resultC.MinNx.Wz /= E * Idefl;
			}

			if (resultC.MaxNx != null)
			{
				SectionForces3D r = SectionForcesHelper.SumWithCoeff(
					resultC.MaxNx,
					resultSW.MaxNx,
					coeff);
			}

			if (resultC.MaxNx != null)
			{
				resultC.MaxNx.Wz /= E * Idefl;
			}

			// MinNy.Wz is divided once, after the summation below, together with the self-weight part.
			if (resultC.MinNy != null)
			{
				SectionForces3D r = SectionForcesHelper.SumWithCoeff(
					resultC.MinNy,
					resultSW.MinNy,
					coeff);
			}

			if (resultC.MinNy != null)
			{
				resultC.MinNy.Wz /= E * Idefl;
			}

			if (resultC.MaxNy != null)
			{
				SectionForces3D r = SectionForcesHelper.SumWithCoeff(
					resultC.MaxNy,
					resultSW.MaxNy,
					coeff);
			}

			if (resultC.MaxNy != null)
			{
				resultC.MaxNy.Wz /= E * Idefl;
			}

			// For MaxNy both Wz and Wy are divided, whereas MinNx, MaxNx and MinNy have only Wz
			// divided.
			if (resultC.MaxNy != null)
			{
				resultC.MaxNy.Wy /= E * Idefl;
			}

			if (resultC.MinVx != null)
			{
				SectionForces3D r = SectionForcesHelper.SumWithCoeff(
					resultC.MinVx,
					resultSW.MinVx,
					coeff);
			}

			if (resultC.MinVx != null)
			{
				resultC.MinVx.Wz /= E * Idefl;
			}

			if (resultC.MinVx != null)
			{
				resultC.MinVx.Wy /= E * Idefl;
			}

			if (resultC.MaxVx != null)
			{
				SectionForces3D r = SectionForcesHelper.SumWithCoeff(
					resultC.MaxVx,
					resultSW.MaxVx,
					coeff);
			}

			if (resultC.MaxVx != null)
			{
				resultC.MaxVx.Wz /= E * Idefl;
			}

			if (resultC.MaxVx != null)
			{
				resultC.MaxVx.Wy /= E * Idefl;
			}

			if (resultC.MinVy != null)
			{
				SectionForcesHelper.SumWithCoeff(
					resultC.MinVy,
					resultSW.MinVy,
					coeff);
			}

			if (resultC.MinVy != null)
			{
				resultC.MinVy.Wz /= E * Idefl;
			}

			if (resultC.MinVy != null)
			{
				resultC.MinVy.Wy /= E * Idefl;
			}

			if (resultC.MaxVy != null)
			{
				SectionForces3D r = SectionForcesHelper.SumWithCoeff(
					resultC.MaxVy,
					resultSW.MaxVy,
					coeff);
			}

			if (resultC.MaxVy != null)
			{
				resultC.MaxVy.Wz /= E * Idefl;
			}

			if (resultC.MaxVy != null)
			{
				resultC.MaxVy.Wy /= E * Idefl;
			}

			// resultC.MaxWz
			if (resultC.MaxWz != null)
			{
				SectionForces3D r = SectionForcesHelper.SumWithCoeff(
					resultC.MaxWz,
					resultSW.MaxWz,
					coeff);
			}

			// For MaxWz only Wz is divided, while MinWz below also has Wy divided.
			if (resultC.MaxWz != null)
			{
				resultC.MaxWz.Wz /= E * Idefl;
			}

			// resultC.MinWz
			if (resultC.MinWz != null)
			{
				SectionForces3D r = SectionForcesHelper.SumWithCoeff(
					resultC.MinWz,
					resultSW.MinWz,
					coeff);
			}

			if (resultC.MinWz != null)
			{
				resultC.MinWz.Wz /= E * Idefl;
			}

			if (resultC.MinWz != null)
			{
				resultC.MinWz.Wy /= E * Idefl;
			}

			// From here on, combining also requires a non-null counterpart in resultSW. A missing
			// one skips only the summation, and the division below still applies to resultC.
			if (resultC.MinVz != null)
			{
				if (resultSW.MinVz != null)
				{
					SectionForcesHelper.SumWithCoeff(
						resultC.MinVz,
						resultSW.MinVz,
						coeff);
				}
			}

			if (resultC.MinVz != null)
			{
				resultC.MinVz.Wz /= E * Idefl;
			}

			if (resultC.MinVz != null)
			{
				resultC.MinVz.Wy /= E * Idefl;
			}

			if (resultC.MaxVz != null)
			{
				if (resultSW.MaxVz != null)
				{
					SectionForces3D r = SectionForcesHelper.SumWithCoeff(
						resultC.MaxVz,
						resultSW.MaxVz,
						coeff);
				}
			}

			if (resultC.MaxVz != null)
			{
				resultC.MaxVz.Wz /= E * Idefl;
			}

			if (resultC.MaxVz != null)
			{
				resultC.MaxVz.Wy /= E * Idefl;
			}

			// resultC.MinMz
			if (resultC.MinMz != null && resultSW.MinMz != null)
			{
				SectionForces3D r = SectionForcesHelper.SumWithCoeff(
					resultC.MinMz,
					resultSW.MinMz,
					coeff);
			}

			if (resultC.MinMz != null)
			{
				resultC.MinMz.Wz /= E * Idefl;
			}

			if (resultC.MinMz != null)
			{
				resultC.MinMz.Wy /= E * Idefl;
			}

			// resultC.MaxMz
			if (resultC.MaxMz != null)
			{
				if (resultSW.MaxMz != null)
				{
					SectionForces3D r = SectionForcesHelper.SumWithCoeff(
						resultC.MaxMz,
						resultSW.MaxMz,
						coeff);
				}
			}

			if (resultC.MaxMz != null)
			{
				resultC.MaxMz.Wz /= E * Idefl;
			}

			if (resultC.MaxMz != null)
			{
				resultC.MaxMz.Wy /= E * Idefl;
			}

			// Components are paired by position, so resultSW.ExtremeVectorComponents needs at
			// least as many entries as resultC's list, or the indexer throws. Every component has
			// both Wz and Wy divided after its summation.
			for (int i = 0; i < resultC.ExtremeVectorComponents.Count; i++)
			{
				SectionForces3D resultC1 = resultC.ExtremeVectorComponents[i];
				SectionForces3D r = SectionForcesHelper.SumWithCoeff(
					resultC1,
					resultSW.ExtremeVectorComponents[i],
					coeff);

				resultC1.Wz = resultC1.Wz / (E * Idefl);
				resultC1.Wy = resultC1.Wy / (E * Idefl);
			}
		}
	}
}
