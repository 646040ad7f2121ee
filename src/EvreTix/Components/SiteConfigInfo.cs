/*
 * Types that XmlSerializer maps to Config/Site.config: the root SiteConfig element and its
 * UserConfig child, whose settings are child elements named after the properties. Only UserConfig
 * is mapped, so other sections are skipped on reading.
 */
using System.Xml.Serialization;

namespace EvreTix.Components
{
    /// <summary>Config/Site.config (root SiteConfig); its other sections are left to the file.</summary>
    [XmlRoot("SiteConfig")]
    public class SiteConfigInfo
    {
        /// <summary>
        /// Null when the file has no UserConfig element.
        /// </summary>
        public UserConfig UserConfig { get; set; }
    }

    /// <summary>The member settings: the UserConfig section of Config/Site.config.</summary>
    public class UserConfig
    {
        /// <summary>
        /// bool elements take true, false, 1 or 0; an element left out keeps the default false.
        /// </summary>
        public bool EnableUserReg { get; set; }
        public bool EmailCheckReg { get; set; }
        public bool AdminCheckReg { get; set; }
        public bool EnableMultiRegPerEmail { get; set; }
        public bool EnableCheckCodeOfReg { get; set; }
        /// <summary>
        /// int elements must hold a whole number; empty text fails the whole deserialization.
        /// </summary>
        public int UserNameLimit { get; set; }
        public int UserNameMax { get; set; }
        /// <summary>
        /// Strings left out stay null; an empty element gives "".
        /// </summary>
        public string UserNameRegDisabled { get; set; }
        public bool EnableCheckCodeOfLogin { get; set; }
        public bool EnableMultiLogin { get; set; }
        public int UserGetPasswordType { get; set; }
        public string RegFieldsMustFill { get; set; }
        public string RegFieldsSelectFill { get; set; }
        public string EmailOfRegCheck { get; set; }
        public int CommentRule { get; set; }
        public int InfoRule { get; set; }
        public int RecommandRule { get; set; }
        /// <summary>
        /// double elements are read culture-invariant, with '.' as the decimal point, e.g. 1.5.
        /// </summary>
        public double PresentExp { get; set; }
        public double PresentMoney { get; set; }
        public int PresentPoint { get; set; }
        public int PresentValidNum { get; set; }
        public int PresentValidUnit { get; set; }
        public double PresentExpPerLogin { get; set; }
        public double MoneyExchangePointByMoney { get; set; }
        public double MoneyExchangeValidDayByMoney { get; set; }
        public double UserExpExchangePointByExp { get; set; }
        public double UserExpExchangeValidDayByExp { get; set; }
        public double MoneyExchangePointByPoint { get; set; }
        public double MoneyExchangeValidDayByValidDay { get; set; }
        public double UserExpExchangePointByPoint { get; set; }
        public double UserExpExchangeValidDayByValidDay { get; set; }
        public double MoneyExchangeDummyPurseByDummyPurse { get; set; }
        public double MoneyExchangeDummyPurseByMoney { get; set; }
        public string PointName { get; set; }
        public string PointUnit { get; set; }
        public double PointExp { get; set; }
        public double PointMoney { get; set; }
    }
}
