/*
 * Declares three internal uint-backed enums for licensing, with compiler warning 1591 (missing XML
 * doc comments) turned off around them.
 */
#pragma warning disable 1591
namespace Licensing { 
    internal enum StatusCode : uint { 
    ValueOne = 1, 
    ValueTwo = 2, 
    ValueThree = 3, 
    ValueFour = 4}

    internal enum ToggleState : uint { 
    Off = 0, 
    On = 1}

    [System.FlagsAttribute()]
    internal enum OptionFlags : uint { 
    OptionBit01 = 1, 
    OptionBit02 = 2, 
    OptionBit03 = 4, 
    /// <summary>
    /// No member has value 8, so the named bits go from 4 straight to 16.
    /// </summary>
    OptionBit04 = 16, 
    OptionBit05 = 32, 
    OptionBit06 = 64, 
    OptionBit07 = 128, 
    OptionBit08 = 256, 
    OptionBit09 = 512, 
    OptionBit10 = 1024, 
    OptionBit11 = 2048, 
    OptionBit12 = 4096, 
    OptionBit13 = 8192}

} 
#pragma warning restore 1591
