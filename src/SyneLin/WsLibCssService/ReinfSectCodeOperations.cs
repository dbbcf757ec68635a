/*
 * Declares an abstract set of reinforcement detailing queries over an ICalculationSetup given at
 * construction; each derived class supplies all four computations, and each returns a nullable
 * double.
 */
using CI.StructModel.Structure;
using CI.StructModel.Libraries.Material;
using GALVENO.Services.Setup;

namespace SyneLin.WsLibCssService
{
    internal abstract class ReinfSectCodeOperations
    {
        #region Data Members

        internal ICalculationSetup ConcrSetup { get; set; }

        #endregion Data Members

        #region Construction

        internal ReinfSectCodeOperations(ICalculationSetup concrSetup)
        {
            this.ConcrSetup = concrSetup;
        }

        #endregion Construction

        #region Methods

        /// <summary>
        /// The nullable return lets an implementation give no value, so callers must handle null as
        /// well as a number.
        /// </summary>
        internal abstract double? MaxShearReinfDist(double reinfDiameter, double stirrupDiameter, double minCssDimension, double effHeight, MemberType memberType);
        

        internal abstract double? StirrupDiameterOfMandrel(double stirrupDiameter);

        internal abstract double? GetMinBarsDistance(double diameter, IMaterial cssMaterial, int numLayers);

        internal abstract double? MinAnchorageLengthShearReinf(double diameter);

        #endregion Methods

    }
}
