using System;
using System.Collections.Generic;

namespace PrideZa.License.Seat
{
    /// <summary>
    /// The seat this program holds: its features and when it is valid.
    /// </summary>
    public interface ISeatStatus
    {
        List<IFeature> ReservedFeatures { get; }

        DateTime ValidFrom { get; }

        DateTime ValidTo { get; }
    }
}
