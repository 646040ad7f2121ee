/*
 * Shows and saves the member settings in the site configuration: registration and login switches,
 * user-name limits, required and optional profile fields, sign-up rewards and exchange rates. On
 * the first request Page_Load copies each value from EvreTix.Components.SiteConfig.UserConfig
 * into a control. On later postbacks it only rebuilds the field catalogue, so the posted control
 * values survive. Button1_Click then reads those controls back into the configuration object and
 * passes it to SiteConfig.Update, reporting success or a file error. Load and save must stay
 * symmetric: each setting is written back from the same control it was shown in.
 */
using System;
using System.Web.UI;
using System.Collections.Generic;

namespace EvreTix.WebSite.Manage.Config
{
    public partial class UserConfig : System.Web.UI.Page
    {
        /// <summary>
        /// Admin business object that Page_Load uses for the multi-login and permission checks.
        /// </summary>
        protected EvreTix.BLL.B_Admin badmin = new EvreTix.BLL.B_Admin();
        /// <summary>
        /// Catalogue of the 22 profile fields that can be made required or optional at
        /// registration. Each is keyed by the field name stored in the configuration, and each
        /// value is the list item shown in the field list boxes.
        /// </summary>
        private Dictionary<string, System.Web.UI.WebControls.ListItem> m_RegFields;

        /// <summary>
        /// Runs the admin checks first, then rebuilds m_RegFields on every request, because the
        /// dictionary is an instance field and each request gets a new page object. Controls are
        /// only filled on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            badmin.CheckMultiLogin();
            // Without the SiteConfig permission an error message is written through the shared
            // helper.
            if (!badmin.ChkPermissions("SiteConfig"))
            {
                EvreTix.Common.function.WriteErrMsg("没有权限进行此项操作");
            }

            // Keys must be unique, since Dictionary.Add throws on a duplicate. Each key also
            // equals its ListItem value, so stored keys and displayed items match.
            m_RegFields = new Dictionary<string, System.Web.UI.WebControls.ListItem>();
            m_RegFields.Add("TrueName", new System.Web.UI.WebControls.ListItem("真实姓名", "TrueName"));

            m_RegFields.Add("UserSex", new System.Web.UI.WebControls.ListItem("性别", "UserSex"));

            m_RegFields.Add("Birthday", new System.Web.UI.WebControls.ListItem("出生日期", "Birthday"));

            m_RegFields.Add("Address", new System.Web.UI.WebControls.ListItem("联系地址", "Address"));

            m_RegFields.Add("ZipCode", new System.Web.UI.WebControls.ListItem("邮政编码", "ZipCode"));

            m_RegFields.Add("Homepage", new System.Web.UI.WebControls.ListItem("个人主页", "Homepage"));

            m_RegFields.Add("QQ", new System.Web.UI.WebControls.ListItem("QQ号码", "QQ"));

            m_RegFields.Add("ICQ", new System.Web.UI.WebControls.ListItem("ICQ号码", "ICQ"));

            m_RegFields.Add("MSN", new System.Web.UI.WebControls.ListItem("MSN帐号", "MSN"));

            m_RegFields.Add("UC", new System.Web.UI.WebControls.ListItem("UC号码", "UC"));

            m_RegFields.Add("Yahoo", new System.Web.UI.WebControls.ListItem("雅虎通帐号", "Yahoo"));

            m_RegFields.Add("OfficePhone", new System.Web.UI.WebControls.ListItem("办公电话", "OfficePhone"));

            m_RegFields.Add("HomePhone", new System.Web.UI.WebControls.ListItem("家庭电话", "HomePhone"));

            m_RegFields.Add("Mobile", new System.Web.UI.WebControls.ListItem("手机号码", "Mobile"));

            m_RegFields.Add("Fax", new System.Web.UI.WebControls.ListItem("传真号码", "Fax"));

            m_RegFields.Add("PHS", new System.Web.UI.WebControls.ListItem("小灵通", "PHS"));

            m_RegFields.Add("IDCard", new System.Web.UI.WebControls.ListItem("身份证号码", "IDCard"));

            m_RegFields.Add("UserFace", new System.Web.UI.WebControls.ListItem("用户头像", "UserFace"));

            m_RegFields.Add("FaceWidth", new System.Web.UI.WebControls.ListItem("头像宽度", "FaceWidth"));

            m_RegFields.Add("FaceHeight", new System.Web.UI.WebControls.ListItem("头像高度", "FaceHeight"));

            m_RegFields.Add("Sign", new System.Web.UI.WebControls.ListItem("签名档", "Sign"));

            m_RegFields.Add("Privacy", new System.Web.UI.WebControls.ListItem("隐私设定", "Privacy"));

            if (!IsPostBack)
            {
                // Each yes/no setting maps onto a two-item radio list where index 0 stands for
                // true and index 1 for false. Button1_Click uses the same convention when it reads
                // Items[0].Selected back.
                if (EvreTix.Components.SiteConfig.UserConfig.EnableUserReg)
                {
                    RadioButtonList1.SelectedIndex = 0;
                }
                else
                {
                    RadioButtonList1.SelectedIndex = 1;
                }
                if (EvreTix.Components.SiteConfig.UserConfig.EmailCheckReg)
                {
                    RadioButtonList2.SelectedIndex = 0;
                }
                else
                {
                    RadioButtonList2.SelectedIndex = 1;
                }
                if (EvreTix.Components.SiteConfig.UserConfig.AdminCheckReg)
                {
                    RadioButtonList3.SelectedIndex = 0;
                }
                else
                {
                    RadioButtonList3.SelectedIndex = 1;
                }
                if (EvreTix.Components.SiteConfig.UserConfig.EnableMultiRegPerEmail)
                {
                    RadioButtonList4.SelectedIndex = 0;
                }
                else
                {
                    RadioButtonList4.SelectedIndex = 1;
                }
                if (EvreTix.Components.SiteConfig.UserConfig.EnableCheckCodeOfReg)
                {
                    RadioButtonList5.SelectedIndex = 0;
                }
                else
                {
                    RadioButtonList5.SelectedIndex = 1;
                }
                // The numeric limits are shown as plain text and parsed back with int.Parse on
                // save, so they must stay whole numbers.
                TextBox6.Text = EvreTix.Components.SiteConfig.UserConfig.UserNameLimit.ToString();
                TextBox7.Text = EvreTix.Components.SiteConfig.UserConfig.UserNameMax.ToString();
                TextBox8.Text = EvreTix.Components.SiteConfig.UserConfig.UserNameRegDisabled;
                if (EvreTix.Components.SiteConfig.UserConfig.EnableCheckCodeOfLogin)
                {
                    RadioButtonList6.SelectedIndex = 0;
                }
                else
                {
                    RadioButtonList6.SelectedIndex = 1;
                }
                if (EvreTix.Components.SiteConfig.UserConfig.EnableMultiLogin)
                {
                    RadioButtonList7.SelectedIndex = 0;
                }
                else
                {
                    RadioButtonList7.SelectedIndex = 1;
                }
                // Only the values 1 and 2 select an item. Any other stored value leaves
                // RadioButtonList8 with SelectedIndex -1, and saving then stores 2 because only
                // index 0 maps to 1.
                switch (EvreTix.Components.SiteConfig.UserConfig.UserGetPasswordType)
                {
                    case 1:
                        RadioButtonList8.SelectedIndex = 0;
                        break;
                    case 2:
                        RadioButtonList8.SelectedIndex = 1;
                        break;
                }
                // Both settings are comma-separated lists of m_RegFields keys, for example
                // "TrueName,Mobile" for required fields and "QQ" for optional ones.
                string regFieldsMustFill = EvreTix.Components.SiteConfig.UserConfig.RegFieldsMustFill;
                string regFieldsSelectFill = EvreTix.Components.SiteConfig.UserConfig.RegFieldsSelectFill;
                // The raw strings are also put into hidden fields, and on save it is these hidden
                // values, not the list boxes, that get stored.
                HdnRegFields_MustFill.Value = regFieldsMustFill;
                HdnRegFields_SelectFill.Value = regFieldsSelectFill;
                List<string> lstMustFill = new List<string>();
                List<string> lstSelectFill = new List<string>();
                if (!string.IsNullOrEmpty(regFieldsMustFill))
                {
                    // Split does not trim, so a stored " Mobile" with a leading space is kept in
                    // the list but matches no catalogue entry and is not shown. A repeated key
                    // adds the same item twice.
                    foreach (string key in regFieldsMustFill.Split(','))
                    {
                        lstMustFill.Add(key);//存放到列表
                        // Keys missing from the catalogue are still recorded, so they count as
                        // placed, but they get no list item.
                        if (m_RegFields.ContainsKey(key))
                        {
                            LitRegFields_MustFill.Items.Add(m_RegFields[key]);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(regFieldsSelectFill))
                {
                    foreach (string key in regFieldsSelectFill.Split(','))
                    {
                        lstSelectFill.Add(key);//存放到列表
                        if (m_RegFields.ContainsKey(key))
                        {
                            LitRegFields_SelectFill.Items.Add(m_RegFields[key]);
                        }
                    }
                }
                // Every catalogue field placed in neither list goes to the unassigned list. With
                // the example above, 真实姓名 and 手机号码 are required, QQ号码 is optional and the other 19
                // fields land here. A key present in both settings appears in both lists.
                foreach (string key in m_RegFields.Keys)
                {
                    if (!lstMustFill.Contains(key) && !lstSelectFill.Contains(key))
                    {
                        LitRegFields.Items.Add(m_RegFields[key]);
                    }
                }
                TextBox12.Text = EvreTix.Components.SiteConfig.UserConfig.EmailOfRegCheck;
                tb_CommentRule.Text = EvreTix.Components.SiteConfig.UserConfig.CommentRule.ToString();
                tb_InformationRule.Text = EvreTix.Components.SiteConfig.UserConfig.InfoRule.ToString();
                tb_RecommandRule.Text = EvreTix.Components.SiteConfig.UserConfig.RecommandRule.ToString();
                TxtPresentExp.Text = EvreTix.Components.SiteConfig.UserConfig.PresentExp.ToString();
                TxtPresentMoney.Text = EvreTix.Components.SiteConfig.UserConfig.PresentMoney.ToString();
                TxtPresentPoint.Text = EvreTix.Components.SiteConfig.UserConfig.PresentPoint.ToString();
                TxtPresentValidNum.Text = EvreTix.Components.SiteConfig.UserConfig.PresentValidNum.ToString();
                // The stored unit must match one of the drop-down's item values, because ASP.NET
                // rejects setting SelectedValue to a value that has no item.
                DropPresentValidUnit.SelectedValue = EvreTix.Components.SiteConfig.UserConfig.PresentValidUnit.ToString();
                TxtPresentExpPerLogin.Text = EvreTix.Components.SiteConfig.UserConfig.PresentExpPerLogin.ToString();
                TxtMoneyExchangePoint.Text = EvreTix.Components.SiteConfig.UserConfig.MoneyExchangePointByMoney.ToString();
                TxtMoneyExchangeValidDay.Text = EvreTix.Components.SiteConfig.UserConfig.MoneyExchangeValidDayByMoney.ToString();
                TxtUserExpExchangePoint.Text = EvreTix.Components.SiteConfig.UserConfig.UserExpExchangePointByExp.ToString();
                TxtUserExpExchangeValidDay.Text = EvreTix.Components.SiteConfig.UserConfig.UserExpExchangeValidDayByExp.ToString();
                TxtCMoneyExchangePoint.Text = EvreTix.Components.SiteConfig.UserConfig.MoneyExchangePointByPoint.ToString();
                TxtCMoneyExchangeValidDay.Text = EvreTix.Components.SiteConfig.UserConfig.MoneyExchangeValidDayByValidDay.ToString();
                TxtCUserExpExchangePoint.Text = EvreTix.Components.SiteConfig.UserConfig.UserExpExchangePointByPoint.ToString();
                TxtCUserExpExchangeValidDay.Text = EvreTix.Components.SiteConfig.UserConfig.UserExpExchangeValidDayByValidDay.ToString();
                txtCMoneyExchangeDummyPurse.Text = EvreTix.Components.SiteConfig.UserConfig.MoneyExchangeDummyPurseByDummyPurse.ToString();
                txtMoneyExchangeDummyPurse.Text = EvreTix.Components.SiteConfig.UserConfig.MoneyExchangeDummyPurseByMoney.ToString();
                TxtPointName.Text = EvreTix.Components.SiteConfig.UserConfig.PointName;
                TxtPointUnit.Text = EvreTix.Components.SiteConfig.UserConfig.PointUnit;
                // PointExp and PointMoney are shown in TxtCUserExpExchangePoints and
                // TxtCUserExpExchangeMoney, and Button1_Click reads them back from the same boxes.
                TxtCUserExpExchangePoints.Text = EvreTix.Components.SiteConfig.UserConfig.PointExp.ToString();
                TxtCUserExpExchangeMoney.Text = EvreTix.Components.SiteConfig.UserConfig.PointMoney.ToString();
            }
        }

        /// <summary>
        /// Takes the configuration object from ConfigInfo, overwrites every member setting from the
        /// posted controls and hands the whole object to SiteConfig.Update. Settings outside
        /// UserConfig keep the values ConfigInfo returned.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            EvreTix.Components.SiteConfigInfo configInfo = EvreTix.Components.SiteConfig.ConfigInfo();
            configInfo.UserConfig.EnableUserReg = RadioButtonList1.Items[0].Selected;
            configInfo.UserConfig.EmailCheckReg = RadioButtonList2.Items[0].Selected;
            configInfo.UserConfig.AdminCheckReg = RadioButtonList3.Items[0].Selected;
            configInfo.UserConfig.EnableMultiRegPerEmail = RadioButtonList4.Items[0].Selected;
            configInfo.UserConfig.EnableCheckCodeOfReg = RadioButtonList5.Items[0].Selected;
            // int.Parse throws FormatException on empty or non-numeric text. That exception is not
            // caught below, and because it happens before Update, nothing is saved.
            configInfo.UserConfig.UserNameLimit = int.Parse(TextBox6.Text);
            configInfo.UserConfig.UserNameMax = int.Parse(TextBox7.Text);
            configInfo.UserConfig.UserNameRegDisabled = TextBox8.Text;
            configInfo.UserConfig.EnableCheckCodeOfLogin = RadioButtonList6.Items[0].Selected;
            configInfo.UserConfig.EnableMultiLogin = RadioButtonList7.Items[0].Selected;
            configInfo.UserConfig.CommentRule = int.Parse(tb_CommentRule.Text.Trim());
            configInfo.UserConfig.InfoRule = int.Parse(tb_InformationRule.Text.Trim());
            configInfo.UserConfig.RecommandRule = int.Parse(tb_RecommandRule.Text.Trim());

            // Index 0 maps to password-recovery type 1, and any other index maps to 2, including
            // -1 when nothing is selected.
            if (RadioButtonList8.SelectedIndex.Equals(0))
            {
                configInfo.UserConfig.UserGetPasswordType = 1;
            }
            else
            {
                configInfo.UserConfig.UserGetPasswordType = 2;
            }
            // The field layout is taken from the hidden fields, so what is saved is whatever their
            // values hold at postback. The list box items themselves are not read.
            configInfo.UserConfig.RegFieldsMustFill = HdnRegFields_MustFill.Value;
            configInfo.UserConfig.RegFieldsSelectFill = HdnRegFields_SelectFill.Value;
            configInfo.UserConfig.EmailOfRegCheck = TextBox12.Text;
            // The reward, exchange and point values go through DataConverter.CDouble or CLng
            // instead of int.Parse, so what is stored for empty or invalid text is decided by
            // those helpers.
            configInfo.UserConfig.PointExp = EvreTix.Common.DataConverter.CDouble(TxtCUserExpExchangePoints.Text);
            configInfo.UserConfig.PointMoney = EvreTix.Common.DataConverter.CDouble(TxtCUserExpExchangeMoney.Text);
            configInfo.UserConfig.PresentExp = EvreTix.Common.DataConverter.CDouble(TxtPresentExp.Text);
            configInfo.UserConfig.PresentMoney = EvreTix.Common.DataConverter.CDouble(TxtPresentMoney.Text);
            configInfo.UserConfig.PresentPoint = EvreTix.Common.DataConverter.CLng(TxtPresentPoint.Text);
            configInfo.UserConfig.PresentValidNum = EvreTix.Common.DataConverter.CLng(TxtPresentValidNum.Text);
            configInfo.UserConfig.PresentValidUnit = EvreTix.Common.DataConverter.CLng(DropPresentValidUnit.SelectedValue);
            configInfo.UserConfig.PresentExpPerLogin = EvreTix.Common.DataConverter.CDouble(TxtPresentExpPerLogin.Text);
            configInfo.UserConfig.MoneyExchangePointByMoney = EvreTix.Common.DataConverter.CDouble(TxtMoneyExchangePoint.Text);
            configInfo.UserConfig.MoneyExchangeValidDayByMoney = EvreTix.Common.DataConverter.CDouble(TxtMoneyExchangeValidDay.Text);
            configInfo.UserConfig.UserExpExchangePointByExp = EvreTix.Common.DataConverter.CDouble(TxtUserExpExchangePoint.Text);
            configInfo.UserConfig.UserExpExchangeValidDayByExp = EvreTix.Common.DataConverter.CDouble(TxtUserExpExchangeValidDay.Text);
            configInfo.UserConfig.MoneyExchangePointByPoint = EvreTix.Common.DataConverter.CDouble(TxtCMoneyExchangePoint.Text);
            configInfo.UserConfig.MoneyExchangeValidDayByValidDay = EvreTix.Common.DataConverter.CDouble(TxtCMoneyExchangeValidDay.Text);
            configInfo.UserConfig.UserExpExchangePointByPoint = EvreTix.Common.DataConverter.CDouble(TxtCUserExpExchangePoint.Text);
            configInfo.UserConfig.UserExpExchangeValidDayByValidDay = EvreTix.Common.DataConverter.CDouble(TxtCUserExpExchangeValidDay.Text);
            configInfo.UserConfig.MoneyExchangeDummyPurseByDummyPurse = EvreTix.Common.DataConverter.CDouble(txtCMoneyExchangeDummyPurse.Text);
            configInfo.UserConfig.MoneyExchangeDummyPurseByMoney = EvreTix.Common.DataConverter.CDouble(txtMoneyExchangeDummyPurse.Text);
            // The point name and unit are trimmed before saving, while TextBox8 and TextBox12 are
            // stored as typed.
            configInfo.UserConfig.PointName = TxtPointName.Text.Trim();
            configInfo.UserConfig.PointUnit = TxtPointUnit.Text.Trim();
            EvreTix.Components.SiteConfig siteConfig = new EvreTix.Components.SiteConfig();
            try
            {
                // Only a missing file and denied write access are turned into messages here. Any
                // other exception from Update propagates out of this method.
                siteConfig.Update(configInfo);
                EvreTix.Common.function.WriteSuccessMsg("<li>网站信息配置保存成功！</li>", "/managesite/config/UserConfig.aspx");
            }
            catch (System.IO.FileNotFoundException)
            {
                EvreTix.Common.function.WriteErrMsg("<li>文件未找到！</li>", "/managesite/config/UserConfig.aspx");
            }
            catch (UnauthorizedAccessException)
            {
                // A denied write is reported as a request to grant the server write permission on
                // the configuration file or folder, with a link back to this page.
                EvreTix.Common.function.WriteErrMsg("<li>检查您的服务器是否给配置文件或文件夹配置了写入权限。</li>", "/managesite/config/UserConfig.aspx");
            }
        }

    }
}
