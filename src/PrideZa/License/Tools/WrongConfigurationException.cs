using System;

namespace PrideZa.License.Tools
{
    /// <summary>
    /// Exception that only passes its message on to Exception.
    /// </summary>
    public class WrongConfigurationException : Exception
    {
        public WrongConfigurationException(string mesage) : base(mesage)
        {
        }
    }
}
