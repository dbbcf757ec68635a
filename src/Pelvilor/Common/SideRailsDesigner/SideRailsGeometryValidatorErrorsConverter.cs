/*
 * Turns validator error flags into localized message text by looking up resource strings for a
 * given culture and filling in their placeholders. The numeric limits are passed as literals that
 * match the validator's bounds. The stiffener messages read the validator's current stiffener
 * properties at the moment they are formatted.
 */
using System;
using System.Globalization;
using Pelvilor.DataModel;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.SideRailsDesigner
{
    /// <summary>
    /// Provides methods that convert SideRailsGeometryValidatorErrors to user friendly message
    /// </summary>
    internal class SideRailsGeometryValidatorErrorsConverter
    {
        /// <summary>
        /// Kept in thousandths of the value given to the constructor.
        /// </summary>
        private double _claddingWeight;
        private WallCladdingType _claddingType;
        private readonly SideRailsGeometry _geometry;
        /// <summary>
        /// Kept by reference, so the messages show the validator's latest stiffener figures.
        /// </summary>
        private readonly SideRailsGeometryValidator _validator;

        /// <summary>
        /// Provides methods that convert SideRailsGeometryValidatorErrors to user friendly message
        /// </summary>
        public SideRailsGeometryValidatorErrorsConverter(SideRailsGeometry geometry, SideRailsGeometryValidator validator, double claddingWeight, WallCladdingType claddingType)
        {
            _geometry = geometry;
            _validator = validator;
            // For example, a weight of 650 is stored and printed as 0.65.
            _claddingWeight = claddingWeight / 1000; // convert to kN/m to better print in Message  
            _claddingType = claddingType;
        }

        /// <summary>
        /// Gets user friendly message for defined validator result
        /// </summary>
        public string GetMessage(CultureInfo culture, SideRailsGeometryValidatorErrors error)
        {
            // Each case supplies the placeholder values its resource string expects; the keys and
            // the argument order must stay in step with the resources.
            switch (error)
            {
                case SideRailsGeometryValidatorErrors.WallWidthOutOfRange:
                    // These limits repeat the validator's width bounds of 3 and 14; change both
                    // places together.
                    return string.Format(GetString(culture, "SR_WallWidthOutOfRange"), 3, 14);

                case SideRailsGeometryValidatorErrors.WallHeightOutOfRange:
                    return string.Format(GetString(culture, "SR_WallHeightOutOfRange"), 2, 20);

                case SideRailsGeometryValidatorErrors.StiffenersRequiredEverywhere:
                    return GetString(culture, "SR_StiffenersRequiredEverywhere");

                case SideRailsGeometryValidatorErrors.NonStandardCladding:
                    return GetString(culture, "SR_NonStandardCladding");

                case SideRailsGeometryValidatorErrors.MoreStiffenersRequired:
                    // The wording depends on the cladding type, so the choice is made in a
                    // separate method.
                    return GetMoreStiffenersRequiredMessage(culture);

                case SideRailsGeometryValidatorErrors.MoreStiffenersRequiredAboveHole:
                    return GetMoreStiffenersRequiredAboveHoleMessage(culture);

                case SideRailsGeometryValidatorErrors.InvalidStiffenersAngle:
                    return GetString(culture, "SR_InvalidStiffenersAngle");

                case SideRailsGeometryValidatorErrors.NumberOfSideRailsWeightGroupsOverLimit:
                    return string.Format(GetString(culture, "SR_NumberOfSideRailsWeightGroupsOverLimit"), 8);

                case SideRailsGeometryValidatorErrors.RowHeightOutOfRange:
                    return string.Format(GetString(culture, "SR_RowHeightOutOfRange"), 0.5, 4);

                case SideRailsGeometryValidatorErrors.InvalidStrutCount:
                    return GetString(culture, "SR_InvalidStrutCount");

                case SideRailsGeometryValidatorErrors.SelfBearingWeightTransfer:
                    return GetString(culture, "SR_SelfbearingCladdingNotice");

                case SideRailsGeometryValidatorErrors.StiffenersRequiredEverywhereSelfBearing:
                    // The self-bearing messages print only the scaled cladding weight.
                    return string.Format(GetString(culture, "SR_StiffenersRequiredEverywhereSelfBearing"), _claddingWeight);
                case SideRailsGeometryValidatorErrors.StiffenersRequiredEverywhereSelfBearingWithHoles:
                    return string.Format(GetString(culture, "SR_StiffenersRequiredEverywhereSelfBearingWithHoles"), _claddingWeight);
                case SideRailsGeometryValidatorErrors.NonStandardCladdingSelfBearing:
                    return string.Format(GetString(culture, "SR_NonStandardCladdingSelfBearing"), _claddingWeight);
                case SideRailsGeometryValidatorErrors.NonStandardCladdingSelfBearingWithHoles:
                    return string.Format(GetString(culture, "SR_NonStandardCladdingSelfBearingWithHoles"), _claddingWeight);

                case SideRailsGeometryValidatorErrors.HasAHoleMessage:
                    return GetString(culture, "SR_HoleInWallMessage");
            }

            // An enum value without a case throws, so every new error flag needs a message here.
            throw new NotImplementedException();
        }

        private string GetMoreStiffenersRequiredMessage(CultureInfo culture)
        {
            // The arguments, in order, are the scaled weight, wall width, minimum stiffener count
            // and part length, for both cladding types.
            if (_claddingType == WallCladdingType.SelfBearing)
            {
                return string.Format(
                    GetString(culture, "SR_CladdingRuleStiffenersSelfBearing"),
                    _claddingWeight, _geometry.Width, _validator.MinimumNumberOfStiffenersPerPartLength,
                    _validator.StiffenersPartLength);

            }
            if (_claddingType == WallCladdingType.Suspended)
            {
                return string.Format(
                    GetString(culture, "SR_CladdingRuleStiffenersSuspended"),
                    _claddingWeight, _geometry.Width, _validator.MinimumNumberOfStiffenersPerPartLength,
                    _validator.StiffenersPartLength);
            }

            // Cladding types other than these two have no wording and throw.
            throw new NotImplementedException();
        }

        private string GetMoreStiffenersRequiredAboveHoleMessage(CultureInfo culture)
        {
            // Same arguments as above, with resource keys for loads above a hole.
            if (_claddingType == WallCladdingType.SelfBearing)
            {
                return string.Format(
                    GetString(culture, "SR_CladdingRuleStiffenersAboveHoleSelfBearing"),
                    _claddingWeight, _geometry.Width, _validator.MinimumNumberOfStiffenersPerPartLength,
                    _validator.StiffenersPartLength);
            }
            if (_claddingType == WallCladdingType.Suspended)
            {
                return string.Format(
                    GetString(culture, "SR_CladdingRuleStiffenersAboveHoleSuspended"),
                    _claddingWeight, _geometry.Width, _validator.MinimumNumberOfStiffenersPerPartLength,
                    _validator.StiffenersPartLength);
            }

            throw new NotImplementedException();
        }

        private string GetString(CultureInfo culture, string key)
        {
            // Reads from the shared resource table, so the strings for the given culture come from
            // the matching satellite resources when they exist.
            return Resources.Properties.Resources.ResourceManager.GetString(key, culture);
        }
    }
}
