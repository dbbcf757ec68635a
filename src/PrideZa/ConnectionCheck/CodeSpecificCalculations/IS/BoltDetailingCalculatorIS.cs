/*
 * Adds a grip length check to the generic bolt detailing checks. After the base checks run, the
 * bolt's grip length is compared with a maximum equal to the constraints' grip length coefficient
 * times the nominal bolt diameter. One detailing check is appended when that maximum is exceeded.
 */
using CI;
using CI.Connections.Data.Detailing;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.Detailing.Data;
using PrideZa.ConnectionCheck.Detailing;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.IS
{
	public class BoltDetailingCalculatorIS : BoltDetailingCalculator
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BoltDetailingCalculatorIS"/> class.
		/// </summary>
		/// <param name="currentConnector">Current connector.</param>
		/// <param name="boltDetailingData">Bolt detailing data.</param>
		/// <param name="boltDetailingConstraints">Bolt detailing constraints.</param>
		/// <param name="baseCheckResData">Base check result data.</param>
		/// <param name="boltDetailingChecks">Bolt detailing checks.</param>
		public BoltDetailingCalculatorIS(IConnector currentConnector, IBoltDetailingData boltDetailingData, IBoltDetailingConstraints boltDetailingConstraints, IBaseCheckResData baseCheckResData, IDetailingChecks boltDetailingChecks)
			: base(currentConnector, boltDetailingData, boltDetailingConstraints, baseCheckResData, boltDetailingChecks)
		{
		}

		/// <inheritdoc />
		public override void ExecuteChecks()
		{
			base.ExecuteChecks();

			this.CheckMaximumBoltGripLength();
		}

		private void CheckMaximumBoltGripLength()
		{
			// BoltDetailingData must implement IBoltDetailingDataIS; otherwise the cast yields
			// null and reading GripLength throws NullReferenceException.
			IBoltDetailingDataIS detailingDataIS = this.BoltDetailingData as IBoltDetailingDataIS;

			double gripLength = detailingDataIS!.GripLength;
			// Example: a coefficient of 8 and a diameter of 0.020 give 0.160. Of the constraints
			// in this document, only DetailingConstraintsIS returns this coefficient instead of
			// throwing.
			double maximalBoltGripLength = this.BoltDetailingConstraints.GetMaximumBoltGripLengthCoefficient() * this.CurrentConnector.Properties.Diameter;

			if (gripLength.IsGreater(maximalBoltGripLength, 1e-6))
			{
				this.DetailingChecks.AppendDetailingCheck((
					DetailingCheckHelper.CreateCheckBoltGripLengthTooBig(
						maximalBoltGripLength)));
			}
		}
	}
}
