/*
 * Pairs one plate's connection data with its steel material.
 */
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Material;

namespace PrideZa.OpenModelLink
{
  internal class PlateDescriptor
  {
    internal PlateData Plate { get; set; }
    internal MatSteel Material { get; set; }
  }
}
