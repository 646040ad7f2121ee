public partial class ManageSite_Config_SiteTemplate
{
    protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
    protected global::System.Web.UI.WebControls.Repeater repFile;
    protected global::System.Web.UI.HtmlControls.HtmlTable tableFile;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
