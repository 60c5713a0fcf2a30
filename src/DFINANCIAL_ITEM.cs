/*
 * Holds one financial amount booked to a partner, stamped with the local time at construction;
 * each partner keeps a list of these and sums their amounts.
 */
using System;
using System.Web;

namespace _Task_Financial
{
    public class DFINANCIAL_ITEM
    {
        
            
        public DFINANCIAL_ITEM(int id,decimal pid , decimal amount)
        {
            FINANCIAL_ITEM_ID= id;
            PARTNER_ID = pid;
            AMOUNT= amount;
            DATE= DateTime.Now;

        }
        public int FINANCIAL_ITEM_ID { get; set; }
        public decimal? PARTNER_ID { get; set; }
        public DateTime? DATE { get; set; }
        public decimal? AMOUNT { get; set; }
      
    }
}
