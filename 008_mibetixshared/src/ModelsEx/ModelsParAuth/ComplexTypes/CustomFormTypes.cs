/*
 * A plain choice with a nullable int ID and Text, with no change notification.
 */
namespace mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes
{
    public class CustomFormTypes
    {
        public int? ID { get; set; }
        public string Text { get; set; }
    }
}
