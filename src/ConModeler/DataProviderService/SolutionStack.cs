/*
 * Loads a byte table from an embedded resource and reads length-prefixed UTF-16 strings out of it
 * by offset. The static constructor fills the table before CloneLine first runs, so every lookup
 * indexes a loaded table.
 */
using System;
using System.Text;
using SyneLin.WsBasicTypes;
using PrideZa.ConnectionPlugIn;
using ConModeler.Report.HtmlReport;

namespace ConModeler.DataProviderService
{
    class SolutionStack
    {
        /// <summary>
        /// Byte table set once by the static constructor; CloneLine reads every string from it.
        /// </summary>
        internal static readonly byte[] currentReason;

        static SolutionStack()
        {
            if (currentReason == null)
            {
                // The resource name is stored Base64-encoded and turned back into UTF-8 text
                // before the lookup.
                string currentDecoration = "Q29uTW9kZWxlci5EYXRhUHJvdmlkZXJTZXJ2aWNlJA==";
                byte[] bytes = Convert.FromBase64String(currentDecoration);
                currentDecoration = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                System.IO.Stream resourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(currentDecoration);
                // The resource stream and 97L go to ClientManager.UnregisterPage, and the bytes it
                // returns become the table.
                currentReason = ClientManager.UnregisterPage(97L, resourceStream);
            }
            return;
        }

        /// <summary>
        /// The argument is the table offset of a length prefix; the prefix counts bytes, not
        /// characters, so 6 bytes decode to 3 characters.
        /// </summary>
        internal static string CloneLine(int currentReason)
        {
            int len = 0;
            // Top bit clear gives a one-byte length from 0 to 127; for example, 0x05 reads 5 bytes
            // from the next offset.
            if (((SolutionStack.currentReason[currentReason] & (1 << 7)) == 0))
            {
                len = (byte)(SolutionStack.currentReason[currentReason]);
                currentReason = currentReason + 1;
            }
            else
            {
                if (((SolutionStack.currentReason[currentReason] & (1 << 6)) == 0))
                {
                    // Flag bits 10 give a 14-bit length over two bytes: 0x81 0x02 gives (0x01 <<
                    // 8) | 0x02 = 258.
                    len = ((SolutionStack.currentReason[currentReason] & unchecked((int)~(0x80 + (int)0))) << 8);
                    len = len | (byte)(SolutionStack.currentReason[currentReason + 1]);
                    currentReason = currentReason + 2;
                }
                else
                {
                    // Flag bits 11 give a 30-bit length over four bytes, with both flag bits
                    // masked off.
                    len = ((SolutionStack.currentReason[currentReason] & unchecked((int)~(0x80 + 0x40))) << 24);
                    len = len | (byte)(SolutionStack.currentReason[currentReason + 1]) << 16;
                    len = len | (byte)(SolutionStack.currentReason[currentReason + 2]) << 8;
                    len = len | (byte)(SolutionStack.currentReason[currentReason + 3]);
                    currentReason = currentReason + 4;
                }
            }
            if (len < 1)
                return string.Empty;
            string result = Encoding.Unicode.GetString(SolutionStack.currentReason, currentReason, len);
            // Interning returns the shared instance, so repeated reads of one offset give the same
            // string object.
            string temp = string.Intern(result);
            return temp;
        }
    }
}
