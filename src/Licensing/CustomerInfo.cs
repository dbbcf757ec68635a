/*
 * Plain mutable holder for a customer's first and last name, company, email and telephone. Each
 * property reads and writes its own backing field without validation, and unset values stay null.
 */
namespace Licensing
{
    internal sealed class CustomerInfo
    {
        private string _p_fname;
        private string _p_lname;
        private string _p_cname;
        private string _p_emailid;
        private string _p_tel;

        public CustomerInfo() { }

        internal string FirstName { get { return this._p_fname; } set { this._p_fname = value; } }

        internal string LastName { get { return this._p_lname; } set { this._p_lname = value; } }

        internal string CompanyName { get { return this._p_cname; } set { this._p_cname = value; } }

        internal string Email { get { return this._p_emailid; } set { this._p_emailid = value; } }

        internal string Telephone { get { return this._p_tel; } set { this._p_tel = value; } }
    }
}
