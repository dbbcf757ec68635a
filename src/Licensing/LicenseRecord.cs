/*
 * Plain holder pairing a name and a type string with a date; Date stays DateTime.MinValue until
 * set.
 */
namespace Licensing
{
    using System;

    internal sealed class LicenseRecord
    {
        private string _p_name;
        private string _p_type;
        private DateTime _i_date;

        public LicenseRecord() { }

        internal string Name { get { return this._p_name; } set { this._p_name = value; } }

        internal string Type { get { return this._p_type; } set { this._p_type = value; } }

        internal DateTime Date { get { return this._i_date; } set { this._i_date = value; } }
    }
}
