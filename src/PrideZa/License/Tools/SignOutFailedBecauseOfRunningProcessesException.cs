/*
 * Exception with a fixed resource-string message that exposes the list of other running processes
 * it was given. The list passed in is the very instance the property returns, so later changes to
 * it show through.
 */
using System;
using System.Collections.Generic;

namespace PrideZa.License.Tools
{
    public class SignOutFailedBecauseOfRunningProcessesException : Exception
    {
        #region Properties and Indexers

        public IList<string> OtherRunningProcesses => otherRunningProcesses;

        #endregion

        #region Constructors

        public SignOutFailedBecauseOfRunningProcessesException(IList<string> otherRunningProcesses) : base(Licensing.ResourceStrings.GetString(0x12F6))
        {
            this.otherRunningProcesses = otherRunningProcesses;
        }

        #endregion

        #region Fields

        private readonly IList<string> otherRunningProcesses;

        #endregion
    }
}
