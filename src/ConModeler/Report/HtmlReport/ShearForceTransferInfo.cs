/*
 * Gathers what a report shows about how an anchor grid transfers shear: a localized method label
 * and, for a shear iron, its cross-section names and length. All values are set once in the
 * constructor and exposed through read-only getters.
 */
using ConModeler.Properties;
using CI.Common.Tools;
using CI.ControlLibraryWpf.Controls;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;
using System.Web;

namespace ConModeler.Report.HtmlReport
{
    public sealed class ShearForceTransferInfo
    {
        public ShearForceTransferInfo(IAnchorGrid anchorGrid, ConModeler.ConnectionPlugIn.IConnectionDataRepository dataRepository)
        {
            // A transfer method outside these three cases leaves Method null.
            switch (anchorGrid.ShearForceTransfer)
            {
                case ShearForceTransferMethods.Anchors:
                    this.Method = SyneLin.Connections.Properties.Resources.Anchors;
                    break;
                case ShearForceTransferMethods.Friction:
                    this.Method = SyneLin.Connections.Properties.Resources.Friction;
                    break;
                case ShearForceTransferMethods.ShearIron:
                    this.Method = SyneLin.Connections.Properties.Resources.ShearIron;
                    break;
            }

            if (anchorGrid.ShearForceTransfer == ShearForceTransferMethods.ShearIron)
            {
                this.IsShearIron = true;

                string nameToCheck
                    = this.FullCssName
                    = this.ShortCssName
                    = HttpUtility.HtmlEncode(anchorGrid.ShearIron.CrossSection.Name);

                // A name such as "#12" is read as a cross-section id: 12 is parsed and looked up
                // in the repository. If it is found, both names become the library's full and
                // short names. Otherwise both keep the encoded name.
                if(!string.IsNullOrWhiteSpace(nameToCheck) && nameToCheck[0] == '#')
                {
                    // cut the #
                    nameToCheck = nameToCheck.Substring(1, nameToCheck.Length - 1);

                    int id;

                    if(int.TryParse(nameToCheck, out id) && dataRepository.DataWs.CrossSections.TryGetValue(id, out CrossSectionData cssData))
                    {
                        this.FullCssName = cssData.ReadFullName();
                        this.ShortCssName = cssData.ReadLibDataShortName();
                    }
                }

                // Unless the method is shear iron, Length stays 0 and both names stay null.
                this.Length = anchorGrid.ShearIron.Length;
            }
        }

        public bool IsShearIron { get; }

        public string Method { get; }

        public string FullCssName { get; }

        public string ShortCssName { get; }

        public double Length { get; }
    }
}
