/*
 * Computes wind-load coefficients and loads for the regions of a flat roof with parapets, storing
 * each result in the model's RegionResults dictionary under its region key. The constructor fixes
 * the list of regions that every later loop walks. CalulateCpe10 fills the external coefficients
 * from a table chosen by country, CalulateCpi10 derives the internal and combined coefficients
 * from them, and CalulateW10 turns those into loads. They must run in that order, because each
 * step reads values the previous one stored.
 */
using Pelvilor.DataModel.Wind;
using System;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Výpočet zatížení větrem pro ploché střechy s atikami nebo atika bez odsazení
    /// </summary>
    public class WindCalcFlatRoofAtic : WindCalcFlatRoof
    {

        public WindCalcFlatRoofAtic()
        {
            // Each later method touches only these keys, so a region left out here gets no
            // coefficient or load.
            types = new System.Collections.Generic.List<TypeRegion>() { TypeRegion.A, TypeRegion.AB, TypeRegion.ATA, TypeRegion.ATB, TypeRegion.ATD, TypeRegion.ATE, TypeRegion.ATF, TypeRegion.ATG };
        }
        /// <summary>
        /// Výpočet koeficientů vnějšího přetlaku, bez odsazení atik <seealso cref="WindLoad.RefHeightRidgeAndAtic"/> a <seealso cref="WindLoad.HeightAtic"/>
        /// </summary>
        /// <param name="model"></param>
        public override void CalulateCpe10(ref WindLoad model)
        {
            // Ratio of parapet height to reference height, used as the table lookup argument; for
            // example 1.0 / 10.0 gives 0.1.
            double h = model.HeightAtic / model.RefHeightRidgeAndAtic;
            WindLoadTableCoefficientOfExternalPressureForFlatRoofsBase windLoadTableCoefficientOfExternalPressureForFlatRoofs = null;
            // The Slovak country code selects the Slovak table; every other code uses the default
            // table.
            if (model.CountryCode == DataModel.CountryCode.Sk)
            {
                windLoadTableCoefficientOfExternalPressureForFlatRoofs = new WindLoadTableCoefficientOfExternalPressureForFlatRoofsSk();
            }
            else
            {
                windLoadTableCoefficientOfExternalPressureForFlatRoofs = new WindLoadTableCoefficientOfExternalPressureForFlatRoofs();
            }
            foreach (TypeRegion key in types)
            {

                // Existing entries are updated in place, so their other stored fields are kept.
                if (model.RegionResults.ContainsKey(key))
                {
                    model.RegionResults[key].Cpe10 = windLoadTableCoefficientOfExternalPressureForFlatRoofs.WithAtics.GetValue(key, h, false);
                }
                else
                {
                    model.RegionResults.Add(key, new WLTRegionResult()
                    {
                        Cpe10 = windLoadTableCoefficientOfExternalPressureForFlatRoofs.WithAtics.GetValue(key, h, false)
                    });
                }
            }

            #region vnitrni tlak vz z=ze 
            // After the table lookup, AB, ATE and ATB are overwritten with zero whatever the table
            // returned.
            if (model.RegionResults.ContainsKey(TypeRegion.AB))
            {
                model.RegionResults[TypeRegion.AB].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(TypeRegion.AB, new WLTRegionResult()
                {
                    Cpe10 = 0
                });
            }

            if (model.RegionResults.ContainsKey(TypeRegion.ATE))
            {
                model.RegionResults[TypeRegion.ATE].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(TypeRegion.ATE, new WLTRegionResult()
                {
                    Cpe10 = 0
                });
            }

            if (model.RegionResults.ContainsKey(TypeRegion.ATB))
            {
                model.RegionResults[TypeRegion.ATB].Cpe10 = 0;
            }
            else
            {
                model.RegionResults.Add(TypeRegion.ATB, new WLTRegionResult()
                {
                    Cpe10 = 0
                });
            }
            #endregion
        }


        public override void CalulateCpi10(ref WindLoad model)
        {
            WindLoadTableCoefficientOfExternalPressureForFlatRoofs windLoadTableCoefficientOfExternalPressureForFlatRoofs = new WindLoadTableCoefficientOfExternalPressureForFlatRoofs();
            foreach (TypeRegion key in types)
            {
                // A negative or NaN Cpe10 gives -|CpiInternalPressure|, and zero or above gives
                // +|CpiInternalSuction|. For example, Cpe10 -1.2 with an internal pressure of 0.2
                // gives Cpi10 -0.2 and Cp10 -1.4.
                model.RegionResults[key].Cpi10 = (!(model.RegionResults[key].Cpe10 >= 0.0) ? (-Math.Abs(model.CpiInternalPressure)) : Math.Abs(model.CpiInternalSuction));
                model.RegionResults[key].Cp10 = model.RegionResults[key].Cpi10 + model.RegionResults[key].Cpe10;
            }
        }

        public override void CalulateW10(ref WindLoad model) 
		{
            foreach (TypeRegion key in types)
            {
                // Uses the parapet dynamic pressure; for example 0.8 × -1.4 gives W10 -1.12.
                model.RegionResults[key].W10 = model.MaximumDynamicPressureAtic * model.RegionResults[key].Cp10;
            }
        }

    }
}
