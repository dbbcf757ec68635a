// Stand-in for the native licence check that the licence validator (023's LProt.cs) hands the
// licence certificate file to. It is not available here, so it refuses every file.
namespace Licensing
{
    /// <summary>
    /// The native check's result: 0 passes, any other value is a refusal.
    /// </summary>
    public enum c03082eae2a07eb6c33d0af3ef93e476c
    {
        Passed = 0,
        Refused = 1
    }

    public static class cd6bfb3e3a1f7c250db32654a087d04a6
    {
        public static c03082eae2a07eb6c33d0af3ef93e476c cd141b4a28a61ebbab53daa4bf7766007(string licenseFile) => c03082eae2a07eb6c33d0af3ef93e476c.Refused;
    }
}
