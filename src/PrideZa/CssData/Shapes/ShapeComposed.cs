/*
 * Base for shapes that wrap one subshape; the default name is the subclass's Prefix, and the
 * formatter is ignored.
 */
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace PrideZa.CssData.Shapes;

public abstract record ShapeComposed<T>(T Subshape) : ICssShape where T: ICssShape
{
    protected abstract string Prefix { get; }

    public string GetDefaultName(CssStringFormatter f)
    {
        return Prefix;
    }
}
