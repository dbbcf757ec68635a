/*
 * Base type that stores one Uri, fixed when a derived constructor passes it in.
 */
namespace SyneLin.WsLibCssService
{
    public class ResDictionaryBase
    {
        public readonly System.Uri MyUri;

        protected ResDictionaryBase(System.Uri myUri)
        {
            MyUri = myUri;
        }
    }
}
