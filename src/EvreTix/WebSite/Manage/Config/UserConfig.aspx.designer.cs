namespace EvreTix.WebSite.Manage.Config
{
    public partial class UserConfig
    {
        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList2;
        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList3;
        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList4;
        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList5;
        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList6;
        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList7;
        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList8;
        protected global::System.Web.UI.WebControls.TextBox TextBox6;
        protected global::System.Web.UI.WebControls.TextBox TextBox7;
        protected global::System.Web.UI.WebControls.TextBox TextBox8;
        protected global::System.Web.UI.WebControls.TextBox TextBox12;
        protected global::System.Web.UI.WebControls.TextBox tb_CommentRule;
        protected global::System.Web.UI.WebControls.TextBox tb_InformationRule;
        protected global::System.Web.UI.WebControls.TextBox tb_RecommandRule;
        protected global::System.Web.UI.WebControls.TextBox TxtPresentExp;
        protected global::System.Web.UI.WebControls.TextBox TxtPresentMoney;
        protected global::System.Web.UI.WebControls.TextBox TxtPresentPoint;
        protected global::System.Web.UI.WebControls.TextBox TxtPresentValidNum;
        protected global::System.Web.UI.WebControls.TextBox TxtPresentExpPerLogin;
        protected global::System.Web.UI.WebControls.TextBox TxtMoneyExchangePoint;
        protected global::System.Web.UI.WebControls.TextBox TxtMoneyExchangeValidDay;
        protected global::System.Web.UI.WebControls.TextBox TxtUserExpExchangePoint;
        protected global::System.Web.UI.WebControls.TextBox TxtUserExpExchangeValidDay;
        protected global::System.Web.UI.WebControls.TextBox TxtCMoneyExchangePoint;
        protected global::System.Web.UI.WebControls.TextBox TxtCMoneyExchangeValidDay;
        protected global::System.Web.UI.WebControls.TextBox TxtCUserExpExchangePoint;
        protected global::System.Web.UI.WebControls.TextBox TxtCUserExpExchangeValidDay;
        protected global::System.Web.UI.WebControls.TextBox txtCMoneyExchangeDummyPurse;
        protected global::System.Web.UI.WebControls.TextBox txtMoneyExchangeDummyPurse;
        protected global::System.Web.UI.WebControls.TextBox TxtPointName;
        protected global::System.Web.UI.WebControls.TextBox TxtPointUnit;
        protected global::System.Web.UI.WebControls.TextBox TxtCUserExpExchangePoints;
        protected global::System.Web.UI.WebControls.TextBox TxtCUserExpExchangeMoney;
        protected global::System.Web.UI.WebControls.DropDownList DropPresentValidUnit;
        protected global::System.Web.UI.WebControls.ListBox LitRegFields;
        protected global::System.Web.UI.WebControls.ListBox LitRegFields_MustFill;
        protected global::System.Web.UI.WebControls.ListBox LitRegFields_SelectFill;
        protected global::System.Web.UI.WebControls.HiddenField HdnRegFields_MustFill;
        protected global::System.Web.UI.WebControls.HiddenField HdnRegFields_SelectFill;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
