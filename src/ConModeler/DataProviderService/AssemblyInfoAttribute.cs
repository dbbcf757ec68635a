/*
 * An attribute that takes one string argument and keeps nothing of it.
 */
using System;

namespace ConModeler.DataProviderService
{
    class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
