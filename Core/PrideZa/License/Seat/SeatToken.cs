using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.License.Tools;

namespace PrideZa.License.Seat
{
    /// <summary>
    /// The licence server's signed reservation of a seat: for which computer (hardwareid claim), which
    /// features (features claim, comma-separated) and how long.
    /// </summary>
    public class SeatToken : JwtTokenBase
    {
        public SeatToken(string reservationToken) : base(reservationToken)
        {
        }

        public string ReservationToken => PlainTextValue;

        public string Token => PlainTextValue;

        public string HardwareId => GetRequestedJwtPayloadValue("hardwareid");

        public List<FeatureId> ReservedFeatures => GetRequestedJwtPayloadValue("features").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(x => Enum.Parse<FeatureId>(x.Trim())).ToList();

        public List<FeatureId> Features => ReservedFeatures;

        protected override string GetTokenAnonymizedValue() => this.GetAnonymizedValue();

        public override string ToString() => "SeatToken " + Id + " (" + string.Join(",", ReservedFeatures) + ") " + ValidFrom.ToString("s") + " - " + ValidTo.ToString("s");
    }
}
