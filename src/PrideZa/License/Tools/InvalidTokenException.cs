/*
 * Exception that carries how a caller should recover from a bad token. When a token is given, it
 * also stores the token's Id in Data under a resource-string key. The two shorter constructors
 * chain to the full one, passing null for the token or the inner exception.
 */
using Licensing;
using System;

namespace PrideZa.License.Tools
{
    public class InvalidTokenException : Exception
    {
        public InvalidTokenException(string invalidityReasonMessage, InvalidTokenRecoveryType recoveryType, JwtTokenBase jwtToken, Exception innerException) : base(invalidityReasonMessage, innerException)
        {
            this.recoveryType = recoveryType;
            // A null token adds no Data entry, so readers of Data must not expect the Id key to be
            // there.
            if (jwtToken != null)
            {
                Data.Add(ResourceStrings.GetString(0x12EB), jwtToken.Id);
            }
        }

        public InvalidTokenException(string invalidityReasonMessage, InvalidTokenRecoveryType recoveryType, JwtTokenBase jwtToken) : this(invalidityReasonMessage, recoveryType, jwtToken, null)
        {
        }

        public InvalidTokenException(string invalidityReasonMessage, InvalidTokenRecoveryType recoveryType, Exception innerException) : this(invalidityReasonMessage, recoveryType, null, innerException)
        {
        }

        #region Properties and Indexers

        public InvalidTokenRecoveryType RecoveryType => recoveryType;

        #endregion

        #region Fields

        private readonly InvalidTokenRecoveryType recoveryType;

        #endregion
    }
}
