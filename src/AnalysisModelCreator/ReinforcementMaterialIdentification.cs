/*
 * Captures a reinforcement material together with the Ratio and Diameter read from it at
 * construction. The nested comparer treats two entries as equal only when they hold the same
 * material instance and their ratios and diameters agree within 1e-6 and 1e-5. It hashes on the
 * material alone, so entries that are equal under those tolerances land in the same bucket.
 * IsEqual instead matches a material by its Material.Id under the same tolerances.
 */
using CI;
using System.Collections.Generic;

namespace AnalysisModelCreator
{
    internal class ReinforcementMaterialIdentification
    {
        internal class EqualityComparer : IEqualityComparer<ReinforcementMaterialIdentification>
        {
            public bool Equals(ReinforcementMaterialIdentification x, ReinforcementMaterialIdentification y)
            {
                if (y == null && x == null)
                    return true;
                if (x == null || y == null)
                    return false;
                return ReferenceEquals(x.ReinforcementMaterial, y.ReinforcementMaterial) && CI.Extension.IsEqual(x.Ratio, y.Ratio, 1e-06) && CI.Extension.IsEqual(x.Diameter, y.Diameter, 1e-05);
            }

            public int GetHashCode(ReinforcementMaterialIdentification obj)
            {
                // Ratio and Diameter are left out of the hash so that values equal within
                // tolerance still hash alike; a null obj throws here.
                return obj.ReinforcementMaterial.GetHashCode();
            }
        }

        public ReinforcementMaterialIdentification(ReinforcementMaterial reinforcementMaterial)
        {
            ReinforcementMaterial = reinforcementMaterial;
            // Both values are copied as they are now, so later changes on the material do not
            // reach them.
            Ratio = reinforcementMaterial.Ratio;
            Diameter = reinforcementMaterial.Diameter;
        }

        internal ReinforcementMaterial ReinforcementMaterial { get; }
        internal double Ratio { get; }
        internal double Diameter { get; }

        public bool IsEqual(ReinforcementMaterial x)
        {
            if (this.ReinforcementMaterial == null && x == null)
                return true;
            if (x == null || this.ReinforcementMaterial == null)
                return false;
            // Identity here is the Material.Id, not the instance the nested comparer requires.
            return x.Ratio.IsEqual(this.Ratio, 1e-06) &&
                x.Diameter.IsEqual(this.Diameter, 1e-05) &&
                x.Material.Id == this.ReinforcementMaterial.Material.Id;
        }
    }
}
