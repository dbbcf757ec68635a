using System;

namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// The kind of a selected object, by which its properties are listed.
    /// </summary>
    public sealed record DataType(Type Type);
}
