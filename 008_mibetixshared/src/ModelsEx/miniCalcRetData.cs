/*
 * Carries the result of a totals calculation twice over: each figure as a nullable string and as a
 * float.
 */
namespace mibetix.shared.ModelsEx
{
    public class miniCalcRetData
    {
        public string? CostTotal { get; set; }
        public String? SellingTotal { get; set; }
        public string? SellingTotalNoTax { get; set; }
        public string? TaxTotal { get; set; }
        public string? VarianceTotal { get; set; }
        public string? Profit { get; set; }

        /// <summary>
        /// The float copies are set separately from the strings above; nothing here keeps each pair
        /// in step, and float holds roughly seven significant digits.
        /// </summary>
        public float CostTotalf { get; set; }
        public float SellingTotalf { get; set; }
        public float SellingTotalNoTaxf { get; set; }
        public float TaxTotalf { get; set; }
        public float VarianceTotalf { get; set; }
        public float Profitf { get; set; }

        /// <summary>
        /// Free-text field carried next to the totals.
        /// </summary>
        public string? fixedTypeText { get; set; }
    }
}
