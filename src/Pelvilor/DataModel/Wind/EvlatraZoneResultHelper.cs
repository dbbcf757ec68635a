/*
 * Maps a wind-region enum value to the short zone label used for display. Variant values such as
 * the "minus", "R", "180" and "PP" forms are first folded onto their base region, and a few values
 * return a fixed label at once. Anything else is turned into its enum name, and a leading "W" is
 * dropped.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Xml.Serialization;

// ReSharper disable IdentifierTypo
// ReSharper disable RedundantNameQualifier
// ReSharper disable BuiltInTypeReferenceStyle
// ReSharper disable CompareOfFloatsByEqualityOperator
// ReSharper disable RedundantIfElseBlock

namespace Pelvilor.DataModel.Wind
{
    internal static class EvlatraZoneResultHelper
    {
        /// <summary>
        /// Reassigning region only changes the local copy of the argument. Lminus becomes L and
        /// yields "L". WPS becomes P and yields "P". Values not named in the switch, such as F
        /// itself, pass through unchanged and become their enum name.
        /// </summary>
        internal static string GetZoneName(this TypeRegion region)
        {
            switch (region)
            {
                case TypeRegion.Lminus:
                    region = TypeRegion.L;
                    break;
                case TypeRegion.LEminus:
                    region = TypeRegion.LE;
                    break;
                case TypeRegion.L1minus:
                    region = TypeRegion.L1;
                    break;

                case TypeRegion.L2minus:
                    region = TypeRegion.L2;
                    break;

                case TypeRegion.HEminus:
                    region = TypeRegion.HE;
                    break;

                case TypeRegion.Hminus:
                    region = TypeRegion.H;
                    break;

                case TypeRegion.H1minus:
                    region = TypeRegion.H1;
                    break;

                case TypeRegion.H2minus:
                    region = TypeRegion.H2;
                    break;

                case TypeRegion.L1B:
                    region = TypeRegion.B;
                    break;

                // This case and the WA…/WC… cases return directly, so their labels skip the "W"
                // stripping below. WA1B1S gives "A1" rather than anything derived from its own
                // name.
                case TypeRegion.L1S:
                    return "S";

                case TypeRegion.PP1:
                    region = TypeRegion.P1;
                    break;

                case TypeRegion.PP2:
                    region = TypeRegion.P2;
                    break;

                case TypeRegion.PP3:
                    region = TypeRegion.P3;
                    break;

                case TypeRegion.PP4:
                    region = TypeRegion.P4;
                    break;

                // Three variants fold onto F; FR, F180 and Flow all yield "F".
                case TypeRegion.FR:
                case TypeRegion.F180:
                case TypeRegion.Flow:
                    region = TypeRegion.F;
                    break;

                case TypeRegion.G180:
                case TypeRegion.GR:
                    region = TypeRegion.G;
                    break;

                case TypeRegion.HR:
                    region = TypeRegion.H;
                    break;

                case TypeRegion.IR:
                    region = TypeRegion.I;
                    break;

                case TypeRegion.WPS:
                case TypeRegion.WPPS:
                    region = TypeRegion.P;
                    break;
                case TypeRegion.WA1B1S:
                    return "A1";
                case TypeRegion.WA2B2S:
                    return "A2";
                case TypeRegion.WA3B3S:
                    return "A3";
                case TypeRegion.WC1D1S:
                    return "C1";
                case TypeRegion.WC2D2P:
                    return "C2";
            }

            // Any resulting name that begins with "W" loses its first character. This covers the
            // W-prefixed values that the switch does not map to another region.
            var result = region.ToString();
            if (result.StartsWith("W"))
                result = result.Substring(1);
            return result;
        }
    }
}
