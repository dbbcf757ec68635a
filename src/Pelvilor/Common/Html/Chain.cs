/*
 * Renders several formula parts as one string, with a single space between the texts of
 * consecutive parts.
 */
using System.Collections.Generic;
using System.Linq;

namespace Pelvilor.Common.Html
{
    public class Chain : IFormulaPart
    {
        public Chain(params IFormulaPart[] parts)
        {
            Parts = parts;
        }

        public IEnumerable<IFormulaPart> Parts { get; }

        public override string ToString()
        {
            // An empty Parts sequence yields an empty string.
            return string.Join(" ", Parts);
        }
    }
}
