/*
 * Creation requests for a payment type, a payment term with its due days, and a price band with
 * standard, tax and markup settings.
 */
namespace mibetix.shared.ModelsCore
{
    public class createPaymentTypeData
    {
        public string name { get; set; }
    }

    public class createPaymentTermData
    {
        public string name { get; set; }
        public int dueDays { get; set; }
    }

    public class createPriceBandData
    {
        public string name { get; set; }
        public bool isStandard { get; set; }
        public bool IncludesTax { get; set; }
        public bool UseMarkup { get; set; }
        public decimal JobMarkup { get; set; }
    }
}
