namespace _Task_Financial
{
    public partial class Partners
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.DropDownList ddl_DPartners;

        protected global::System.Web.UI.UpdatePanel UpdatePanel2;

        protected global::System.Web.UI.WebControls.Repeater rpt_PartnerCalc;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell txt_sum;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell txt_fee;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell txt_earnings;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell txt_teamSum;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell txt_teamEarnings;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell txt_totalSum;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell txt_totalEarnings;

        protected global::System.Web.UI.UpdatePanel UpdatePanel3;

        protected global::System.Web.UI.WebControls.Repeater rpt_ChildsCalc;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell txt_ChildrensPrice;

        protected global::System.Web.UI.HtmlControls.HtmlTableCell txt_ChildrensEarnings;

        protected global::System.Web.UI.UpdatePanel PartnersHierarchy;

        protected global::System.Web.UI.WebControls.Repeater rpt_Partners;
    }
}
