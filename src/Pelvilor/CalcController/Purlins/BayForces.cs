/*
 * Holds one bay's section force lists for the download and uplift load situations. Only code
 * inside this assembly can set them.
 */
using Pelvilor.CalcController.Checks;
using System.Collections.Generic;

namespace Pelvilor.CalcController.Purlins
{
    public class BayForces
    {
        public BayForces()
        {
 
        }
        public IList<ISectionForces2D> ForcesDownload { get; internal set; }
        public IList<ISectionForces2D> ForcesUplift { get; internal set; }
    }
}
