/*
 * Computes roof snow loads: a uniform load from sk, Ce, Ct and a shape factor, and drift loads for
 * connected buildings, attics and multispan roofs. CalculatePerpendicularSituation first runs
 * CalculateParallelSituation and then spreads the drift over purlins. CalculateParallelSituation
 * dispatches on the combination type to CalculateMainCombination or CalculateAccidental_2. The
 * main combination scales loads by 1 or by the model's Cesl, while Accidental_2 applies no factor.
 * Each drift branch fills μ1, μ2, s1, s2 and Lc on a new SnowLoadResults, and most also set
 * ExDriftsData on the input model, so the model is written as well as read.
 */
using Pelvilor.ClimaLoads.Services;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Snow;
using static Pelvilor.ClimaLoads.ViewModels.Snow.SnowViewModel;

namespace Holders
{
	using System;

	/// <summary>
	/// Holds no fields, so one instance can serve any number of calculations; all inputs arrive
	/// through parameters and the SnowLoad model.
	/// </summary>
	internal class SnowCalculationService : ISnowCalculationService
	{
		public SnowCalculationService()
		{
			
		}

		/// <summary>
		/// Only Drifts_s1 is set, as µi·Ce·Ct·sk; µi=0.8, Ce=1, Ct=1 and sk=1000 give 800, and
		/// every other result field keeps its initial value.
		/// </summary>
		public SnowLoadResults CalculateUniformLoad(
			double sk, 
			double Ce, 
			double Ct, 
			double µi)
		{
			return new SnowLoadResults
			{
				Drifts_s1 = µi * Ce * Ct * sk
			};
		}


		/// <summary>
		/// Вычисление нагрузок для насыпей перпендикулярных к несущим конструкциям
		/// </summary>
		public SnowLoadResults CalculatePerpendicularSituation(SnowCombinationType snowCombinationType, SnowLoad dataModel, double LoadWidth, string propertyName)
		{
			// The drift values s1, s2 and Lc come from the parallel calculation, and the purlin
			// results are appended to that same object's PurlinsSnowResult list.
			SnowLoadResults snowLoad = CalculateParallelSituation(snowCombinationType, dataModel, propertyName);
			// i walks purlin positions starting at the first purlin, and a is half the load width.
			double i = dataModel.FirstPurlinDistance;
			double x = dataModel.FirstPurlinDistance;
			double a = LoadWidth / 2.0;
			int purlinIndex = 1;
			int purlinStepCount = 0;
			// Counts how many load-width steps from the first purlin reach or pass Drifts_Lc. With
			// FirstPurlinDistance=1, LoadWidth=2 and Lc=6, i takes the values 1, 3, 5 and 7, so
			// the count is 3. If Lc is at or before the first purlin, the count is 0.
			while (i < snowLoad.Drifts_Lc)
			{
				purlinStepCount++;
				i += LoadWidth;
			}
			// Reset so the second pass visits the same positions again.
			i = dataModel.FirstPurlinDistance;
			// Runs count+1 times, so the first position at or beyond Lc is included too; the
			// example above yields purlins at 1, 3, 5 and 7, and a count of 0 still yields one
			// purlin.
			for (int j = 0; j < purlinStepCount + 1; j++)
			{
				// Passes the points (0, Drifts_s2) and (Drifts_Lc, Drifts_s1) with the purlin
				// position i, so the load is taken between s2 at position 0 and s1 at Lc.
				double driftLoad = MathHelper.Interpolate(0.0, snowLoad.Drifts_s2, snowLoad.Drifts_Lc, snowLoad.Drifts_s1, i);
				// si_2 is the load times the width the purlin carries; in the example the first
				// purlin takes FirstPurlinDistance + LoadWidth/2 = 2.
				PurlinSnowResult purlinResult = new PurlinSnowResult
				{
					Distance = x + a,
					Index = purlinIndex,
					si_1 = driftLoad,
					si_2 = driftLoad * (x + a)
				};
				// After the first purlin x becomes a, so every later Distance is a + a, one full
				// LoadWidth.
				x = a;
				snowLoad.PurlinsSnowResult.Add(purlinResult);
				purlinIndex++;
				i += LoadWidth;
			}
			return snowLoad;
		}

		/// <summary>
		/// Вычисление параллельной ситуации по прочности и прогибост несущих элементов
		/// </summary>
		/// <param name="snowCombinationType">основное или особое сочетание</param>
		/// <param name="dataModel">Параметры нагрузки</param>
		/// <param name="propertyName">Название параметра при изменении которого, думаем ч выводить ошибки или нет.</param>
		public SnowLoadResults CalculateParallelSituation(SnowCombinationType snowCombinationType, SnowLoad dataModel, string propertyName)
		{
           // Permanent passes a factor of 1 and Accidental_1 passes the model's Cesl; Accidental_2
           // follows its own rules, and any other value returns null.
           switch (snowCombinationType)
            {
			   case SnowCombinationType.Permanent:
				return CalculateMainCombination(1, dataModel, propertyName);
                case SnowCombinationType.Accidental_1:
				return CalculateMainCombination(dataModel.Cesl, dataModel, propertyName);
                case SnowCombinationType.Accidental_2:
                return CalculateAccidental_2(dataModel, propertyName);
                default:
                    return null;
            }
		}

		/// <summary>
		/// γf scales every s1 and s2 produced here. Each situation is a separate if on the same
		/// DiftsSituation value, so at most one runs; any other situation returns an empty result.
		/// </summary>
		private SnowLoadResults CalculateMainCombination(double γf, SnowLoad dataModel, string propertyName)
        {
            SnowLoadResults snowLoad = new SnowLoadResults();
            // RoofAngle is converted from radians to degrees, the unit of the 15° checks below.
            double roofAngle = dataModel.RoofAngle * 180.0 / Math.PI;
            // min is the lower clamp for widthPart and also the base of the multispan valley
            // coefficient.
            double min = 0.8
               ;
            double upperLimit = 4;
            // Only CountryCode.At narrows the upper clamp by region: regions 1–4 give 2, 5–6 give
            // 3 and 7–8 give 4. Other regions and countries keep 4.
            if (dataModel.CountryCode == CountryCode.At)
            {
                switch (dataModel.Region)
				{
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        upperLimit = 2.0;
                        break;
                    case 5:
                    case 6:
                        upperLimit = 3.0;
                        break;
                    case 7:
                    case 8:
                        upperLimit = 4.0;
                        break;
                }
            }
            if (dataModel.DiftsSituation == DiftsSituation.ConnectedBulding)
            {
                // Lc is 2·HeightOfStructure held within 5..15, so h=4 gives 8 and h=10 gives 15.
                // When the roof type itself changed, the earlier Lc is reused, and with no earlier
                // results Lc keeps its initial value.
                if (propertyName != Strings.SelectedRoofType)
                {
                    snowLoad.Drifts_Lc = MathHelper.GetFromInterval(5.0, 2.0 * dataModel.HeightOfStructure, 15.0);
                }
                else if (dataModel.SnowLoadResults != null)
                {
                    snowLoad.Drifts_Lc = dataModel.SnowLoadResults.Drifts_Lc;
                }
                double slopePart = 0.0;
                double widthPart = 0.0;
                // Roof types other than these three set only Lc, leaving μ, s and ExDriftsData
                // untouched.
                switch (dataModel.SelectedRoofType)
                {
                    case RoofTypes.Monopich:
                        // Roofs steeper than 15° add a slope term 0.8·b1/Lc; b1=10 and Lc=8 give
                        // 1, so μ2 becomes 1 + widthPart.
                        if (roofAngle > 15.0)
                        {
                            slopePart = 0.8 * dataModel.Width_b1 / snowLoad.Drifts_Lc;
                        }
                        // Sk is stored in thousandths, so Sk/1000 is the unit the height ratio
                        // expects. With b1=10, b2=6, h=2 and Sk=1000 both terms are 4, which is
                        // then held within min..upperLimit.
                        widthPart = Math.Min((dataModel.Width_b1 + dataModel.Width_b2) / (2.0 * dataModel.HeightOfStructure), (2.0 * dataModel.HeightOfStructure / (dataModel.Sk / 1000.0)));
                        widthPart = MathHelper.GetFromInterval(min, widthPart, upperLimit);
                        snowLoad.Drifts_μ1 = 0.8;
                        // μ2 is kept at or above μ1's 0.8.
                        snowLoad.Drifts_μ2 = MathHelper.Max(0.8, slopePart + widthPart);
                        // s = μ·Ce·Ct·Sk·γf; μ1=0.8, Ce=Ct=1, Sk=1000 and γf=1 give s1 = 800.
                        snowLoad.Drifts_s1 = snowLoad.Drifts_μ1 * dataModel.Ce * dataModel.Ct * dataModel.Sk * γf;
                        snowLoad.Drifts_s2 = snowLoad.Drifts_μ2 * dataModel.Ce * dataModel.Ct * dataModel.Sk * γf;
                        dataModel.ExDriftsData = true;
                        break;
                    case RoofTypes.Duopich:
                        if (roofAngle > 15.0)
                        {
                            // Same as the mono-pitch case, except that the slope term uses
                            // WidthOfStructure_b1_s in place of Width_b1.
                            slopePart = 0.8 * dataModel.WidthOfStructure_b1_s / snowLoad.Drifts_Lc;
                        }
                        widthPart = Math.Min((dataModel.Width_b1 + dataModel.Width_b2) / (2.0 * dataModel.HeightOfStructure), (2.0 * dataModel.HeightOfStructure / (dataModel.Sk / 1000.0)));
                        widthPart = MathHelper.GetFromInterval(min, widthPart, upperLimit);
                        snowLoad.Drifts_μ1 = 0.8;
                        snowLoad.Drifts_μ2 = MathHelper.Max(0.8, slopePart + widthPart);
                        snowLoad.Drifts_s1 = snowLoad.Drifts_μ1 * dataModel.Ce * dataModel.Ct * dataModel.Sk * γf;
                        snowLoad.Drifts_s2 = snowLoad.Drifts_μ2 * dataModel.Ce * dataModel.Ct * dataModel.Sk * γf;
                        dataModel.ExDriftsData = true;
                        break;
                    case RoofTypes.FlatRoof:
                        {
                            // On a flat roof the drift cannot run past b2.
                            if (snowLoad.Drifts_Lc > dataModel.Width_b2)
                            {
                                snowLoad.Drifts_Lc = dataModel.Width_b2;
                            }
                            snowLoad.Drifts_μ1 = 0.8;
                            // No slope term is used here, so μ2 depends only on the clamped
                            // width/height ratio.
                            widthPart = Math.Min((dataModel.Width_b1 + dataModel.Width_b2) / (2.0 * dataModel.HeightOfStructure), (2.0 * dataModel.HeightOfStructure / (dataModel.Sk / 1000.0)));
                            widthPart = MathHelper.GetFromInterval(min, widthPart, upperLimit);
                            snowLoad.Drifts_μ2 = MathHelper.Max(0.8, widthPart);
                            snowLoad.Drifts_s1 = snowLoad.Drifts_μ1 * dataModel.Ce * dataModel.Ct * dataModel.Sk * γf;
                            snowLoad.Drifts_s2 = snowLoad.Drifts_μ2 * dataModel.Ce * dataModel.Ct * dataModel.Sk * γf;
                            dataModel.ExDriftsData = true;
                            break;
                        }
                }
            }
            if (dataModel.DiftsSituation == DiftsSituation.Attic)
            {
                snowLoad.Drifts_μ1 = 0.8;
                // μ2 is 2·HeightOfAttic/(Sk/1000) held within 0.8..2; HeightOfAttic=0.5 with
                // Sk=1000 gives 1, and HeightOfAttic=2 reaches the cap of 2.
                snowLoad.Drifts_μ2 = MathHelper.GetFromInterval(0.8, 2.0 * dataModel.HeightOfAttic / (dataModel.Sk / 1000.0), 2.0);
                snowLoad.Drifts_s1 = snowLoad.Drifts_μ1 * dataModel.Ce * dataModel.Ct * dataModel.Sk * γf;
                snowLoad.Drifts_s2 = snowLoad.Drifts_μ2 * dataModel.Ce * dataModel.Ct * dataModel.Sk * γf;
                if (propertyName != Strings.SelectedRoofType)
                {
                    // Follows the same 5..15 rule as connected buildings, but uses HeightOfAttic.
                    snowLoad.Drifts_Lc = MathHelper.GetFromInterval(5.0, 2.0 * dataModel.HeightOfAttic, 15.0);
                }
                else if (dataModel.SnowLoadResults != null)
                {
                    snowLoad.Drifts_Lc = dataModel.SnowLoadResults.Drifts_Lc;
                }
                dataModel.ExDriftsData = true;
            }
            if (dataModel.DiftsSituation == DiftsSituation.MultispanRoofs)
            {
                double valleySlope = 0.0;
                double otherValleySlope = 0.0;
                double outerSlope = 0.0;
                // SelectedMultispanRoofs chooses which ridge pair forms the valley. valleySlope and otherValleySlope
                // are the two slopes facing it, and outerSlope is the outer slope of the same span. All
                // three are in degrees.
                if (dataModel.SelectedMultispanRoofs == 0)
                {
                    // Each slope is atan(rise/run); h1=3 over PositionOfRidge_1=3 gives 45°.
                    valleySlope = Math.Atan(dataModel.HeightComb_h1 / dataModel.PositionOfRidge_1) * 180.0 / Math.PI;
                    otherValleySlope = Math.Atan(dataModel.HeightComb_h2 / dataModel.PositionOfRidge_2) * 180.0 / Math.PI;
                    outerSlope = Math.Atan(dataModel.HeightComb_h1 / (dataModel.Width_b1 - dataModel.PositionOfRidge_1)) * 180.0 / Math.PI;
                }
                else
                {
                    valleySlope = Math.Atan(dataModel.HeightComb_h2 / dataModel.PositionOfRidge_2) * 180.0 / Math.PI;
                    otherValleySlope = Math.Atan(dataModel.HeightComb_h1 / dataModel.PositionOfRidge_1) * 180.0 / Math.PI;
                    outerSlope = Math.Atan(dataModel.HeightComb_h2 / (dataModel.Width_b2 - dataModel.PositionOfRidge_2)) * 180.0 / Math.PI;
                }
                double meanValleySlope = (valleySlope + otherValleySlope) / 2.0;
                // Up to 30°, μ2 rises linearly from 0.8, so a mean of 15° gives 1.2; above 30°,
                // both remaining bands give 1.6.
                if (meanValleySlope <= 30.0)
                {
                    snowLoad.Drifts_μ2 = min + 0.8 * meanValleySlope / 30.0;
                }
                if (meanValleySlope > 30.0 && meanValleySlope <= 60.0)
                {
                    snowLoad.Drifts_μ2 = 1.6;
                }
                if (meanValleySlope > 60.0)
                {
                    snowLoad.Drifts_μ2 = 1.6;
                }
                // μ1 is 0.8 up to 30°, then falls linearly to 0 at 60° (45° gives 0.4), and is 0
                // above 60°.
                if (outerSlope <= 30.0)
                {
                    snowLoad.Drifts_μ1 = 0.8;
                }
                if (outerSlope > 30.0 && outerSlope <= 60.0)
                {
                    snowLoad.Drifts_μ1 = 0.8 * (60.0 - outerSlope) / 30.0;
                }
                if (outerSlope > 60.0)
                {
                    snowLoad.Drifts_μ1 = 0.0;
                }
                snowLoad.Drifts_s1 = snowLoad.Drifts_μ1 * dataModel.Ce * dataModel.Ct * dataModel.Sk * γf;
                snowLoad.Drifts_s2 = snowLoad.Drifts_μ2 * dataModel.Ce * dataModel.Ct * dataModel.Sk * γf;
                if (propertyName != Strings.SelectedRoofType)
                {
                    // Lc is the ridge position of the selected span.
                    if (dataModel.SelectedMultispanRoofs == 0)
                    {
                        snowLoad.Drifts_Lc = dataModel.PositionOfRidge_1;
                    }
                    else
                    {
                        snowLoad.Drifts_Lc = dataModel.PositionOfRidge_2;
                    }
                }
                else if (dataModel.SnowLoadResults != null)
                {
                    snowLoad.Drifts_Lc = dataModel.SnowLoadResults.Drifts_Lc;
                }
                dataModel.ExDriftsData = true;
            }
            return snowLoad;
        }

		/// <summary>
		/// No load factor is applied here: s = μ·Ce·Ct·Sk. μ1 is 0 in every branch, so s1 is 0 and
		/// the whole drift sits in s2.
		/// </summary>
		private SnowLoadResults CalculateAccidental_2(SnowLoad dataModel, string propertyName)
        {
            SnowLoadResults snowLoad = new SnowLoadResults();
            double Sk = dataModel.Sk;
			// upperBound caps μ2 for connected buildings and attics; multispanUpperBound caps
			// multispan roofs.
			double upperBound = 8.0;
            double multispanUpperBound = 5.0;
            if (dataModel.DiftsSituation == DiftsSituation.ConnectedBulding)
            {
                if (propertyName != Strings.SelectedRoofType)
                {
                    // Lc is the least of 15, b2 and 5·HeightOfStructure; b2=6 and h=2 give 6.
                    snowLoad.Drifts_Lc = MathHelper.Min(15, dataModel.Width_b2, 5.0 * dataModel.HeightOfStructure);
                }
                else if (dataModel.SnowLoadResults != null)
                {
                    snowLoad.Drifts_Lc = dataModel.SnowLoadResults.Drifts_Lc;
                }
                double largerWidth = MathHelper.Max(dataModel.Width_b1, dataModel.Width_b2);
                double heightRatio = 2.0 * dataModel.HeightOfStructure / (dataModel.Sk / 1000.0);
                double cap = upperBound;
                // Continuing the example with b1=10 and Sk=1000: heightRatio is 4 and widthRatio
                // is 2·10/6 ≈ 3.33, so μ2 ≈ 3.33 under the cap of 8.
                double widthRatio = 2.0 * largerWidth / snowLoad.Drifts_Lc;
                // A canopy lowers the cap from 8 to 5.
                if (dataModel.IsCanopyAcc2)
                {
                    cap = 5.0;
                }
                widthRatio = MathHelper.Min(heightRatio, cap, widthRatio);
                snowLoad.Drifts_μ2 = widthRatio;
                snowLoad.Drifts_μ1 = 0.0;
                snowLoad.Drifts_s1 = snowLoad.Drifts_μ1 * dataModel.Ce * dataModel.Ct * Sk;
                snowLoad.Drifts_s2 = snowLoad.Drifts_μ2 * dataModel.Ce * dataModel.Ct * Sk;
            }
            if (dataModel.DiftsSituation == DiftsSituation.Attic)
            {
                double b = 0.0;
                if (dataModel.AtticShapeType == AtticShapeTypes.Duopich)
                {
                    // b is the longer of the two distances from the barrier: to the ridge for a
                    // duo-pitch attic shape, otherwise to Width_b1.
                    b = MathHelper.Max(dataModel.PositionOfBarrier, dataModel.PositionOfRidge_1 - dataModel.PositionOfBarrier);
                }
                else
                {
                    b = MathHelper.Max(dataModel.PositionOfBarrier, dataModel.Width_b1 - dataModel.PositionOfBarrier);
                }
                if (propertyName != Strings.SelectedRoofType)
                {
                    if (dataModel.AtticType == AtticTypes.Obstruction)
                    {
                        // For an obstruction the drift is limited by b and 5·HeightOfAttic only, with no
                        // 15 cap.
                        snowLoad.Drifts_Lc = MathHelper.Min(b, 5.0 * dataModel.HeightOfAttic);
                    }
                    else if (dataModel.AtticShapeType == AtticShapeTypes.Duopich)
                    {
                        // Lc is the least of the ridge position, 15 and 5·HeightOfAttic.
                        snowLoad.Drifts_Lc = MathHelper.Min(dataModel.PositionOfRidge_1, 15, 5.0 * dataModel.HeightOfAttic);
                    }
                    else
                    {
                        snowLoad.Drifts_Lc = MathHelper.Min(dataModel.Width_b1, 15, 5.0 * dataModel.HeightOfAttic);
                    }
                }
                else if (dataModel.SnowLoadResults != null)
                {
                    snowLoad.Drifts_Lc = dataModel.SnowLoadResults.Drifts_Lc;
                }
                double heightRatio;
                double cap;
                double widthRatio;
                if (dataModel.AtticType == AtticTypes.Obstruction)
                {
                    heightRatio = 2.0 * dataModel.HeightOfAttic / (dataModel.Sk / 1000.0);
                    cap = upperBound;
                    // An obstruction applies no width ratio, so the third candidate repeats the upper
                    // bound.
                    widthRatio = upperBound;
                }
                else
                {
                    heightRatio = 2.0 * dataModel.HeightOfAttic / (dataModel.Sk / 1000.0);
                    cap = upperBound;
                    // For any other attic type, the width ratio uses the Lc just set; b1=10 and
                    // Lc=5 give 4.
                    widthRatio = 2.0 * dataModel.Width_b1 / snowLoad.Drifts_Lc;
                }
                snowLoad.Drifts_μ2 = MathHelper.Min(heightRatio, cap, widthRatio);
                snowLoad.Drifts_μ1 = 0.0;
                snowLoad.Drifts_s1 = snowLoad.Drifts_μ1 * dataModel.Ce * dataModel.Ct * Sk;
                snowLoad.Drifts_s2 = snowLoad.Drifts_μ2 * dataModel.Ce * dataModel.Ct * Sk;
                dataModel.ExDriftsData = true;
            }
            if (dataModel.DiftsSituation == DiftsSituation.MultispanRoofs)
            {
                // valleyHeight moves from h2 toward h1 in proportion to the ridge positions. With
                // h1=2, h2=4 and both positions 3, it is 4 − 2·0.5 = 3, so heightRatio is 6 with
                // Sk=1000.
                double valleyHeight = dataModel.HeightComb_h2 - (dataModel.HeightComb_h2 - dataModel.HeightComb_h1) * dataModel.PositionOfRidge_2 / (dataModel.PositionOfRidge_1 + dataModel.PositionOfRidge_2);
                double heightRatio = 2.0 * valleyHeight / (dataModel.Sk / 1000.0);
                double firstSpanRatio = 2.0 * (dataModel.PositionOfRidge_1 + dataModel.Width_b2) / (dataModel.PositionOfRidge_1 + dataModel.PositionOfRidge_2);
                double secondSpanRatio = 2.0 * (dataModel.PositionOfRidge_2 + dataModel.Width_b1) / (dataModel.PositionOfRidge_1 + dataModel.PositionOfRidge_2);
                // The larger span ratio is used, and μ2 is the least of heightRatio, that ratio
                // and 5.
                double largerSpanRatio = MathHelper.Max(firstSpanRatio, secondSpanRatio);
                double cap = multispanUpperBound;
                snowLoad.Drifts_μ1 = 0.0;
                snowLoad.Drifts_μ2 = MathHelper.Min(heightRatio, largerSpanRatio, cap);
                snowLoad.Drifts_s1 = snowLoad.Drifts_μ1 * dataModel.Ce * dataModel.Ct * Sk;
                snowLoad.Drifts_s2 = snowLoad.Drifts_μ2 * dataModel.Ce * dataModel.Ct * Sk;
                if (propertyName != Strings.SelectedRoofType)
                {
                    if (dataModel.SelectedMultispanRoofs == 0)
                    {
                        snowLoad.Drifts_Lc = dataModel.PositionOfRidge_1;
                    }
                    else
                    {
                        snowLoad.Drifts_Lc = dataModel.PositionOfRidge_2;
                    }
                }
                else if (dataModel.SnowLoadResults != null)
                {
                    snowLoad.Drifts_Lc = dataModel.SnowLoadResults.Drifts_Lc;
                }
                dataModel.ExDriftsData = true;
            }
            return snowLoad;
        }
    }
}
