/*
 * Change-notifying model for entering a stock item: every settable member stores a private field
 * and raises PropertyChanged with its own name. On a new instance the numeric fields start at 0
 * and both permission flags start true. Clear zeros the numbers and sets both flags to false.
 * RaiseValidationFields re-announces the two Required members, Name and Description.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using mibetix.shared.ModelsCore;


namespace mibetix.shared.ModelsEx
{
    public class QuickStock : INotifyPropertyChanged
    {
        private string cd, name, desc, cat;
        private StockCategory? sCat;
        private int st = 0;
        private decimal qty = 0, bp = 0, sp = 0;
        /// <summary>
        /// Both flags start true here but are false after Clear, so a cleared instance and a new
        /// one differ on these two values.
        /// </summary>
        private bool ba = true, sa = true;
        public QuickStock()
        {
        }

        /// <summary>
        /// The chains run right to left, so SellingPrice, then BuyingPrice, then Quantity receive 0
        /// and raise events in that order; the int literal converts to decimal implicitly.
        /// </summary>
        public void Clear()
        {
            StockType = 0;
            Code = Name = Description = Category = null;
            StockCategory = null;
            Quantity = BuyingPrice = SellingPrice = 0;
            BuyingAllowed = SellingAllowed = false;
        }

        public bool Active
        {
            get
            {
                return true;
            }
        }

        public bool IsPrimary
        {
            get { return false; }
        }

        public string Code
        {
            get { return cd; }
            set
            {
                cd = value;
                PropertyChange("Code");
            }
        }
        private void PropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises events for Name and Description without changing them, so listeners can re-check
        /// the Required rules on demand.
        /// </summary>
        public void RaiseValidationFields()
        {
            PropertyChange("Name");
            PropertyChange("Description");
        }

        [Required(ErrorMessage = "Name is Required")]
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                PropertyChange("Name");
            }
        }

        [Required(ErrorMessage = "Description is Required")]
        public string Description
        {
            get { return desc; }
            set
            {
                desc = value;
                PropertyChange("Description");
            }
        }

        public string Category
        {
            get { return cat; }
            set
            {
                cat = value;
                PropertyChange("Category");
            }
        }

        /// <summary>
        /// Independent of the Category string: assigning one never updates the other, so callers
        /// must keep them in step if both are used.
        /// </summary>
        public StockCategory? StockCategory
        {
            get { return sCat; }
            set
            {
                sCat = value;
                PropertyChange("StockCategory");
            }
        }


        /// <summary>
        /// Plain int with no range check; any value, including a negative one, is stored and
        /// announced.
        /// </summary>
        public int StockType
        {
            get { return st; }
            set
            {
                st = value;
                PropertyChange("StockType");
            }
        }

        public decimal Quantity
        {
            get { return qty; }
            set
            {
                qty = value;
                PropertyChange("Quantity");
            }
        }

        public decimal BuyingPrice
        {
            get { return bp; }
            set
            {
                bp = value;
                PropertyChange("BuyingPrice");
            }
        }

        public decimal SellingPrice
        {
            get { return sp; }
            set
            {
                sp = value;
                PropertyChange("SellingPrice");
            }
        }

        public bool BuyingAllowed
        {
            get { return ba; }
            set
            {
                ba = value;
                PropertyChange("BuyingAllowed");
            }
        }

        public bool SellingAllowed
        {
            get { return sa; }
            set
            {
                sa = value;
                PropertyChange("SellingAllowed");
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;
    }
}
