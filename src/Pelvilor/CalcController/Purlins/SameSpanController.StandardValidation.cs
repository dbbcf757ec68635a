/*
 * Decides whether same-span input can use the standard calculation, returning false at the first
 * disqualifying feature and true only when none is found. A reinforcement profile always
 * disqualifies. The pressure branch rejects point loads, snow drifts that differ from their base
 * snow values, and uneven pressure wind zones. The uplift branch repeats the load check and
 * applies the same zone tests to uplift zones. The validate argument picks which branches run.
 */
using System;
using System.Linq;

using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Controller realizující výpočet čištínu pro rozpětí ve všech polích.
    /// </summary>
    public partial class SameSpanController : CalculationController
    {
        public static Boolean CanCalculateAsStandard(SameSpanData data, WindValidationType validate = WindValidationType.Both)
        {
            // This check runs before, and regardless of, the validation type.
            if (data.ReinforceProfile != null)
            {
                return false;
            }

            if (validate == WindValidationType.PressureOnly || validate == WindValidationType.Both)
            {
                // An empty load-force collection passes even when the flag is set.
                if (data.IsLoadForces)
                {
                    if (data.LoadForces.Any())
                    {
                        return false;
                    }
                }

                if (data.IsSnowDrifts)
                {
                    // A drift equal to the snow load counts as no drift, so only a differing value
                    // disqualifies.
                    if (data.SnowDrifts.Value != data.SnowLoad)
                    {
                        return false;
                    }
                }

                if (data.IsSnowLoadAc)
                {
                    if (data.IsSnowDriftsAcc1)
                    {
                        if (data.SnowDriftsAcc1.Value != data.SnowLoadAc)
                        {
                            return false;
                        }
                    }
                }

                if (data.IsSnowLoadAcc_2)
                {
                    if (data.IsSnowDriftsAcc2)
                    {
                        if (data.SnowDriftsAcc2.Value != data.SnowLoadAcc_2)
                        {
                            return false;
                        }
                    }
                }

                // Compares each neighbouring pair of zones, limited by both the stored count and
                // the declared zone count; with one zone or fewer, nothing is compared.
                for (var i = 0; i < (data.WindZonesPressure.Count() - 1) && i < (data.NumberOfWindZonesPressure - 1); i++)
                {
                    WindZone first = data.WindZonesPressure[i];
                    WindZone last = data.WindZonesPressure[i + 1];

                    // Values are compared in tens with banker's rounding: 124 and 126 become 12.4
                    // and 12.6, round to 12 and 13, and fail; 115 and 125 both round to 12 and
                    // pass.
                    if (Math.Round(first.Value / 10, 0, MidpointRounding.ToEven) != Math.Round(last.Value / 10, 0, MidpointRounding.ToEven))
                    {
                        return false;
                    }

                    // A zone whose length differs from the bay must also match its neighbour to
                    // the nearest whole unit, not just the nearest ten.
                    if (first.Length != data.BayLength)
                    {
                        if (Math.Round(first.Value, 0) != Math.Round(last.Value, 0))
                        {
                            return false;
                        }
                    }
                }
            }

            if (validate == WindValidationType.UpliftOnly || validate == WindValidationType.Both)
            {
                if (data.IsLoadForces)
                {
                    if (data.LoadForces.Any())
                    {
                        return false;
                    }
                }

                for (var i = 0; i < (data.WindZonesUplift.Count() - 1) && i < (data.NumberOfWindZonesUplift - 1); i++)
                {
                    WindZone first = data.WindZonesUplift[i];
                    WindZone last = data.WindZonesUplift[i + 1];

                    if (Math.Round(first.Value / 10, 0, MidpointRounding.ToEven) != Math.Round(last.Value / 10, 0, MidpointRounding.ToEven))
                    {
                        return false;
                    }
                }

                // The uplift length test runs as a second pass, only after every pair has passed
                // the tens test.
                for (var i = 0; i < (data.WindZonesUplift.Count() - 1) && i < (data.NumberOfWindZonesUplift - 1); i++)
                {
                    WindZone first = data.WindZonesUplift[i];
                    WindZone last = data.WindZonesUplift[i + 1];

                    if (first.Length != data.BayLength)
                    {
                        if (Math.Round(first.Value, 0) != Math.Round(last.Value, 0))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }
    }
}
