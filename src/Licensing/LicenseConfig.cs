/*
 * Static license configuration: a fixed list of authorized product codes, a secret key chosen by
 * process bitness, XML serialization of string settings, and two small helpers. The static
 * constructor creates the shared Cipher and the product list before any method runs.
 */
namespace Licensing
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    internal partial class LicenseConfig
    {
        private static Cipher objligcs;
        private static List<LicenseApi.ProductCode> bProducts;

        static LicenseConfig()
        {
            objligcs = new Cipher();
            List<LicenseApi.ProductCode> ligsp = new List<LicenseApi.ProductCode>();
            ligsp.Add(LicenseApi.ProductCode.PROD_AUTHORIZED);
            ligsp.Add(LicenseApi.ProductCode.PROD_CONCURRENT);
            ligsp.Add(LicenseApi.ProductCode.PROD_NETWORK);
            ligsp.Add(LicenseApi.ProductCode.PROD_NETWORK_LTCO);
            ligsp.Add(LicenseApi.ProductCode.PROD_ABL);
            ligsp.Add(LicenseApi.ProductCode.PROD_ABL_CONCURRENT);
            ligsp.Add(LicenseApi.ProductCode.PROD_LTCO_AUTHORIZED);
            ligsp.Add(LicenseApi.ProductCode.PROD_LTCO_CONCURRENT);
            ligsp.Add(LicenseApi.ProductCode.PROD_LTCO_ACCOUNT);
            ligsp.Add(LicenseApi.ProductCode.PROD_LTCO_ACCOUNT_CONCURRENT);
            bProducts = ligsp;
        }

        #region METHODS

        public static string GetSecretKey()
        {
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so each bitness decodes
            // a different stored key.
            if(IntPtr.Size == 8)
                return objligcs.Decode(SecretKeyData, 0x12, '\0');
            else
                return objligcs.Decode(LicenseKeyData, 0x15, '\0');
        }

        public static bool IsProductAuthorized(LicenseApi.ProductCode prod)
        {
            return bProducts.Contains(prod);
        }

        public static string SerializeSettings(System.Collections.Generic.Dictionary<string, string> obj, string str)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // The outer element has a decoded name and holds one element named str, under which
            // each dictionary entry becomes an element named by its key, with its value as text.
            XmlElement el = doc.CreateElement(objligcs.Decode(SettingsRootData, 0x15, '\0'));
            XmlNode node = doc.AppendChild(el);

            XmlElement rootEl = doc.CreateElement(str);
            XmlNode root = el.AppendChild(rootEl);

            foreach(var item in obj)
            {
                XmlElement en = doc.CreateElement(item.Key);
                // If setting the text or appending fails, the exception text is returned in place
                // of XML; CreateElement sits outside the try, so an invalid key name throws to the
                // caller.
                try
                {
                    en.InnerText = item.Value;
                    XmlNode nd = rootEl.AppendChild(en);
                }
                catch(Exception ex)
                {
                    return ex.ToString();
                }
            }
            return doc.OuterXml;
        }


        public static uint ModularMultiplyAdd(uint bas, uint p, uint pow, uint m)
        {
            // Multiplication binds before %, so this is p + ((bas * pow) % m) with unchecked uint
            // wraparound. For example bas 3, pow 5, m 7 and p 2 give 2 + 15 % 7 = 3. The sum is
            // not reduced by m.
            return p + bas * pow % m;
        }

        public static byte[] HashString(string key)
        {
            // Null becomes an empty array; characters outside ASCII encode as '?'.
            return System.Text.Encoding.ASCII.GetBytes(key ?? "");
        }

        #endregion
    }
}
