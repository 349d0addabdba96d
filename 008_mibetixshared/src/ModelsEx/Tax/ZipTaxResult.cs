/*
 * Holds the tax data for one postal area: place names plus sales and use rates split into state,
 * city, county and five numbered district parts.
 */
namespace mibetix.shared.ModelsEx.Tax;

public class ZipTaxResult
{
    public string geoPostalCode { get; set; }
    public string geoCity { get; set; }
    public string geoCounty { get; set; }
    public string geoState { get; set; }
    /// <summary>
    /// Totals for the area; the state, city, county and district fields below hold the parts.
    /// </summary>
    public float taxSales { get; set; }
    public float taxUse { get; set; }
    /// <summary>
    /// Held as strings, not booleans, so whatever text the reply sends is kept as it is.
    /// </summary>
    public string txbService { get; set; }
    public string txbFreight { get; set; }
    /// <summary>
    /// Rates are floats, so values read from JSON keep only about seven significant digits.
    /// </summary>
    public float stateSalesTax { get; set; }
    public float stateUseTax { get; set; }
    public float citySalesTax { get; set; }
    public float cityUseTax { get; set; }
    public string cityTaxCode { get; set; }
    public float countySalesTax { get; set; }
    public float countyUseTax { get; set; }
    public string countyTaxCode { get; set; }
    /// <summary>
    /// A single district total, separate from the five numbered districts below.
    /// </summary>
    public float districtSalesTax { get; set; }
    public float districtUseTax { get; set; }
    /// <summary>
    /// Each numbered district has a code with its own sales and use rate; unused districts keep the
    /// float default of 0.
    /// </summary>
    public string district1Code { get; set; }
    public float district1SalesTax { get; set; }
    public float district1UseTax { get; set; }
    public string district2Code { get; set; }
    public float district2SalesTax { get; set; }
    public float district2UseTax { get; set; }
    public string district3Code { get; set; }
    public float district3SalesTax { get; set; }
    public float district3UseTax { get; set; }
    public string district4Code { get; set; }
    public float district4SalesTax { get; set; }
    public float district4UseTax { get; set; }
    public string district5Code { get; set; }
    public float district5SalesTax { get; set; }
    public float district5UseTax { get; set; }
    public string originDestination { get; set; }
    /// <summary>
    /// Text of the error for this result, null when the reply carries none.
    /// </summary>
    public string error { get; set; }
}
