/*
 * Public enum with two values: local as 0 and principle as 1.
 */
using CI.BasicTypes;
using CI.ServiceTypes;
using CI.DataModel;
using System.Xml.Serialization;


namespace StructuralModelTools
{
    public enum LocalPrinciple
    {
        local = 0,
        principle = 1
    };
}
