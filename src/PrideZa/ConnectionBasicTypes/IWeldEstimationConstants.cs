namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Provides access to Weld Estimation constant arrays 
    /// </summary>
    public interface IWeldEstimationConstants
    {
        /// <summary>
        /// Size of the returned array is 64
        /// </summary>
        public float[] ConvolutionalFilterB();

        /// <summary>
        /// Size of the returned array is 64
        /// </summary>
        public float[] ConvolutionalFilterW();

        /// <summary>
        /// Size of the returned array is 64
        /// </summary>
        public float[] FirrstNeuronsB();

        /// <summary>
        /// Size of the returned array is 1280
        /// </summary>
        public float[] FirrstNeuronsW();

        /// <summary>
        /// Unlike the other bias members, this returns a single float rather than an array, so no
        /// array size applies. It pairs with SecoundNeuronsW, whose 64 values produce this one
        /// output value.
        /// </summary>
        public float SecoundNeuronsB();

        /// <summary>
        /// Size of the returned array is 64
        /// </summary>
        public float[] SecoundNeuronsW();

        /// <summary>
        /// Returns 5
        /// </summary>
        public int LengthOfConolutionalFilter();

        /// <summary>
        /// Returns 4
        /// </summary>
        public int NumberOfConvolutionalFilter();

        /// <summary>
        /// Returns 20
        /// </summary>
        public int NumberOfNeurons();
    }
}
