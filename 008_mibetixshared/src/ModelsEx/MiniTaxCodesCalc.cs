using System.Linq;

namespace mibetix.shared.ModelsEx
{
    //This is required so that we can be more selective when returing data from the server to front end.
    public class MiniTaxCodesCalc 
    {
        public int TaxCodeID { get; set; }

        public decimal? value { get; set; }
    }
}
