using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections.Data;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;


namespace SyneLin.Connections.PDesign
{
    /// <summary>
    /// Stub for segmental beam width or depth
    /// </summary>
    public class StubStrategy : PDStrategyBase
    {

        readonly IPDSettings pdSettings;

        /// <summary>
        /// Segmental beam design
        /// </summary>
        IBeamSegmentStubParam beamSegmentData;


        public StubStrategy(IPDSettings pDSettings) : base()
        {
            this.pdSettings = pDSettings;
        }


        public override IPDDesignData Design(IPDInput pDInput, PreDesignType preDesignType)
        {

            PDDesignData pdDesignData = null;
            try
            {
                // Get output data
                var connectionCmdData = this.GetCmdData(pDInput, preDesignType);

                PDDesignData designData = new PDDesignData();

                // This is wrapped as a single entry even when GetCmdData returned null.
                designData.AddRange(new IConnectionCmdData[] { connectionCmdData });

                pdDesignData = designData;
            }
            catch (Exception)
            {
            }

            // Null whenever anything above throws, including the PDException for wrong input,
            // because the exception is swallowed here.
            return pdDesignData;
        }

        /// <summary>
        /// Calculates the necessary details for the input data given based on the <see cref="PreDesignType"/>.
        /// All data will be present i.e all plates, bolts, welds etc. Equations will be defined for the model based on the type of predesign
        /// </summary>
        /// <param name="pDInput">input</param>
        /// <param name="preDesignType">type of design</param>
        /// <returns><see cref="IConnectionCmdData"/> empty, for prelimnary design outputs calculated inputs</returns>
        public SyneLin.Connections.Data.IConnectionCmdData GetCmdData(IPDInput pDInput, PreDesignType preDesignType)
        {
            // Stored on the instance, so each call replaces the previous input.
            this.beamSegmentData = pDInput.ConnectionInput as IBeamSegmentStubParam;

            if (this.beamSegmentData == null)
            {
                throw new PDException($"Wrong command data for PreDesignType = {preDesignType} in PDInput.ConnectionInput {pDInput.ConnectionInput}");
            }

            BeamSegmentStubData beamSegmentStubData = null;
            // Input that is not ICommandData of BeamSegmentStubData skips both steps and yields
            // null. A failure inside either step also yields null.
            if (this.beamSegmentData is ICommandData<BeamSegmentStubData> com)
            {
                try
                {
                    if (preDesignType == PreDesignType.Predesign)
                    {
                        beamSegmentStubData = this.CalculatePreDesignEquations(com.CommandData, pDInput);
                    }
                    else
                    {
                        beamSegmentStubData = this.CalculateInitDesignEquations(com.CommandData, pDInput);
                        // Any type other than Predesign runs the init step first and feeds its
                        // result into the pre-design step, so this order matters.
                        beamSegmentStubData = this.CalculatePreDesignEquations(beamSegmentStubData, pDInput);
                    }
                }
                catch (Exception)
                {
                }
            }

            return beamSegmentStubData;
        }


        public BeamSegmentStubData CalculateInitDesignEquations(BeamSegmentStubData newBeamSegmentStubData, IPDInput pDInput)
        {
            // Returns the same instance it receives.
            return newBeamSegmentStubData;
        }

        public BeamSegmentStubData CalculatePreDesignEquations(BeamSegmentStubData newBeamSegmentStubData, IPDInput pDInput)
        {
            // Also a pass-through, so the Predesign path returns the command data as given.
            return newBeamSegmentStubData;
        }
    }
}
