/*
 * Builds a fixed three-level partner tree in memory on every request, binds it to a list and a
 * drop-down, and shows the chosen partner's sums and earnings when one is selected. Page_Load
 * rebuilds the data on each request, so every calculation starts from freshly zeroed totals. The
 * selection handler finds the partner and hands it to Fill_Repeaters. Fill_Repeaters runs the
 * recursive GetTeamSUM first and only then reads the totals it fills in, for the partner and for
 * its direct children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace _Task_Financial
{
    public partial class Partners : System.Web.UI.Page
    {
        public DPartner SelectedPartner { get; set; }
        public List<DPartner> ListPartners { get; set; }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitData(3);
                FillDdlPartner();
                Fill_rpt_Partners();
            }


            InitData(3);
            Fill_rpt_Partners();
        }
        /// <summary>
        /// Creates 3 roots (ids 1–3, fee 10), each with 3 children (ids i*10+j such as 11–13, fee
        /// 5), each with 3 grandchildren (ids i*100+j*10+k such as 111–113, fee 2.5), for 39
        /// partners. Roots get parent id 0, which matches no partner.
        /// </summary>
        private void InitData(int level)
        {
            ListPartners = new List<DPartner>();
            for (int i = 1; i < 4; i++)
            {
                ListPartners.Add(new DPartner(i, "Partner-" + i.ToString(), 0, 10));
                for (int j = 1; j < 4; j++)
                {
                    ListPartners.Add(new DPartner(i * 10 + j, "Partner-" + i.ToString() + j.ToString(), i, 5));

                    for (int k = 1; k < 4; k++)
                    {
                        ListPartners.Add(new DPartner(i * 100 + j * 10 + k, "Partner-" + i.ToString() + j.ToString() + k.ToString(), i * 10 + j, 2.5m));
                    }

                }
            }
            int itemid = 0;
            foreach (var partner in ListPartners)
            {
                // Gives each partner three items with base values 10, 20 and 30, scaled by the
                // depth read from the id: roots ×3 (sum 180), second level ×2 (sum 120), third
                // level ×1 (sum 60). Item ids run from 0 across all partners.
                for (int i = 10; i < 31; i += 10)
                {
                    if (partner.PARTNER_ID < 10)
                    {
                        partner.FINANCIAL_ITEMS.Add(new DFINANCIAL_ITEM(itemid++, partner.PARTNER_ID, i * 3));
                    }
                    else if (partner.PARTNER_ID > 10 && partner.PARTNER_ID < 100)
                    {
                        partner.FINANCIAL_ITEMS.Add(new DFINANCIAL_ITEM(itemid++, partner.PARTNER_ID, i * 2));
                    }
                    else
                    {
                        partner.FINANCIAL_ITEMS.Add(new DFINANCIAL_ITEM(itemid++, partner.PARTNER_ID, i));
                    }

                }
            }

        }
        private void Fill_rpt_Partners()
        {
            rpt_Partners.DataSource = null;
            rpt_Partners.DataSource = ListPartners;
            rpt_Partners.DataBind();
        }
        private void FillDdlPartner()
        {
            ddl_DPartners.DataSource = null;
            ddl_DPartners.DataSource = ListPartners;
            ddl_DPartners.DataTextField = "PARTNER_NAME";
            ddl_DPartners.DataValueField = "PARTNER_ID";
            ddl_DPartners.DataBind();
        }
        protected void ddl_DPartners_SelectedIndexChanged(object sender, EventArgs e)
        {
            decimal did = Convert.ToDecimal(ddl_DPartners.SelectedValue);
            // A value of 0 matches no partner id and clears the repeaters instead.
            if (did != 0)
            {
                SelectedPartner = ListPartners.Where(p => p.PARTNER_ID == did).FirstOrDefault();
                Fill_Repeaters(SelectedPartner);
            }
            else
            {
                Fill_Repeaters(null);
            }

        }
        private void Fill_Repeaters(DPartner SelectedPartner)
        {
            if (SelectedPartner != null)
            {
                GetTeamSUM(SelectedPartner);

                rpt_PartnerCalc.DataSource = null;
                rpt_PartnerCalc.DataSource = SelectedPartner.FINANCIAL_ITEMS;
                rpt_PartnerCalc.DataBind();
                // Shown rounded to two places after conversion to double; the children totals
                // further down are shown unrounded.
                txt_sum.InnerHtml = Math.Round((double)SelectedPartner.SUM.Value, 2).ToString();
                txt_fee.InnerHtml = Math.Round((double)SelectedPartner.FEE_PERCENT.Value, 2).ToString() + "%";
                txt_earnings.InnerHtml = Math.Round((double)SelectedPartner.EARNINGS.Value, 2).ToString();
                txt_teamSum.InnerHtml = Math.Round((double)SelectedPartner.TEAMSUM.Value, 2).ToString();
                txt_teamEarnings.InnerHtml = Math.Round((double)SelectedPartner.EARNINGFROMTEAM.Value, 2).ToString();
                txt_totalSum.InnerHtml = Math.Round((double)SelectedPartner.TOTALSUM.Value, 2).ToString();
                txt_totalEarnings.InnerHtml = Math.Round((double)SelectedPartner.TOTALEARNINGS.Value, 2).ToString();


                List<DPartner> childs = ListPartners.Where(p => p.PARENT_PARTNER_ID == SelectedPartner.PARTNER_ID).ToList();

                rpt_ChildsCalc.DataSource = null;
                rpt_ChildsCalc.DataSource = childs;
                rpt_ChildsCalc.DataBind();
                txt_ChildrensPrice.InnerHtml = childs.Sum(x => x.TOTALSUM).ToString();
                txt_ChildrensEarnings.InnerHtml = childs.Sum(x => x.TOTALEARNINGS).ToString();
            }
            else
            {
                rpt_PartnerCalc.DataSource = null;
                rpt_PartnerCalc.DataBind();
                rpt_ChildsCalc.DataSource = null;
                rpt_ChildsCalc.DataBind();
            }


        }
        /// <summary>
        /// Recursively computes SUM, EARNINGS, TEAMSUM, EARNINGFROMTEAM and the totals for the
        /// partner and its whole subtree, adding onto the zeroed accumulators. A partner earns its
        /// fee on its own sum, plus the fee difference on each child's whole subtree. For partner
        /// 11: own 120 at 5% gives 6. Children 111–113 each total 60, so TEAMSUM is 180 and team
        /// earnings are 3 × (5 − 2.5) × 60 / 100 = 4.5, giving totals of 300 and 10.5.
        /// </summary>
        private void GetTeamSUM(DPartner partner)
        {
            int divider = 100;
            foreach (DFINANCIAL_ITEM item in partner.FINANCIAL_ITEMS)
            {
                partner.SUM += item.AMOUNT;
            }
            partner.EARNINGS = partner.SUM * partner.FEE_PERCENT / divider;

            List<DPartner> childs = new List<DPartner>();

            childs.AddRange(ListPartners.Where(p => p.PARENT_PARTNER_ID.Value == partner.PARTNER_ID));
            if (childs != null)
            {
                foreach (var child in childs)
                {
                    // The child's subtree must be computed before its sums are added here.
                    GetTeamSUM(child);
                    partner.TEAMSUM += child.SUM + child.TEAMSUM;

                    // A child with an equal or higher fee still adds to the team sum but yields no
                    // team earnings.
                    if (partner.FEE_PERCENT > child.FEE_PERCENT)
                    {
                        partner.EARNINGFROMTEAM += (partner.FEE_PERCENT - child.FEE_PERCENT) * (child.SUM + child.TEAMSUM) / divider;

                    }
                }
            }
            partner.TOTALSUM = partner.SUM + partner.TEAMSUM;
            partner.TOTALEARNINGS = partner.EARNINGFROMTEAM + partner.EARNINGS;
        }
    }
}
