/*
 * Declares an access-check contract: two plain methods return the enum result, while the two
 * attribute-marked methods take their id wrapped in IntParam and return a ServiceValidationResult.
 */
using SyneLin.WsLib;
using System;
using System.Runtime.InteropServices;

namespace SyneLin.Common
{
    public enum AccessValidationResult
    { Permitted = 0, Refused = 1 }

    [Guid("8DD1C5CD-B99C-4D99-BC59-0B2025DD17EC")]
    [WsServiceInterface()]
    public interface IAccessValidationService : IDisposable
    {
        AccessValidationResult IsServiceAvailable(int serviceId);
        AccessValidationResult NotifyServiceUse(int serviceId);
        [WsServiceMethod()]
        ServiceValidationResult NotifyServiceUsage(IntParam serviceId);
        [WsServiceMethod()]
        ServiceValidationResult ValidateAccess(IntParam serviceIdParam);
    }
}
