/*
 * Offers static licensing helpers: a product key picked by process bitness, a membership test
 * against fixed product codes, an XML builder, and small numeric and text conversions. Decrypted
 * strings come from one shared StringDecryptor. That decryptor is fed by delegates that are
 * created on first use and cached in DelegateCache's static fields.
 */
namespace App
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using Products = Licensing.LicenseApi;

    internal static partial class LicenseGuard
    {
        private static StringDecryptor decryptor;
        private static List<Products.ProductCode> authorizedProducts;

        /// <summary>
        /// Runs once before first use; the ten codes added here are the whole set that
        /// IsProductAuthorized accepts.
        /// </summary>
        static LicenseGuard()
        {
            decryptor = new StringDecryptor();
            var l = new List<Products.ProductCode>();
            l.Add(Products.ProductCode.PROD_AUTHORIZED);
            l.Add(Products.ProductCode.PROD_CONCURRENT);
            l.Add(Products.ProductCode.PROD_NETWORK);
            l.Add(Products.ProductCode.PROD_NETWORK_LTCO);
            l.Add(Products.ProductCode.PROD_ABL);
            l.Add(Products.ProductCode.PROD_ABL_CONCURRENT);
            l.Add(Products.ProductCode.PROD_LTCO_AUTHORIZED);
            l.Add(Products.ProductCode.PROD_LTCO_CONCURRENT);
            l.Add(Products.ProductCode.PROD_LTCO_ACCOUNT);
            l.Add(Products.ProductCode.PROD_LTCO_ACCOUNT_CONCURRENT);
            authorizedProducts = l;
        }

        public static string GetProductKey()
        {
            // An 8-byte pointer means a 64-bit process, which decrypts the primary key bytes with
            // the number 18; any other size uses the secondary bytes with 21.
            if (IntPtr.Size == 8)
            {
                return decryptor.Decrypt(DelegateCache.cachedKeyPrimary ?? (DelegateCache.cachedKeyPrimary = new Func<byte[]>(DelegateCache.Instance.GetPrimaryKeyBytes)), 18, '\0');
            }

            return decryptor.Decrypt(DelegateCache.cachedKeySecondary ?? (DelegateCache.cachedKeySecondary = new Func<byte[]>(DelegateCache.Instance.GetSecondaryKeyBytes)), 21, '\0');
        }

        public static bool IsProductAuthorized(Products.ProductCode productCode)
        {
            return authorizedProducts.Contains(productCode);
        }

        /// <summary>
        /// Only setting the text and appending sit inside the try. A key that is not a valid
        /// element name therefore throws from CreateElement, while a failure inside the try returns
        /// the exception message instead of XML.
        /// </summary>
        public static string BuildXmlDocument(Dictionary<string, string> entries, string itemsName)
        {
            var doc = new XmlDocument();
            var sys = doc.CreateElement(decryptor.Decrypt(DelegateCache.cachedXmlKey ?? (DelegateCache.cachedXmlKey = new Func<byte[]>(DelegateCache.Instance.GetXmlKeyBytes)), 21, '\0'));

            doc.AppendChild(sys);
            var items = doc.CreateElement(itemsName);
            var lic = sys.AppendChild(items);

            foreach (var kvp in entries)
            {
                var entry = doc.CreateElement(kvp.Key);
                try
                {
                    entry.InnerText = kvp.Value;
                    var d = items.AppendChild(entry);
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }

            return doc.OuterXml;
        }

        /// <summary>
        /// Precedence makes this offset + ((value * multiplier) % modulus); for example 3, 10, 7, 5
        /// gives 21 % 5 = 1, then 11. A modulus of 0 throws DivideByZeroException.
        /// </summary>
        public static uint ModularAddMultiply(uint value, uint offset, uint multiplier, uint modulus)
        {
            return offset + value * multiplier % modulus;
        }

        /// <summary>
        /// Null is treated as empty text, giving an empty array instead of an exception.
        /// </summary>
        public static byte[] GetEncodedBytes(string text)
        {
            return Encoding.UTF8.GetBytes(text ?? "");
        }

        [Serializable]
        internal sealed partial class DelegateCache
        {
            public static Func<byte[]> cachedKeyPrimary;
            public static Func<byte[]> cachedKeySecondary;
            public static Func<byte[]> cachedXmlKey;
            public static readonly DelegateCache Instance = new DelegateCache();
        }
    }
}
