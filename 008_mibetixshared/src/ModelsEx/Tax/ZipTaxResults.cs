/*
 * An area/value pair of strings; ZipTax and ZipTaxResult do not refer to it.
 */
namespace mibetix.shared.ModelsEx.Tax;

public class ZipTaxResults
{
    public string area { get; set; }
    public string value { get; set; }
}
