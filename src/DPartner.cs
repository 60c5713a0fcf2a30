/*
 * Holds one partner in a tree linked by parent id, with its fee percentage, its own financial
 * items and a set of totals. The totals start at zero here and are filled in later by the team-sum
 * calculation on the page.
 */
using System.Collections.Generic;
using System.Web;

namespace _Task_Financial
{
    public class DPartner
    {
        public DPartner(decimal id, string name ,decimal parentId,decimal fee)
        {

            PARTNER_ID = id;
            PARTNER_NAME = name;
            PARENT_PARTNER_ID = parentId;
            FINANCIAL_ITEMS = new List<DFINANCIAL_ITEM>();
            FEE_PERCENT = fee;
            SUM = 0;
            TEAMSUM = 0;
            TEAMEARNINGS = 0;
            TOTALSUM = 0;
            TOTALEARNINGS = 0;
            EARNINGFROMTEAM = 0;
        }
        public decimal PARTNER_ID { get; set; }
        public string PARTNER_NAME { get; set; }
        public decimal? PARENT_PARTNER_ID { get; set; }
        public decimal? FEE_PERCENT { get; set; }
        public decimal? SUM { get; set; }
        /// <summary>
        /// Not zeroed by the constructor, so it stays null until the calculation assigns it.
        /// </summary>
        public decimal? EARNINGS { get; set; }
        public decimal? TEAMSUM { get; set; }
        public decimal? TEAMEARNINGS { get; set; }
        public decimal? TOTALSUM { get; set; }
        public decimal? TOTALEARNINGS { get; set; }
        public decimal? EARNINGFROMTEAM { get; set; }
        public List<DFINANCIAL_ITEM> FINANCIAL_ITEMS { get; set; }
    }
}
