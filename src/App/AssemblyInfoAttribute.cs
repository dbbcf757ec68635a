/*
 * Attribute that takes one string argument, which its constructor ignores and never stores.
 */
namespace App
{
    using System;

    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
