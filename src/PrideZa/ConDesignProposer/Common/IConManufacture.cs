/*
 * Describes how a connection is made: ManufacturingTypes flags, its parts, a template string,
 * operations info and a typology code.
 */
using PrideZa.ConDesignProposer.Common.Impl;
using System.Collections.Generic;

namespace PrideZa.ConDesignProposer.Common
{
    public interface IConManufacture
    {
        ManufacturingTypes ManufacturingType { get; set; }
        List<ConPart> ConParts { get; set; }
        string ConnectionTemplate { get; set; }
        string GetTemplate();
        OperationsInfo OperationsInfo { get; set; }
        string TypologyCode { get; set; }
    }
}
