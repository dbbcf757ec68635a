/*
 * Holds a customer's contact details as five string properties. Each property is a plain get and
 * set over its own private field, with no validation or formatting.
 */
namespace App
{
    using System;

    /// <summary>
    /// Every field starts as null until its setter runs, and nothing here checks that the names,
    /// email or telephone are present or well formed.
    /// </summary>
    internal sealed class Customer
    {
        // Fields.
        private String firstName;

        private String lastName;

        private String companyName;

        private String email;

        private String telephone;

        // Properties.
        internal String FirstName
        {
            get
            {
                return this.firstName;
            }

            set
            {
                this.firstName = value;
            }
        }

        internal String LastName
        {
            get
            {
                return this.lastName;
            }

            set
            {
                this.lastName = value;
            }
        }

        internal String CompanyName
        {
            get
            {
                return this.companyName;
            }

            set
            {
                this.companyName = value;
            }
        }

        internal String Email
        {
            get
            {
                return this.email;
            }

            set
            {
                this.email = value;
            }
        }

        /// <summary>
        /// Telephone is kept as free text, so any digits, spaces or symbols a caller sets come back
        /// unchanged.
        /// </summary>
        internal String Telephone
        {
            get
            {
                return this.telephone;
            }

            set
            {
                this.telephone = value;
            }
        }
    }
}
