using System;
using System.Collections.Generic;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Shared wind calculation of one roof or wall type. The callers run PrepareToCalculate, then
    /// CalulateCpe10, CalulateCpi10, CalulateW10 and CalulateEvlatra on the same model; each roof
    /// type overrides the steps that differ and lists its zones in <see cref="types"/>.
    /// </summary>
    public abstract partial class WindCalcBase
    {
        /// <summary>
        /// Zones of this roof type that CalulateCpi10 and CalulateW10 visit.
        /// </summary>
        protected List<TypeRegion> types = new List<TypeRegion>();

        /// <summary>
        /// Zones of the walls (A to E along and across the building) that the wall calculation
        /// fills in CalulateCpe10 and then visits in CalulateCpi10 and CalulateW10.
        /// </summary>
        protected static readonly List<TypeRegion> wallRegions = new List<TypeRegion>()
        {
            TypeRegion.A_50_WallButLongitudial, TypeRegion.B_51_WallButLongitudial, TypeRegion.C_52_WallButLongitudial,
            TypeRegion.D_53_WallButCross, TypeRegion.E_54_WallButCross,
            TypeRegion.AA_55_WallButLongitudial, TypeRegion.BB_56_WallButLongitudial, TypeRegion.CC_57_WallButLongitudial,
            TypeRegion.DD_58_WallButCross, TypeRegion.EE_59_WallButCross
        };

        public virtual WindLoad PrepareToCalculate(WindLoad model)
        {
            return model;
        }

        public virtual void CalulateCpe10(ref WindLoad model)
        {
        }

        /// <summary>
        /// A negative (or NaN) Cpe10 adds -|CpiInternalPressure|, zero or positive adds +|CpiInternalSuction|;
        /// Cp10 is the sum. CalulateCpe10 must run first, so that every zone in types exists.
        /// </summary>
        public virtual void CalulateCpi10(ref WindLoad model)
        {
            foreach (TypeRegion key in types)
            {
                WLTRegionResult result = model.RegionResults[key];
                result.Cpi10 = !(result.Cpe10 >= 0.0) ? -Math.Abs(model.CpiInternalPressure) : Math.Abs(model.CpiInternalSuction);
                result.Cp10 = result.Cpi10 + result.Cpe10;
            }
        }

        /// <summary>
        /// Net load per zone from the peak velocity pressure of the roof.
        /// </summary>
        public virtual void CalulateW10(ref WindLoad model)
        {
            foreach (TypeRegion key in types)
            {
                model.RegionResults[key].W10 = model.MaximumDynamicPressureRoof * model.RegionResults[key].Cp10;
            }
        }

        public virtual void CalulateEvlatra(ref WindLoad model)
        {
        }

        /// <summary>
        /// Message that stops the calculation, or empty when the model can be calculated; no roof
        /// type of the base refuses one.
        /// </summary>
        public virtual string ValidateCalculate(WindLoad model)
        {
            return string.Empty;
        }

        /// <summary>
        /// Zones offered for longitudinal wind; a roof type with selectable zones overrides it.
        /// </summary>
        public virtual List<ListItemData> GetZoneLongitudinalForSelectBox(ViewState openFromModule, WindLoad model = null)
        {
            return new List<ListItemData>();
        }

        /// <summary>
        /// Zones offered for cross wind; a roof type with selectable zones overrides it.
        /// </summary>
        public virtual List<ListItemData> GetZoneCrossForSelectBox(ViewState OpenFromModule)
        {
            return new List<ListItemData>();
        }

        /// <summary>
        /// Writes Cpe10 of one zone, updating an existing entry or adding a new one.
        /// </summary>
        protected static void SetCpe10(WindLoad model, TypeRegion key, double cpe10)
        {
            if (model.RegionResults.ContainsKey(key))
                model.RegionResults[key].Cpe10 = cpe10;
            else
                model.RegionResults.Add(key, new WLTRegionResult() { Cpe10 = cpe10 });
        }

        /// <summary>
        /// Edge length e = min(b, 2h) of the zones, b being the side across the wind.
        /// </summary>
        protected static double ZoneLength(double crossWidth, double height)
        {
            return Math.Min(crossWidth, 2 * height);
        }
    }
}
