/*
 * Computes snow-load shape coefficients and load values for drift situations, then lays out
 * purlins along the drift length and derives their spacings. CalculateParallelSituation picks a
 * coefficient path from the combination type, and the private overloads read the SnowLoad model
 * and return a new SnowLoadResults holding μ1, μ2, s1, s2 and the drift length Lc.
 * CalculatePerpendicularSituation builds on those values, adds a PurlinSnowResult per purlin and
 * overwrites dataModel.Spacings from them. RecalculateDistances instead derives spacings that keep
 * each purlin's load near one reference load, computing dataModel.SnowLoadResults first when it is
 * null. Several methods write back into the SnowLoad they receive (Spacings, ExDriftsData), so
 * call order matters.
 */
using Pelvilor.Common.Helpers;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.ClimaLoads.ViewModels.Snow;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Snow;
using System;
using System.Collections.Generic;
using System.Linq;
using static Pelvilor.ClimaLoads.ViewModels.Snow.SnowViewModel;

namespace App
{
    /// <summary>
    /// Service for Snow calculations
    /// </summary>
    class SnowCalculationService : ISnowCalculationService
    {
        /// <summary>
        /// Only Drifts_s1 is set, as the product μi·Ce·Ct·sk; every other result field keeps what a
        /// new SnowLoadResults holds. Example: μi 0.8, Ce 1, Ct 1, sk 1.5 gives 1.2.
        /// </summary>
        public SnowLoadResults CalculateUniformLoad(double sk, double Ce, double Ct, double µi)
        {
            return new SnowLoadResults() { Drifts_s1 = µi * Ce * Ct * sk };
        }

        /// <summary>
        /// Calculate Perpendicular Situation
        /// </summary>
        /// <param name="snowCombinationType"></param>
        /// <param name="dataModel"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public SnowLoadResults CalculatePerpendicularSituation(SnowCombinationType snowCombinationType, SnowLoad dataModel, double LoadWidth, string propertyName)
        {
            // Takes s1, s2 and Lc from the parallel calculation for the same combination type; if
            // that returns null for an unhandled type, the member accesses below throw.
            var results = CalculateParallelSituation(snowCombinationType, dataModel, propertyName);

            // distanceA is the position of the current purlin from the start; distanceB is the
            // half-width on its near side, starting as the whole first-purlin distance so the
            // first purlin's tributary width includes it.
            double distanceA = dataModel.FirstPurlinDistance;
            double distanceB = dataModel.FirstPurlinDistance;
            // spaceB is the spacing used once the given spacings run out; spaceMinus1 is the
            // half-width on the far side of the current purlin.
            double spaceB = LoadWidth;
            double spaceMinus1 = LoadWidth / 2;
            int index = 1;
            int numberOfAdd = 0;

            // Given spacings are followed first, then extended up to Lc and closed with one purlin
            // at plain s1. Example: FirstPurlinDistance 0.5, Spacings [1.0, 1.2], Lc 5 give
            // purlins at 0.5 and 1.5 with widths 1.0 and 1.1, two added purlins of width 1.2, a
            // closing purlin of width 1.1, and Spacings becomes [1.0, 1.2, 1.2, 1.2, 1.2].
            if (dataModel.Spacings != null && dataModel.Spacings.Any())
            {
                for (int i = 0; i < dataModel.Spacings.Count; i++)
                {
                    // The far half-width of purlin i is half its own spacing; its tributary width
                    // adds the near half carried in distanceB.
                    spaceMinus1 = dataModel.Spacings[i] / 2;
                    // Snow at this purlin comes from MathHelper.Interpolate with (0, s2) and (Lc,
                    // s1) as end points and the purlin position as argument; si_2 is that value
                    // times the tributary width.
                    double si_1 = MathHelper.Interpolate(0, results.Drifts_s2, results.Drifts_Lc, results.Drifts_s1, distanceA);
                    PurlinSnowResult item = new PurlinSnowResult()
                    {
                        Distance = distanceB + spaceMinus1,
                        Space = dataModel.Spacings[i],
                        Index = index,
                        si_1 = si_1,
                        si_2 = si_1 * (distanceB + spaceMinus1),
                        Position = distanceA
                    };
                    // The next purlin's near half is half of this spacing.
                    distanceB = dataModel.Spacings[i] / 2;
                    // Looks ahead so spaceB ends as the last spacing used; a negative next spacing
                    // falls back to the current one. The spaceMinus1 set here only matters after
                    // the loop, since the loop head resets it.
                    if (i < dataModel.Spacings.Count - 1)
                    {
                        spaceMinus1 = dataModel.Spacings[i + 1] / 2;
                        spaceB = dataModel.Spacings[i + 1];
                        if (spaceB < 0)
                        {
                            spaceB = dataModel.Spacings[i];
                        }
                    }
                    results.PurlinsSnowResult.Add(item);
                    index++;
                    distanceA += dataModel.Spacings[i];
                    // Stops once the position passes Lc; later entries in the list are dropped,
                    // because Spacings is rebuilt from the results at the end.
                    if (distanceA > results.Drifts_Lc)
                    {
                        break;
                    }
                }

                // Counts how many further steps of spaceB are needed to reach Lc from where the
                // list ended.
                double distanceBOld = distanceA;
                while (distanceA < results.Drifts_Lc)
                {
                    numberOfAdd++;
                    distanceA += spaceB;
                }

                // Restores the start position after the counting loop moved it.
                distanceA = distanceBOld;
                // Each added purlin uses spaceB as its spacing; after the first, both halves are
                // spaceMinus1, so its width is twice that.
                for (int i = 0; i < numberOfAdd; i++)
                {
                    double si_1 = MathHelper.Interpolate(0, results.Drifts_s2, results.Drifts_Lc, results.Drifts_s1, distanceA);
                    PurlinSnowResult item = new PurlinSnowResult()
                    {
                        Distance = distanceB + spaceMinus1,
                        Space = spaceB,
                        Index = index,
                        si_1 = si_1,
                        si_2 = si_1 * (distanceB + spaceMinus1),
                        Position = distanceA
                    };
                    distanceB = spaceMinus1;
                    results.PurlinsSnowResult.Add(item);
                    index++;
                    distanceA += LoadWidth;
                }

                // With one entry in Spacings that entry supplies both halves. The closing purlin's
                // tributary width is half of each of the last two spacings.
                double distance = dataModel.Spacings[Math.Max(0, dataModel.Spacings.Count - 2)] / 2 + dataModel.Spacings[dataModel.Spacings.Count - 1] / 2;

                // The closing purlin takes the plain s1 value rather than an interpolated one.
                PurlinSnowResult item2 = new PurlinSnowResult()
                {
                    Distance = distance,
                    Space = spaceB,
                    Index = index,
                    si_1 = results.Drifts_s1,
                    si_2 = results.Drifts_s1 * distance,
                    Position = distanceA
                };
                results.PurlinsSnowResult.Add(item2);
                // dataModel.Spacings is replaced by the Space of every purlin result in order,
                // including the added and closing ones, so the caller's list reflects the full
                // layout.
                dataModel.Spacings.Clear();
                foreach (var item in results.PurlinsSnowResult)
                {
                    dataModel.Spacings.Add(item.Space);
                    distanceA += item.Space;
                }
                return results;
            }

            // No spacings given: a uniform layout at LoadWidth is generated from
            // FirstPurlinDistance.
            if (dataModel.Spacings == null)
                dataModel.Spacings = new List<double>();
            dataModel.Spacings.Clear();
            // Counts LoadWidth steps until the position reaches Lc; LoadWidth must be positive for
            // this to end when Lc exceeds FirstPurlinDistance. Example: first distance 0.5,
            // LoadWidth 1.5, Lc 5 steps through 2.0, 3.5 and 5.0, so numberOfAdd is 3.
            while (distanceA < results.Drifts_Lc)
            {
                numberOfAdd++;
                distanceA += LoadWidth;
            }

            distanceA = dataModel.FirstPurlinDistance;
            // numberOfAdd + 1 purlins are created, four in the example, at 0.5, 2.0, 3.5 and 5.0;
            // the first has width FirstPurlinDistance + LoadWidth/2, the rest LoadWidth. Position
            // is not set in this branch.
            for (int i = 0; i < numberOfAdd + 1; i++)
            {
                double si_1 = MathHelper.Interpolate(0, results.Drifts_s2, results.Drifts_Lc, results.Drifts_s1, distanceA);
                PurlinSnowResult item = new PurlinSnowResult()
                {
                    Distance = distanceB + spaceMinus1,
                    Space = spaceB,
                    Index = index,
                    si_1 = si_1,
                    si_2 = si_1 * (distanceB + spaceMinus1)
                };
                // Values below s1 are raised to s1, so no purlin carries less than the base snow;
                // si_2 is recomputed with the same width.
                if (item.si_1 < results.Drifts_s1)
                {
                    item.si_1 = results.Drifts_s1;
                    item.si_2 = item.si_1 * item.Distance;
                }

                // From the second purlin on, both halves are LoadWidth/2.
                spaceB = LoadWidth;
                distanceB = spaceMinus1;
                results.PurlinsSnowResult.Add(item);
                index++;
                distanceA += LoadWidth;
            }

            // Spacings receives LoadWidth once per purlin.
            foreach (var item in results.PurlinsSnowResult)
            {
                dataModel.Spacings.Add(item.Space);
                distanceA += item.Space;
            }
            return results;
        }

        /// <summary>
        /// Calculate Parallel Situation
        /// </summary>
        /// <param name="snowCombinationType"></param>
        /// <param name="dataModel"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public SnowLoadResults CalculateParallelSituation(SnowCombinationType snowCombinationType, SnowLoad dataModel, string propertyName)
        {
            // Permanent uses a factor of 1, Accidental_1 scales by dataModel.Cesl, and
            // Accidental_2 follows separate rules; any other value yields null.
            switch (snowCombinationType)
            {
                case SnowCombinationType.Permanent:
                    return CalculateParallelSituation(1d, dataModel, propertyName);

                case SnowCombinationType.Accidental_1:
                    return CalculateParallelSituation(dataModel.Cesl, dataModel, propertyName);

                case SnowCombinationType.Accidental_2:
                    return CalculateaccidentalSituation2(dataModel, propertyName);
            }
            return null;
        }

        /// <summary>
        /// Calculate Parallel Situation
        /// </summary>
        /// <param name="Cesl">Cesl</param>
        /// <param name="dataModel"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        private SnowLoadResults CalculateParallelSituation(double Cesl, SnowLoad dataModel, string propertyName)
        {
            SnowLoadResults results = new SnowLoadResults();
            // RoofAngle is converted from radians to degrees for the 15° tests below.
            double roofAngle = dataModel.RoofAngle * 180 / Math.PI;
            // alfaMin 0.8 is the lower bound for the coefficients; alfaMax2 is the upper bound for
            // mu22, 4 by default.
            double alfaMin = 0.8;
            double alfaMax2 = 4f;
            // For CZ and SK, regions 1–4 cap it at 2, regions 5–6 at 3 and 7–8 at 4; any other
            // region keeps 4.
            if (dataModel.CountryCode == CountryCode.CZ || dataModel.CountryCode == CountryCode.SK)
            {
                switch (dataModel.Region)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        alfaMax2 = 2f;
                        break;
                    case 5:
                    case 6:
                        alfaMax2 = 3f;
                        break;
                    case 7:
                    case 8:
                        alfaMax2 = 4f;
                        break;
                }
            }

            if (dataModel.DiftsSituation == DiftsSituation.Drift)
            {
                // When the change comes from editing Spacings, Lc is kept from the stored results
                // so the purlin layout is measured against the same length; otherwise
                // 2·HeightOfStructure is passed to GetFromInterval with 5 and 15. With no stored
                // results, Lc keeps the new object's value.
                if (propertyName != nameof(dataModel.Spacings))
                    results.Drifts_Lc = MathHelper.GetFromInterval(5, 2 * dataModel.HeightOfStructure, 15);
                else
                {
                    if (dataModel.SnowLoadResults != null)
                        results.Drifts_Lc = dataModel.SnowLoadResults.Drifts_Lc;
                }

                double mu11 = 0;
                double mu22 = 0;
                // Roof types other than the three below leave μ and s unset in this situation.
                switch (dataModel.SelectedRoofType)
                {
                    case RoofTypes.RoofCrossSection:
                        // The extra term mu11 applies only to roofs steeper than 15° and divides
                        // by Lc.
                        if (roofAngle > 15)
                            mu11 = alfaMin * dataModel.Width_b1 / results.Drifts_Lc;
                        // mu22 is the smaller of (b1 + b2)/(2h) and 2h/(Sk/1000), then bounded by
                        // 0.8 and alfaMax2. Example: b1 10, b2 6, h 2, Sk 1000 gives min(4, 4) =
                        // 4, which a CZ region 2 cap turns into 2.
                        mu22 = Math.Min((dataModel.Width_b1 + dataModel.Width_b2) / (2 * dataModel.HeightOfStructure), 2 * dataModel.HeightOfStructure / (dataModel.Sk / 1000));
                        mu22 = MathHelper.GetFromInterval(alfaMin, mu22, alfaMax2);
                        results.Drifts_μ1 = alfaMin;
                        results.Drifts_μ2 = MathHelper.Max(alfaMin, mu11 + mu22);
                        // s1 and s2 are the coefficients times Ce·Ct·Sk and the combination factor
                        // Cesl.
                        results.Drifts_s1 = results.Drifts_μ1 * dataModel.Ce * dataModel.Ct * dataModel.Sk * Cesl;
                        results.Drifts_s2 = results.Drifts_μ2 * dataModel.Ce * dataModel.Ct * dataModel.Sk * Cesl;
                        // Marks on the model that drift data has been produced.
                        dataModel.ExDriftsData = true;
                        break;
                    case RoofTypes.ZShape:
                        // Same as the cross-section case except that mu11 uses
                        // WidthOfStructure_b1_s.
                        if (roofAngle > 15)
                            mu11 = alfaMin * dataModel.WidthOfStructure_b1_s / results.Drifts_Lc;
                        mu22 = Math.Min((dataModel.Width_b1 + dataModel.Width_b2) / (2 * dataModel.HeightOfStructure), 2 * dataModel.HeightOfStructure / (dataModel.Sk / 1000));
                        mu22 = MathHelper.GetFromInterval(alfaMin, mu22, alfaMax2);
                        results.Drifts_μ1 = alfaMin;
                        results.Drifts_μ2 = MathHelper.Max(alfaMin, mu11 + mu22);
                        results.Drifts_s1 = results.Drifts_μ1 * dataModel.Ce * dataModel.Ct * dataModel.Sk * Cesl;
                        results.Drifts_s2 = results.Drifts_μ2 * dataModel.Ce * dataModel.Ct * dataModel.Sk * Cesl;
                        dataModel.ExDriftsData = true;
                        break;
                    case RoofTypes.GablePitchingRoof:
                        // For gable roofs Lc is limited to Width_b2 and no slope term is added.
                        if (results.Drifts_Lc > dataModel.Width_b2)
                            results.Drifts_Lc = dataModel.Width_b2;
                        results.Drifts_μ1 = alfaMin;
                        mu22 = Math.Min((dataModel.Width_b1 + dataModel.Width_b2) / (2 * dataModel.HeightOfStructure), 2 * dataModel.HeightOfStructure / (dataModel.Sk / 1000));
                        mu22 = MathHelper.GetFromInterval(alfaMin, mu22, alfaMax2);
                        results.Drifts_μ2 = MathHelper.Max(alfaMin, mu22);
                        results.Drifts_s1 = results.Drifts_μ1 * dataModel.Ce * dataModel.Ct * dataModel.Sk * Cesl;
                        results.Drifts_s2 = results.Drifts_μ2 * dataModel.Ce * dataModel.Ct * dataModel.Sk * Cesl;
                        dataModel.ExDriftsData = true;
                        break;
                }
            }
            // Attic case: μ2 comes from 2·HeightOfAttic/(Sk/1000) bounded by 0.8 and 2,
            // independent of alfaMax2; s1 and s2 are computed before Lc and do not depend on it.
            if (dataModel.DiftsSituation == DiftsSituation.UnderDriftFirst)
            {
                results.Drifts_μ1 = alfaMin;
                results.Drifts_μ2 = MathHelper.GetFromInterval(alfaMin, 2 * dataModel.HeightOfAttic / (dataModel.Sk / 1000), 2);
                results.Drifts_s1 = results.Drifts_μ1 * dataModel.Ce * dataModel.Ct * dataModel.Sk * Cesl;
                results.Drifts_s2 = results.Drifts_μ2 * dataModel.Ce * dataModel.Ct * dataModel.Sk * Cesl;
                if (propertyName != nameof(dataModel.Spacings))
                    results.Drifts_Lc = MathHelper.GetFromInterval(5, 2 * dataModel.HeightOfAttic, 15);
                else
                {
                    if (dataModel.SnowLoadResults != null)
                        results.Drifts_Lc = dataModel.SnowLoadResults.Drifts_Lc;
                }

                dataModel.ExDriftsData = true;
            }

            if (dataModel.DiftsSituation == DiftsSituation.BatteryFrames)
            {
                double alfa1 = 0;
                double alfa2 = 0;
                double alfa01 = 0;
                // The orientation decides which side supplies the angles: alfa1 and alfa2 come
                // from each comb height over its ridge position, and alfa01 from the same side's
                // height over its remaining width, all as atan in degrees.
                if (dataModel.SelectedMultispanRoofs == MultispanRoofs.ElevationSlopedDownRoofRight)
                {
                    alfa1 = Math.Atan(dataModel.HeightComb_h1 / dataModel.PositionOfRidge_1) * 180 / Math.PI;
                    alfa2 = Math.Atan(dataModel.HeightComb_h2 / dataModel.PositionOfRidge_2) * 180 / Math.PI;
                    alfa01 = Math.Atan(dataModel.HeightComb_h1 / (dataModel.Width_b1 - dataModel.PositionOfRidge_1)) * 180 / Math.PI;
                }
                else
                {
                    alfa1 = Math.Atan(dataModel.HeightComb_h2 / dataModel.PositionOfRidge_2) * 180 / Math.PI;
                    alfa2 = Math.Atan(dataModel.HeightComb_h1 / dataModel.PositionOfRidge_1) * 180 / Math.PI;
                    alfa01 = Math.Atan(dataModel.HeightComb_h2 / (dataModel.Width_b2 - dataModel.PositionOfRidge_2)) * 180 / Math.PI;
                }

                // μ2 rises linearly from 0.8 at 0° to 1.6 at 30° of mean slope and stays 1.6
                // beyond; a mean of 15° gives 1.2.
                double alfaM = (alfa1 + alfa2) / 2;
                if (alfaM <= 30)
                    results.Drifts_μ2 = 0.8 + 0.8 * alfaM / 30;
                if (alfaM > 30 && alfaM <= 60)
                    results.Drifts_μ2 = 1.6;
                if (alfaM > 60)
                    results.Drifts_μ2 = 1.6;
                // μ1 is 0.8 up to 30°, falls linearly to 0 at 60° and is 0 beyond; 45° gives
                // 0.8·15/30 = 0.4.
                if (alfa01 <= 30)
                    results.Drifts_μ1 = 0.8;
                if (alfa01 > 30 && alfa01 <= 60)
                    results.Drifts_μ1 = 0.8 * (60 - alfa01) / 30;
                if (alfa01 > 60)
                    results.Drifts_μ1 = 0;
                results.Drifts_s1 = results.Drifts_μ1 * dataModel.Ce * dataModel.Ct * dataModel.Sk * Cesl;
                results.Drifts_s2 = results.Drifts_μ2 * dataModel.Ce * dataModel.Ct * dataModel.Sk * Cesl;
                // Lc is the ridge position on the same side as the angles above, unless Spacings
                // is being edited.
                if (propertyName != nameof(dataModel.Spacings))
                {
                    if (dataModel.SelectedMultispanRoofs == MultispanRoofs.ElevationSlopedDownRoofRight)
                    {
                        results.Drifts_Lc = dataModel.PositionOfRidge_1;
                    }
                    else
                    {
                        results.Drifts_Lc = dataModel.PositionOfRidge_2;
                    }
                }
                else
                {
                    if (dataModel.SnowLoadResults != null)
                        results.Drifts_Lc = dataModel.SnowLoadResults.Drifts_Lc;
                }

                dataModel.ExDriftsData = true;
            }

            // Any other DiftsSituation returns a results object with only its initial values and
            // leaves ExDriftsData unchanged.
            return results;
        }

        /// <summary>
        /// Calculate Accidental Situation2
        /// </summary>
        /// <param name="dataModel"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        private SnowLoadResults CalculateaccidentalSituation2(SnowLoad dataModel, string propertyName)
        {
            // Unlike the parallel calculation, s1 and s2 here carry no Cesl factor, and μ1 is set
            // to 0, so s1 is 0 in every branch.
            SnowLoadResults results = new SnowLoadResults();
            double sk = dataModel.Sk;
            // Drift branch; unlike the other two branches it does not set ExDriftsData.
            if (dataModel.DiftsSituation == DiftsSituation.Drift)
            {
                if (propertyName != nameof(dataModel.Spacings))
                {
                    // Lc is the smallest of 15, Width_b2 and 5·HeightOfStructure.
                    results.Drifts_Lc = MathHelper.Min(15, dataModel.Width_b2, 5 * dataModel.HeightOfStructure);
                }
                else
                {
                    if (dataModel.SnowLoadResults != null)
                        results.Drifts_Lc = dataModel.SnowLoadResults.Drifts_Lc;
                }

                // μ2 is the minimum of 2h/(Sk/1000), a cap of 8 (5 for a canopy) and 2·max(b1,
                // b2)/Lc. Example: h 1, Sk 1000, b1 10, b2 6 gives Lc min(15, 6, 5) = 5 and μ2
                // min(2, 8, 4) = 2.
                double Width_b12 = MathHelper.Max(dataModel.Width_b1, dataModel.Width_b2);
                double mu1 = 2 * dataModel.HeightOfStructure / (dataModel.Sk / 1000);
                double mu2 = 8;
                double mu3 = 2 * Width_b12 / results.Drifts_Lc;
                if (dataModel.IsCanopyAcc2)
                {
                    mu2 = 5;
                }

                mu3 = MathHelper.Min(mu1, mu2, mu3);
                results.Drifts_μ2 = mu3;
                results.Drifts_μ1 = 0;
                results.Drifts_s1 = results.Drifts_μ1 * dataModel.Ce * dataModel.Ct * sk;
                results.Drifts_s2 = results.Drifts_μ2 * dataModel.Ce * dataModel.Ct * sk;
            }

            if (dataModel.DiftsSituation == DiftsSituation.UnderDriftFirst)
            {
                // maxWidth is the larger of the two parts on either side of the barrier, measured
                // within PositionOfRidge_1 for an ABarrier shape and within Width_b1 otherwise;
                // only long attics use it.
                double maxWidth = 0;
                if (dataModel.AtticShapeType == AtticShapeTypes.ABarrier)
                    maxWidth = MathHelper.Max(dataModel.PositionOfBarrier, dataModel.PositionOfRidge_1 - dataModel.PositionOfBarrier);
                else
                    maxWidth = MathHelper.Max(dataModel.PositionOfBarrier, dataModel.Width_b1 - dataModel.PositionOfBarrier);

                if (propertyName != nameof(dataModel.Spacings))
                {
                    // Long attics bound Lc by maxWidth and 5·HeightOfAttic; other attics by 15,
                    // 5·HeightOfAttic and the ridge position or Width_b1.
                    if (dataModel.AtticType == AtticTypes.Long)
                        results.Drifts_Lc = MathHelper.Min(maxWidth, 5 * dataModel.HeightOfAttic);
                    else if (dataModel.AtticShapeType == AtticShapeTypes.ABarrier)
                        results.Drifts_Lc = MathHelper.Min(dataModel.PositionOfRidge_1, 15, 5 * dataModel.HeightOfAttic);
                    else
                        results.Drifts_Lc = MathHelper.Min(dataModel.Width_b1, 15, 5 * dataModel.HeightOfAttic);
                }
                else
                {
                    if (dataModel.SnowLoadResults != null)
                        results.Drifts_Lc = dataModel.SnowLoadResults.Drifts_Lc;
                }

                double mu1;
                double mu2;
                double mu3;
                // For long attics the width term is replaced by 8, so μ2 is the smaller of
                // 2·HeightOfAttic/(Sk/1000) and 8.
                if (dataModel.AtticType == AtticTypes.Long)
                {
                    mu1 = 2 * dataModel.HeightOfAttic / (dataModel.Sk / 1000);
                    mu2 = 8;
                    mu3 = 8;
                }
                else
                {
                    mu1 = 2 * dataModel.HeightOfAttic / (dataModel.Sk / 1000);
                    mu2 = 8;
                    mu3 = 2 * dataModel.Width_b1 / results.Drifts_Lc;
                }

                mu3 = MathHelper.Min(mu1, mu2, mu3);
                results.Drifts_μ2 = mu3;
                results.Drifts_μ1 = 0;
                results.Drifts_s1 = results.Drifts_μ1 * dataModel.Ce * dataModel.Ct * sk;
                results.Drifts_s2 = results.Drifts_μ2 * dataModel.Ce * dataModel.Ct * sk;
                dataModel.ExDriftsData = true;
            }

            if (dataModel.DiftsSituation == DiftsSituation.BatteryFrames)
            {
                // h lies on a straight line from h2 to h1 over PositionOfRidge_1 +
                // PositionOfRidge_2, at distance PositionOfRidge_2 from the h2 end. Example: h1 2,
                // h2 4, ridges 3 and 1 give h = 4 − 2·1/4 = 3.5.
                double h = dataModel.HeightComb_h2 - (dataModel.HeightComb_h2 - dataModel.HeightComb_h1) * dataModel.PositionOfRidge_2 / (dataModel.PositionOfRidge_1 + dataModel.PositionOfRidge_2);
                double mu1 = 2 * h / (dataModel.Sk / 1000);
                double mu2 = 2 * (dataModel.PositionOfRidge_1 + dataModel.Width_b2) / (dataModel.PositionOfRidge_1 + dataModel.PositionOfRidge_2);
                double mu3 = 2 * (dataModel.PositionOfRidge_2 + dataModel.Width_b1) / (dataModel.PositionOfRidge_1 + dataModel.PositionOfRidge_2);
                // μ2 is the minimum of 2h/(Sk/1000), the larger of the two width ratios, and 5.
                double mu4 = MathHelper.Max((mu2), (mu3));
                double mu5 = 5;
                results.Drifts_μ1 = 0;
                results.Drifts_μ2 = MathHelper.Min(mu1, mu4, mu5);

                results.Drifts_s1 = results.Drifts_μ1 * dataModel.Ce * dataModel.Ct * dataModel.Sk;
                results.Drifts_s2 = results.Drifts_μ2 * dataModel.Ce * dataModel.Ct * dataModel.Sk;
                // Lc is chosen by orientation as in the parallel battery case.
                if (propertyName != nameof(dataModel.Spacings))
                {
                    if (dataModel.SelectedMultispanRoofs == MultispanRoofs.ElevationSlopedDownRoofRight)
                        results.Drifts_Lc = dataModel.PositionOfRidge_1;
                    else
                    {
                        results.Drifts_Lc = dataModel.PositionOfRidge_2;
                    }
                }
                else
                {
                    if (dataModel.SnowLoadResults != null)
                        results.Drifts_Lc = dataModel.SnowLoadResults.Drifts_Lc;
                }

                dataModel.ExDriftsData = true;
            }

            return results;
        }


        public void RecalculateDistances(SnowLoad dataModel, double loadwidth, double length1, double length2, double permQ, TypeDistancesRecalculation typeCalc, double combicoeff)
        {
            // UnderDrift uses the rule anchored on the first two spans; every other type uses the
            // standard rule.
            if (typeCalc == TypeDistancesRecalculation.UnderDrift)
            {
                RecalculateUnderDriftSpacings(dataModel, loadwidth, length1, length2, permQ, combicoeff);
            }
            else
            {
                RecalculateStandardSpacings(dataModel, loadwidth, length1, length2, permQ, combicoeff);
            }
        }

        /// <summary>
        /// Recalculates distances for a snow load case, USED in UnderDrift
        /// </summary>
        /// <param name="dataModel"></param>
        /// <param name="loadwidth"></param>
        /// <param name="length1"></param>
        /// <param name="length2"></param>
        /// <param name="permQ"></param>
        /// <param name="combicoeff"></param>
        public void RecalculateUnderDriftSpacings(SnowLoad dataModel, double loadwidth, double length1, double length2, double permQ, double combicoeff)
        {
            // Without stored results the permanent perpendicular calculation runs first; it also
            // rewrites dataModel.Spacings, which this method replaces at the end.
            if (dataModel.SnowLoadResults == null)
                dataModel.SnowLoadResults = CalculatePerpendicularSituation(SnowCombinationType.Permanent, dataModel, loadwidth, "");

            double s2 = dataModel.SnowLoadResults.Drifts_s2;
            double s1 = dataModel.SnowLoadResults.Drifts_s1;

            var results = new List<double>();
            double accSpace = 0;
            // idealWidth is the combined snow value at the end of the first span, position
            // length1.
            double idealWidth = combicoeff * GetCurrentVal(s2, s1, dataModel.SnowLoadResults.Drifts_Lc, accSpace + length1);

            // epsilon is the reference load: the tributary width between the first two spans times
            // permQ plus that snow; each later purlin gets the width giving the same load at its
            // own snow value. Example: length1 = length2 = 1.2, permQ 0.3 and a snow value of 1.5
            // give epsilon = 1.2 × 1.8 = 2.16.
            double epsilon = (length1 / 2 + length2 / 2) * (permQ + idealWidth);

            results.Add(length1);
            results.Add(length2);
            // distFromLastPurlin2 is the half-spacing beyond the current purlin, and accSpace the
            // current purlin's position.
            double distFromLastPurlin2 = length2 / 2;
            accSpace = results[0];
            bool isIndex = false;

            while (true)
            {
                // Snow is read one full spacing ahead, at the next purlin; with epsilon 2.16,
                // permQ 0.3 and a snow value of 2.4, newValue is 2.16/2.7 = 0.8, the width that
                // purlin may carry.
                double ftemp = permQ + combicoeff * GetCurrentVal(s2, s1, dataModel.SnowLoadResults.Drifts_Lc, accSpace + distFromLastPurlin2 + distFromLastPurlin2);
                double newValue = epsilon / ftemp;

                // Stops once the next purlin would lie past Lc, keeping all added spacings within
                // the drift length.
                if (dataModel.SnowLoadResults.Drifts_Lc < accSpace + distFromLastPurlin2 + distFromLastPurlin2)
                    break;

                accSpace += (2 * distFromLastPurlin2);
                // lastFromLastPurlin2 equals distFromLastPurlin2 here, so each added spacing is
                // twice the current half-spacing, rounded to three decimals; the first pass adds
                // nothing because length2 is already in the list.
                double lastFromLastPurlin2 = distFromLastPurlin2;

                // Add a space to the list
                if (isIndex)
                    results.Add(Math.Round(lastFromLastPurlin2 + distFromLastPurlin2, 3));
                isIndex = true;
                // The next half-spacing is what remains of the allowed width after the near half.
                distFromLastPurlin2 = newValue - distFromLastPurlin2;
            }
            // The whole list replaces dataModel.Spacings.
            dataModel.Spacings = results;
        }

        /// <summary>
        /// Recalculates distances for a snow load case, USED in all cases other than UnderDrift
        /// </summary>
        /// <param name="dataModel"></param>
        /// <param name="loadwidth"></param>
        /// <param name="length1"></param>
        /// <param name="length2"></param>
        /// <param name="permQ"></param>
        /// <param name="combicoeff"></param>
        internal void RecalculateStandardSpacings(SnowLoad dataModel, double loadwidth, double length1, double length2, double permQ, double combicoeff)
        {
            // As in the under-drift rule, missing results are computed first, which also rewrites
            // Spacings before this method replaces them.
            if (dataModel.SnowLoadResults == null)
                dataModel.SnowLoadResults = CalculatePerpendicularSituation(SnowCombinationType.Permanent, dataModel, loadwidth, "");

            double s2 = dataModel.SnowLoadResults.Drifts_s2;
            double s1 = dataModel.SnowLoadResults.Drifts_s1;

            var results = new List<double>();

            double accSpace = 0;
            // epsilon is the load on a purlin at the full spacing length2 under base snow s1
            // alone; tighter spacing near the drift keeps each purlin at that load.
            double epsilon = length2 * (permQ + combicoeff * s1);

            // Add first value
            results.Add(length1);

            // Both halves start at half the first span; accSpace starts at 0, so the first
            // position tested is length1.
            double distFromLastPurlin1 = length1 / 2;
            double distFromLastPurlin2 = length1 / 2;

            while (true)
            {
                // Only the drift excess over s1 is interpolated, with s2 − s1 at 0 and 0 at Lc,
                // read at the next purlin position; a negative value or a position past Lc ends
                // the loop.
                double heightBetweenPurlins = combicoeff * GetCurrentVal(s2 - s1, 0, dataModel.SnowLoadResults.Drifts_Lc, accSpace + distFromLastPurlin2 + distFromLastPurlin2);
                if (heightBetweenPurlins < 0)
                    break;
                if (dataModel.SnowLoadResults.Drifts_Lc < accSpace + distFromLastPurlin2 + distFromLastPurlin2)
                    break;

                // Example: length1 1, length2 2, permQ 0.5, combicoeff 1, s1 1 gives epsilon 3; an
                // excess of 1.0 makes ftemp 2.5 and newValue 1.2, the far half 1.2 − 0.5 = 0.7,
                // the added spacing 1.4 and the next position 2.4.
                double ftemp = permQ + heightBetweenPurlins + combicoeff * s1;
                double newValue = epsilon / ftemp;
                accSpace += (2 * distFromLastPurlin2);

                // Add a space to the list
                distFromLastPurlin1 = newValue - distFromLastPurlin2;
                // Spacings never exceed length2 and are rounded to three decimals, while the
                // unclamped half carries into the next step.
                results.Add(Math.Round(Math.Min(distFromLastPurlin1 + distFromLastPurlin1, length2), 3));
                distFromLastPurlin2 = distFromLastPurlin1;
            }
            dataModel.Spacings = results;
        }

        /// <summary>
        /// Gets the interpolated value at the current point
        /// </summary>
        /// <param name="higherVal">Value at the start</param>
        /// <param name="lowerVal">Value at distance d</param>
        /// <param name="d">D</param>
        /// <param name="current">Current position</param>
        /// <returns></returns>
        double GetCurrentVal(double higherVal, double lowerVal, double d, double current)
        {
            // Passes (0, higherVal) and (d, lowerVal) as the two end points with current as the
            // argument.
            return MathHelper.Interpolate(0, higherVal, d, lowerVal, current);
        }
    }
}
