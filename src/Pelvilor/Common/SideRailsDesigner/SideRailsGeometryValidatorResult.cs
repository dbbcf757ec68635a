using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace Pelvilor.Common.SideRailsDesigner
{
    /// <summary>
    /// Pack of all validator errors.
    /// </summary>
    public class SideRailsGeometryValidatorResult
    {
        private readonly SideRailsGeometryValidatorErrorsConverter _errorConverter;
        private readonly List<SideRailsGeometryValidatorErrors> _errors;

        /// <summary>
        /// Initializes result pack of SideRailsGeometry validator errors.
        /// </summary>
        internal SideRailsGeometryValidatorResult(SideRailsGeometryValidatorErrorsConverter errorConverter, IEnumerable<SideRailsGeometryValidatorErrors> errors)
        {
            _errorConverter = errorConverter;
            // The errors are copied so that later calls to Validate, which clear the shared set,
            // do not change this result.
            _errors = errors.ToList();
        }

        /// <summary>
        /// Returns list of all validator errors. (Not converted to messages)
        /// </summary>
        public IEnumerable<SideRailsGeometryValidatorErrors> GetAllErrors()
        {
            return _errors;
        }

        /// <summary>
        /// Returns list of all validator error messages.
        /// </summary>
        public IEnumerable<string> GetErrorMessages()
        {
            // Error messages always use the current UI culture, while warning messages accept a
            // culture to use.
            return _errors.Where(x => IsError(x)).Select(x => _errorConverter.GetMessage(Thread.CurrentThread.CurrentUICulture, x));
        }

        /// <summary>
        /// Returns list of all validator warning messages.
        /// </summary>
        public IEnumerable<string> GetWarningMessages(CultureInfo culture = null)
        {
            return _errors.Where(x => !IsError(x)).Select(x => _errorConverter.GetMessage(culture ?? Thread.CurrentThread.CurrentUICulture, x));
        }

        /// <summary>
        /// Checks if compiled errors contains defined SideRailsGeometryValidatorErrors error.
        /// </summary>
        public bool HasError(SideRailsGeometryValidatorErrors error)
        {
            return _errors.Contains(error);
        }

        /// <summary>
        /// Returns bool value which indicates that validation contains any kind of error message.
        /// </summary>
        public bool AnyErrors()
        {
            // Warnings count too, so this is true even when only notices are present.
            return _errors.Count > 0;
        }

        /// <summary>
        /// Everything not listed is treated as a blocking error. New enum values therefore default
        /// to errors.
        /// </summary>
        private static bool IsError(SideRailsGeometryValidatorErrors error)
        {
            switch (error)
            {
                case SideRailsGeometryValidatorErrors.StiffenersRequiredEverywhere:
                case SideRailsGeometryValidatorErrors.NonStandardCladding:
                case SideRailsGeometryValidatorErrors.MoreStiffenersRequired:
                case SideRailsGeometryValidatorErrors.MoreStiffenersRequiredAboveHole:
                case SideRailsGeometryValidatorErrors.StiffenersRequiredEverywhereSelfBearingWithHoles:
                case SideRailsGeometryValidatorErrors.StiffenersRequiredEverywhereSelfBearing:
                case SideRailsGeometryValidatorErrors.NonStandardCladdingSelfBearingWithHoles:
                case SideRailsGeometryValidatorErrors.NonStandardCladdingSelfBearing:
                case SideRailsGeometryValidatorErrors.SelfBearingWeightTransfer:
                case SideRailsGeometryValidatorErrors.HasAHoleMessage:
                    return false;
            }

            return true;
        }
    }
}
