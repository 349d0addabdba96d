/*
 * Groups a quote, its picked quote items, a related contract, a current job, an all-items flag and
 * a JobIDs string that starts empty. The constructor creates the picked-item list empty so Add
 * works at once.
 */
using System.Collections.Generic;

using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsEx
{
    public class ConsolidateQuote
    {
        bool consolAllItems;
        public Customers_Contracts RealtedContract { get; set; }
        public Quotes Quote { get; set; }
        public List<Quotes_Items> SelectedQuotes { get; set; }
        public string JobIDs = "";
        public Activities_Items CurrentJob { get; set; }
        public bool ConsolAllItems
        {
            get { return consolAllItems; }
            set { consolAllItems = value;}
        }
        public ConsolidateQuote()
        {
            SelectedQuotes = new List<Quotes_Items>();
        }
    }
}
