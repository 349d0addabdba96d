/*
 * Plain data holder with auto-properties for one measurement row; Quantity is kept as text,
 * isSelected starts true on each new instance, and every other member takes its type's default.
 */
namespace mibetix.shared.ModelsEx
{
    public class TakeOffMeasurements
    {
        public string? Description { get; set; }
        public long orderID { get; set; }

        public long quoteitemID { get; set; }
        public string Quantity { get; set; }
        public int? UnitofMeasureID { get; set; }

        public long? docID { get; set; }
        public bool istempN { get; set; }


        public string gud { get; set; }

        public DateTimeOffset created { get; set; }

        public Boolean isSelected { get; set; } = true;
    }
}
