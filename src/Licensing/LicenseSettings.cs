/*
 * Read-only license settings fixed at construction. The customer and product IDs and the three
 * uint seeds get constant values, ForceReg is false, and LicenseMode comes from resource string 1.
 */
namespace Licensing
{
    internal sealed class LicenseSettings
    {
        private readonly bool _bl_fr_reg;
        private readonly string _softid_key;
        private readonly string _license_m;
        private readonly string _app_x_ip;
        private readonly string _app_x_port;
        private readonly string _app_x_u;
        private readonly string _app_x_p;
        private readonly int _i_cs_ctd;
        private readonly int _ps_ict;
        private readonly uint _key_x;
        private readonly uint _key_y;
        private readonly uint _key_z;

        internal LicenseSettings()
        {
            _i_cs_ctd = 0x1481;
            _ps_ict = 0x64;
            _key_x = 0xA;
            _key_y = 0x3E7;
            _key_z = 0x160;
            _bl_fr_reg = false;
            _license_m = ResourceStrings.GetString(1);
        }

        internal bool ForceReg { get { return this._bl_fr_reg; } }

        /// <summary>
        /// The constructor assigns neither this field nor the four Daemon fields, so these
        /// properties read as null.
        /// </summary>
        internal string ClientID { get { return this._softid_key; } }

        internal string LicenseMode { get { return this._license_m; } }

        internal string DaemonIP { get { return this._app_x_ip; } }

        internal string DaemonPort { get { return this._app_x_port; } }

        internal string DaemonUser { get { return this._app_x_u; } }

        internal string DaemonPass { get { return this._app_x_p; } }

        internal int CustomerID { get { return this._i_cs_ctd; } }

        internal int ProductID { get { return this._ps_ict; } }

        internal uint SeedX { get { return this._key_x; } }

        internal uint SeedY { get { return this._key_y; } }

        internal uint SeedZ { get { return this._key_z; } }

        /// <summary>
        /// Tier levels with explicit values 0 to 3.
        /// </summary>
        internal enum LicenseTier
        {
            Level0 = 0, Level1 = 1, Level2 = 2, Level3 = 3,
        }
    }
}
