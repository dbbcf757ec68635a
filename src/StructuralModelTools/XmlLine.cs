/*
 * Value type holding three public integers: IdeLine, IdeStartNode and LineType.
 */
using StructuralModelTools;
using System.Xml.Serialization;

namespace StructuralModelTools
{
    public struct XmlLine
    {
        public int IdeLine;
        public int IdeStartNode;
        public int LineType;
    }
}
