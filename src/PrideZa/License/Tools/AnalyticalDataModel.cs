/*
 * Data model holding a seat-reservation flag set at construction, plus product version, user,
 * machine and domain names. Those four values are read from the environment on every access and
 * never cached.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace PrideZa.License.Tools
{
    public class AnalyticalDataModel
    {
        public AnalyticalDataModel(bool keepSeatReserved)
        {
            SeatKeptReserrved = keepSeatReserved;
        }

        /// <summary>
        /// Each read opens the file version info of the executing assembly's file again.
        /// </summary>
        public string ProductVersion => FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
        public string SystemUserName => Environment.UserName;
        public string MachineName => Environment.MachineName;
        public string ComputerDomain => Environment.UserDomainName;
        public bool SeatKeptReserrved { get => seatKeptReserved; set => seatKeptReserved = value; }

        private bool seatKeptReserved;
    }
}
