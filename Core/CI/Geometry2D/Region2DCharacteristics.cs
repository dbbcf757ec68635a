using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D
{
    /// <summary>
    /// The area of regions given by their outlines: each outline's area less its openings'.
    /// </summary>
    public class Region2DCharacteristics
    {
        public Characteristics.Characteristics Calculate(IEnumerable<IRegion2D> regions)
        {
            double area = regions.Where(r => r?.Outline != null)
                .Sum(r => r.Outline.GetArea() - r.Openings.Sum(o => o.GetArea()));
            return new Characteristics.Characteristics { A = area };
        }
    }
}
