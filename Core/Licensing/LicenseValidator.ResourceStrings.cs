namespace Licensing
{
    internal static partial class LicenseValidator
    {
        /// <summary>
        /// The licence validator's encoded string tables. The tables are not held here, so each gives
        /// no bytes and nothing hidden is read.
        /// </summary>
        internal sealed partial class ResourceStrings
        {
            internal byte[] c6864cd5f72deb1cfa82df307b578b897() => new byte[0];

            internal byte[] cabdbddf388bdaa2840f970b14f506608() => new byte[0];

            internal byte[] cbc4710f501db5be78d790436946ff67a() => new byte[0];

            internal byte[] cb33eb5fb7aabb20a07576625909031a3() => new byte[0];

            internal byte[] c204de3dc09d616502db7046ebc03d91a() => new byte[0];

            internal byte[] c4321d38739fbb530170aa4c4c2a01611() => new byte[0];

            internal byte[] c186e9fd5dc24a48e3ec2617b7aefdbdf() => new byte[0];

            internal byte[] cd09dc3da2a9d6b0fe5898786e536515f() => new byte[0];

            internal byte[] c7f00f5fae6f78a4f49ae14eb32baa0a8() => new byte[0];

            internal byte[] c7e9de88c044d0fa4205b8b3ab7adf7f5() => new byte[0];

            internal byte[] c5f3ce21d5914226db811282b0af9d129() => new byte[0];

            internal byte[] c7122fdd5b9213881e612481a5d63d0f5() => new byte[0];

            internal byte[] c11617ac27d3c636a994ce1e7b7d0368a() => new byte[0];
        }
    }
}
