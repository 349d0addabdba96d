/*
 * Top-level tax reply: version, rCode and an array of ZipTaxResult.
 */
namespace mibetix.shared.ModelsEx.Tax;

public class ZipTax
{
    public string version { get; set; }
    public int rCode { get; set; }
    public ZipTaxResult[] results { get; set; }
}
