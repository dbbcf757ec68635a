/*
 * Groups the fire-resistance data, purlin stability restriction and country code, plus a flag that
 * defaults to false.
 */
using Pelvilor.DataModel;

namespace Pelvilor.Common.FireResistance;

public class FireResistanceArgs
{
    public FireResistanceData Data { get; set; }
    public StabilityRestriction PurlinStability { get; set; }
    public CountryCode CountryCode { get; set; }
    public bool CanInputNormalForce { get; set; } = false;
}
