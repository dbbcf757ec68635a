/*
 * Pairs folded-plate data with a list of plate descriptors, each holding plate data and its steel
 * material.
 */
using System.Collections.Generic;
using SyneLin.OpenModel.Connection;

namespace PrideZa.OpenModelLink
{
  internal class FoldedPlateDescriptor
  {
    internal FoldedPlateData FoldedPlate { get; set; }
    internal List<PlateDescriptor> Plates { get; set; }
  }
}
