/*
 * Names three property kinds, numbered from one: Integer 1, Double 2, Boolean 3.
 */
using System;

using SyneLin.WsBasicTypes;

namespace SyneLin.WsLib
{
    public enum OptimizedPropertyType
    {
        Integer = 1,
        Double,
        Boolean,
    };
}
