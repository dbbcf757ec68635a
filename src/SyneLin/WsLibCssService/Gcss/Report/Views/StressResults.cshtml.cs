namespace SyneLin.WsLibCssService.Gcss.Report.Views
{
    using System.CodeDom.Compiler;
    using System.Web;
    using System.Web.WebPages;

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
