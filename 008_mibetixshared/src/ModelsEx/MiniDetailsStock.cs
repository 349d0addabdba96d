/*
 * Holds the details of one stock item for display: catalogue number, name, images, available and
 * on-order quantities, description, unit, coverage, weight, and item and package dimensions, plus
 * an error message field.
 */
namespace mibetix.shared.ModelsEx
{
    public class MiniDetailsStock
    {
        public string catalogueNumber { get; set; }
        public string StockName { get; set; }
        /// <summary>
        /// May be null rather than empty when there are no images; callers must check before
        /// enumerating.
        /// </summary>
        public List<string>? imageURLs { get; set; }
        public decimal Available { get; set; }
        public decimal CountStockOnOrder { get; set; }
        public string StockDescription { get; set; }
        public string UnitNameTemp { get; set; }
        public decimal? coverage { get; set; }
        public decimal? Weight { get; set; }
        /// <summary>
        /// Item and package dimensions are stored as strings, not numbers, so they carry no unit or
        /// numeric check here.
        /// </summary>
        public string itemWidth { get; set; }
        public string itemHeight { get; set; }
        public string itemDepth { get; set; }
        public string? packageWidth { get; set; }
        public string? packageHeight { get; set; }
        public string? packageDepth { get; set; }
        /// <summary>
        /// Set when the details could not be filled in, alongside the other values.
        /// </summary>
        public string? errorMess { get; set; }
    }
}
