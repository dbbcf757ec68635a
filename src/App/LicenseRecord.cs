/*
 * Holds one parsed license entry: a name, a type string that decides whether FindDate or
 * FindExpiry finds it, and a date that LicenseParser sets to the last millisecond of its day.
 */
namespace App
{
    using System;

    internal sealed class LicenseRecord
    {
        // Fields.
        private String name;

        private String type;

        /// <summary>
        /// Date stays DateTime.MinValue until it is set.
        /// </summary>
        private DateTime date;

        // Properties.
        internal String Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        internal String Type
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
            }
        }

        internal DateTime Date
        {
            get
            {
                return this.date;
            }

            set
            {
                this.date = value;
            }
        }
    }
}
