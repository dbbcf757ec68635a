namespace SyneLin.WsLibCssService.Gcss.Report.Views
{
    using System.CodeDom.Compiler;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;

    #line hidden
    
    [GeneratedCode("RazorGenerator", "1.2.0.0")]
    internal class StressResults
    {
        public StressResults()
        {
        }
        
        public static System.Web.WebPages.HelperResult WriteStressPointsTable()
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
            });
        }
    }
}
