/*
 * Holds fixed licensing settings that the constructor sets once and read-only properties expose.
 * The customer and product numbers, the three unsigned values and the force-registration flag are
 * literal constants, while the license mode comes from StringTable entry 1.
 */
namespace App
{
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows;

    /// <summary>
    /// All fields are readonly, so an instance cannot change after construction, and every new
    /// instance carries the same values.
    /// </summary>
    internal sealed class LicenseConfig
    {
        // Fields.
        private readonly bool forceReg;

        private readonly string clientId;

        private readonly string licenseMode;

        private readonly string daemonIp;

        private readonly string daemonPort;

        private readonly string daemonUser;

        private readonly string daemonPass;

        private readonly int customerId;

        private readonly int productId;

        private readonly uint x;

        private readonly uint y;

        private readonly uint z;

        // Constructors.
        internal LicenseConfig()
        {
            customerId = 5249;
            productId = 100;
            x = 458U;
            y = 589U;
            z = 256U;
            forceReg = false;
            // The mode is looked up each time an instance is built, so it follows whatever
            // StringTable returns for index 1 at that moment.
            this.licenseMode = StringTable.GetString(1);
        }

        // Properties.
        internal bool ForceReg
        {
            get
            {
                return this.forceReg;
            }
        }

        internal string ClientID
        {
            get
            {
                return this.clientId;
            }
        }

        internal string LicenseMode
        {
            get
            {
                return this.licenseMode;
            }
        }

        internal string DaemonIP
        {
            get
            {
                return this.daemonIp;
            }
        }

        internal string DaemonPort
        {
            get
            {
                return this.daemonPort;
            }
        }

        internal string DaemonUser
        {
            get
            {
                return this.daemonUser;
            }
        }

        internal string DaemonPass
        {
            get
            {
                return this.daemonPass;
            }
        }

        internal int CustomerID
        {
            get
            {
                return this.customerId;
            }
        }

        internal int ProductID
        {
            get
            {
                return this.productId;
            }
        }

        /// <summary>
        /// X, Y and Z return the unsigned values 458, 589 and 256 set in the constructor; nothing
        /// in this class uses them itself.
        /// </summary>
        internal uint X
        {
            get
            {
                return this.x;
            }
        }

        internal uint Y
        {
            get
            {
                return this.y;
            }
        }

        internal uint Z
        {
            get
            {
                return this.z;
            }
        }

        /// <summary>
        /// States are numbered from 0, so a default LicenseState value is Inactive.
        /// </summary>
        internal enum LicenseState
        {
            Inactive = 0,
            Trial = 1,
            Licensed = 2,
            Expired = 3
        }
    }
}
