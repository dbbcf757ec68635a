/*
 * Declares an internal attribute whose constructor accepts a string and discards it.
 */
using System.Runtime.CompilerServices;

namespace App.Holders
{
    internal class AssemblyInfoAttribute : System.Attribute
    {
        public AssemblyInfoAttribute(string str)
        {

        }
    }
}
