/*
 * Attribute type taking one string argument, applied at assembly level.
 */
using System;

namespace Holders
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
